/*
 * Display option for the memory list panel; only the panel id differs from the shared mofu-game
 * defaults.
 */
namespace Rabbit.MofuGame
{
    /// <summary>
    /// 思い出一覧パネル.
    /// </summary>
    public class MofuGameTreasureListPanelDisplayOption : MofuGamePanelDisplayOptionBase
    {
        /// <summary>
        /// パネルIDを取得.
        /// </summary>
        public override APP_DEFINE.PANEL_ID PanelId
        {
            get { return APP_DEFINE.PANEL_ID.MOFU_GAME_TREASURE_LIST; }
        }

        public MofuGameTreasureListPanelDisplayOption () { }

        public MofuGameTreasureListPanelDisplayOption (AppData param) : base(param) { }
    }
}
