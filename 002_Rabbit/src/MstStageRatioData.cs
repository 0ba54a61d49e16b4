/*
 * Wraps a stage-ratio row. At construction it copies the four difficulty ratios into a dictionary
 * keyed by the integer value of each APP_DEFINE.LIVE.DIFFICULTY member, so a ratio can be looked
 * up by difficulty number. The other properties read appData each time they are accessed. The
 * three item-id properties substitute 1, 2 or 3 when the row holds zero or a negative id.
 */
using System.Collections.Generic;

public class MstStageRatioData
{
    /// <summary>
    /// The values are copied when the object is built, so the dictionary reflects the row as it was
    /// at that moment.
    /// </summary>
    public Dictionary<int, int> dictDifficultyRatio;

    public MstStageRatioData(AppData appData)
    {
        this.appData = appData;
        dictDifficultyRatio = new Dictionary<int, int>();
        // Each ratio property reads appData, so the assignment above must come first; Add throws
        // if two DIFFICULTY members share a value.
        dictDifficultyRatio.Add((int)APP_DEFINE.LIVE.DIFFICULTY.EASY, easyRatio);
        dictDifficultyRatio.Add((int)APP_DEFINE.LIVE.DIFFICULTY.NORMAL, normalRatio);
        dictDifficultyRatio.Add((int)APP_DEFINE.LIVE.DIFFICULTY.HARD, hardRatio);
        dictDifficultyRatio.Add((int)APP_DEFINE.LIVE.DIFFICULTY.EXPERT, expertRatio);
    }


    public AppData appData
    {
        get;
        protected set;
    }

    /// <summary>
    /// 活動ID
    /// </summary>
    public int establishmentId
    {
        get { return (int)appData["establishment_id"]; }
    }

    /// <summary>
    /// イベントID
    /// </summary>
    public int eventId
    {
        get { return (int)appData["event_id"]; }
    }

    /// <summary>
    /// ステージグループID
    /// </summary>
    public int stageGroupId
    {
        get { return (int)appData["stage_group_id"]; }
    }

    /// <summary>
    /// These hold the raw stored ids; the getItemId properties below wrap them with default values.
    /// </summary>
    public int _getItemIdRed
    {
        get { return (int)appData["get_red_item_id"]; }
    }

    public int _getItemIdBlue
    {
        get { return (int)appData["get_blue_item_id"]; }
    }

    public int _getItemIdGreen
    {
        get { return (int)appData["get_green_item_id"]; }
    }

    /// <summary>
    /// 獲得アイテムRED
    /// </summary>
    public int getItemIdRed
    {
        // For example, a stored 0 or -5 returns 1, and a stored 7 returns 7.
        get { return (_getItemIdRed > 0) ? _getItemIdRed : 1; }
    }

    /// <summary>
    /// 獲得アイテムBLUE
    /// </summary>
    public int getItemIdBlue
    {
        get { return (_getItemIdBlue > 0) ? _getItemIdBlue : 2; }
    }

    /// <summary>
    /// 獲得アイテムGreen
    /// </summary>
    public int getItemIdGreen
    {
        get { return (_getItemIdGreen > 0) ? _getItemIdGreen : 3; }
    }


    /// <summary>
    /// イージー配分
    /// </summary>
    public int easyRatio
	{
        get { return (int)appData["easy_ratio"]; }
    }

    /// <summary>
    /// ノーマル配分
    /// </summary>
    public int normalRatio
	{
        get { return (int)appData["normal_ratio"]; }
    }

    /// <summary>
    /// ハード配分
    /// </summary>
    public int hardRatio
	{
        get { return (int)appData["hard_ratio"]; }
    }

    /// <summary>
    /// エキスパート配分
    /// </summary>
    public int expertRatio
	{
        get { return (int)appData["expert_ratio"]; }
    }
}
