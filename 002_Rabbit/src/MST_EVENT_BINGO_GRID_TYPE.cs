/// <summary>
/// ビンゴマスの種類 (mst achievement_type). The free square is the card's center, which starts
/// cleared.
/// </summary>
public static class MST_EVENT_BINGO_GRID_TYPE
{
	public const APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE EVENT_BINGO_GRID_TYPE_FREE = APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.NO_SELECTED;
}
