/*
 * Wraps one event ratio row. Most properties cast fields of the AppData row on each read, and the
 * three item ids are fixed at 1, 2 and 3. The constructor copies the four difficulty ratios into
 * dictDifficultyRatio.
 */
using System.Collections.Generic;


public class MstEventRatioData {

    #region プロパティ

	public AppData appData { get; protected set; }

    /// <summary>会場ID</summary>
    public int establishmentId { get { return (int)appData["establishment_id"]; } }

    /// <summary>イベントID</summary>
    public int eventId { get { return (int)appData["event_id"]; } }

    /// <summary>ステージグループID</summary>
    public int stageGroupId { get { return (int)appData["stage_group_id"]; } }

    /// <summary>アイテムID(赤)</summary>
    public int getItemIdRed { get { return 1; } }

    /// <summary>アイテムID(青)</summary>
    public int getItemIdBlue { get { return 2; } }

    /// <summary>アイテムID(緑)</summary>
    public int getItemIdGreen { get { return 3; } }

    /// <summary>かんたん比</summary>
    public int easyRatio { get { return (int)appData["easy_ratio"]; } }

    /// <summary>ふつう比</summary>
    public int normalRatio { get { return (int)appData["normal_ratio"]; } }

    /// <summary>むずかしい比</summary>
    public int hardRatio { get { return (int)appData["hard_ratio"]; } }

    /// <summary>エキスパート比</summary>
    public int expertRatio { get { return (int)appData["expert_ratio"]; } }

    /// <summary>難易度毎の比率</summary>
    public Dictionary<int, int> dictDifficultyRatio;

    #endregion

    #region 生成

    /// <summary>
    /// Keys 1 to 4 map to easy, normal, hard and expert. The dictionary is filled once here, so it
    /// holds the ratios as read at construction. Example: easy_ratio 5 and hard_ratio 2 give key 1
    /// the value 5 and key 3 the value 2.
    /// </summary>
    public MstEventRatioData (AppData appData) {
        this.appData = appData;
        dictDifficultyRatio = new Dictionary<int, int>();
        dictDifficultyRatio.Add(1, easyRatio);
        dictDifficultyRatio.Add(2, normalRatio);
        dictDifficultyRatio.Add(3, hardRatio);
        dictDifficultyRatio.Add(4, expertRatio);
    }

    #endregion

}
