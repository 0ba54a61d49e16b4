/*
 * Maps one scout-character row into typed values. It also exposes two lookups built on them: the
 * character's master record from the cache, and whether the current time falls inside the display
 * window.
 */
using System;

/// <summary>
/// マスタデータスカウト対象キャラデータ
/// </summary>
public class MstScoutCharaData
{
    public int scoutCharaId{ get; private set; }
    public int scoutId{ get; private set; }
    public int charaId{ get; private set; }
    public int cost{ get; private set; }
    public int dailyMaxCount{ get; private set; }
    public int scoutMaxCount{ get; private set; }
    public DateTime displayStartDate{ get; private set; }
    public DateTime displayEndDate{ get; private set; }
    public bool isSecret{ get; private set; }

    /// <summary>
    /// スカウト対象キャラデータ
    /// </summary>
    /// <param name="appData">App data.</param>
    public MstScoutCharaData(AppData appData)
    {
        scoutCharaId = (int)appData["scout_chara_id"];
        scoutId = (int)appData["scout_id"];
        charaId = (int)appData["chara_id"];
        cost = (int)appData["cost"];
        dailyMaxCount = (int)appData["daily_max_count"];
        scoutMaxCount = (int)appData["scout_max_count"];
        displayStartDate = (DateTime)appData["display_start_date"];
        displayEndDate = (DateTime)appData["display_end_date"];
        // Any secret_flg above zero marks the entry secret; zero or a negative value does not.
        isSecret = (int)appData["secret_flg"] > 0;
    }


    public MstCharaData mChara {
        // Resolved from the cache on every read; no copy is kept.
        get { return Cache.mst.chara [charaId]; }
    }

	public bool isShow{
        get{ return AppDateTime.IsWithIn(displayStartDate, displayEndDate); }
    }
}
