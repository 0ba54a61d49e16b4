/*
 * Display option for the exchange shop panel; it keeps the shared mofu-game panel defaults and
 * only supplies its panel id.
 */
namespace Rabbit.MofuGame
{
    /// <summary>
    /// アイテム交換パネル.
    /// </summary>
    public class MofuGameItemShopPanelDisplayOption : MofuGamePanelDisplayOptionBase
    {
        public MofuGameItemShopPanelDisplayOption () { }

        public MofuGameItemShopPanelDisplayOption (AppData param) : base(param) { }
        /// <summary>
        /// パネルIDを取得.
        /// </summary>
        public override APP_DEFINE.PANEL_ID PanelId
        {
            get { return APP_DEFINE.PANEL_ID.MOFU_GAME_ITEM_SHOP; }
        }
    }
}
