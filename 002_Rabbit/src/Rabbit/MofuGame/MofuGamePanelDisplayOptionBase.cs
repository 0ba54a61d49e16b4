/*
 * Shared defaults for mofu-game panels: no header or footer, the panel can come back from file
 * download, it cannot be closed directly, and the current BGM continues. Subclasses supply only
 * the panel id.
 */
namespace Rabbit.MofuGame
{
    public abstract class MofuGamePanelDisplayOptionBase : PanelDisplayOption
    {
        public override bool HasHeader
        {
            get { return false; }
        }

        public override bool HasFooter
        {
            get { return false; }
        }

        /// <summary>
        /// ファイルダウンロードから戻って来られるかを取得.
        /// </summary>
        public override bool CanBackFromFileDownload
        {
            get { return true; }
        }

        /// <summary>
        /// 能動的な閉じる動作ができるかどうか取得.
        /// </summary>
        public override bool IsClosable
        {
            get { return false; }
        }

        /// <summary>
        /// 再生するBGMのIDを継続に.
        /// </summary>
        public override APP_DEFINE.BGM_ID BgmId
        {
            get { return APP_DEFINE.BGM_ID.CONTINUE; }
        }

        protected MofuGamePanelDisplayOptionBase() { }

        /// <summary>
        /// Passes the parameters through to PanelDisplayOption unchanged.
        /// </summary>
        protected MofuGamePanelDisplayOptionBase(AppData param) : base(param) { }
	}
}
