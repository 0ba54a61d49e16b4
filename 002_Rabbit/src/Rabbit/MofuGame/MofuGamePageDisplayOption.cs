/*
 * Display option for the mofu-game page: it uses no background asset, opens first on the top
 * panel, and can carry panel parameters from AppData.
 */
namespace Rabbit.MofuGame
{
    /// <summary>
    /// ページの表示オプション.
    /// </summary>
    public class MofuGamePageDisplayOption : PageDisplayOption
    {
        /// <summary>
        /// パネルのパラメータ.
        /// </summary>
        public AppData panelParams { get; private set; }

        /// <summary>
        /// ページID取得.
        /// </summary>
        public override APP_DEFINE.PAGE_ID PageId
        {
            get { return APP_DEFINE.PAGE_ID.MOFU_GAME; }
        }

        /// <summary>
        /// 背景アセットタイプ.
        /// </summary>
        public override APP_DEFINE.BG_TYPE BgType
        {
            get { return APP_DEFINE.BG_TYPE.NONE; }
        }

        /// <summary>
        /// A new top-panel option on each read, built with the default constructor, so it returns
        /// to the home top.
        /// </summary>
        public override PanelDisplayOption FirstPanelDisplayOption { get { return new MofuGameTopPanelDisplayOption(); } }

        public MofuGamePageDisplayOption() { }

        /// <summary>
        /// The parameters are only stored in panelParams for later use.
        /// </summary>
        public MofuGamePageDisplayOption(AppData param)
        {
            panelParams = param;
        }
    }
}
