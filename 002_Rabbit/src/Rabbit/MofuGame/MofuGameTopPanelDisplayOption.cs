/*
 * Display option for the mofu-game top panel, recording which page and panel to go back to.
 */
namespace Rabbit.MofuGame
{
    /// <summary>
    /// mofuゲームトップパネル.
    /// </summary>
    public class MofuGameTopPanelDisplayOption : MofuGamePanelDisplayOptionBase
    {
        /// <summary>
        /// パネルIDを呼び出し.
        /// </summary>
        public override APP_DEFINE.PANEL_ID PanelId
        {
            get { return APP_DEFINE.PANEL_ID.MOFU_GAME_TOP; }
        }

        /// <summary>
        /// 戻るページID.
        /// </summary>
        public APP_DEFINE.PAGE_ID BackPageId { get; private set; }

        /// <summary>
        /// 戻るパネルID.
        /// </summary>
        public APP_DEFINE.PANEL_ID BackPanelId { get; private set; }

        /// <summary>
        /// パネルコンストラクタ.
        /// </summary>
        public MofuGameTopPanelDisplayOption()
        {
            BackPageId = APP_DEFINE.PAGE_ID.HOME;
            BackPanelId = APP_DEFINE.PANEL_ID.HOME_TOP;
        }

        /// <summary>
        /// The return target defaults to the home top. The back_page_id and back_panel_id keys,
        /// when present, replace it with their integers converted to the enums.
        /// </summary>
        public MofuGameTopPanelDisplayOption(AppData param) : base(param)
        {
            BackPageId = APP_DEFINE.PAGE_ID.HOME;
            BackPanelId = APP_DEFINE.PANEL_ID.HOME_TOP;

            if (param.ContainsKey("back_page_id"))
            {
                BackPageId = ((int)param["back_page_id"]).ToEnum<APP_DEFINE.PAGE_ID>();
            }

            if (param.ContainsKey("back_panel_id"))
            {
                BackPanelId = ((int)param["back_panel_id"]).ToEnum<APP_DEFINE.PANEL_ID>();
            }
        }
    }
}
