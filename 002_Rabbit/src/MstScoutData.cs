/*
 * Maps one scout row into typed fields. It tells whether the scout is running now by checking the
 * current time against its start and end dates through AppDateTime.IsWithIn.
 */
using System;

/// <summary>
/// マスタデータスカウトに関するデータクラス
/// </summary>
public class MstScoutData
{
    public int scoutId{ get; private set; }
    public string scoutName{ get; private set; }
    public int gachaGroupId{ get; private set; }
    public DateTime startDate{ get; private set; }
    public DateTime endDate{ get; private set; }
    public string bgImageName{ get; private set; }

    /// <summary>
    /// スカウトデータ
    /// </summary>
    /// <param name="appData">App data.</param>
    public MstScoutData(AppData appData)
    {
        scoutId = (int)appData["scout_id"];
        scoutName = (string)appData["scout_name"];
        gachaGroupId = (int)appData["gacha_group_id"];
        startDate = (DateTime)appData["start_date"];
        endDate = (DateTime)appData["end_date"];
        bgImageName = (string)appData["bg_image_name"];
    }

    /// <summary>
    /// スカウトが開催中か確認
    /// </summary>
    /// <value><c>true</c> if is holding scout; otherwise, <c>false</c>.</value>
    public bool isHoldingScout
    {
        // Evaluated on each read, so the result follows the clock without rebuilding the object.
        get { return AppDateTime.IsWithIn(startDate, endDate); }
    }
}
