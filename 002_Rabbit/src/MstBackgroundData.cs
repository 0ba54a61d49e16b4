using System;

public class MstBackgroundData
{
    /// <summary>
    /// Unlike the other records, these properties have public setters, so they can change after
    /// loading.
    /// </summary>
    public MstBackgroundData(AppData appData)
    {
        BackgroundId = (int)appData["background_id"];
        Name = (string)appData["name"];
        Description = (string)appData["description"];

        DisplayStartDate = (DateTime)appData["display_start_date"];
        DisplayEndDate = (DateTime)appData["display_end_date"];

        BackgroundType = (int)appData["background_type"];
        BackgroundgrouoId = (int)appData["background_group_id"];

        HadFlg = (int)appData["had_flg"];

        SortNo = (int)appData["sort_no"];
    }

    public int BackgroundId
    {
        get;
        set;
    }

    public string Name
    {
        get;
        set;
    }

    public string Description
    {
        get;
        set;
    }
    /// <summary>
    /// 表示開始日時
    /// </summary>
    /// <value>The display start date.</value>
    public DateTime DisplayStartDate
    {
        get;
        set;
    }
    /// <summary>
    /// 表示終了日時
    /// </summary>
    /// <value>The display end date.</value>
    public DateTime DisplayEndDate
    {
        get;
        set;
    }
    /// <summary>
    /// 背景タイプ
    /// </summary>
    /// <value>The type of the background.</value>
    public int BackgroundType
    {
        get;
        set;
    }
    /// <summary>
    /// 背景グループID
    /// </summary>
    /// <value>The backgroundgrouo identifier.</value>
    public int BackgroundgrouoId
    {
        get;
        set;
    }
    /// <summary>
    /// 常設フラグ
    /// </summary>
    /// <value>The had flg.</value>
    public int HadFlg
    {
        get;
        set;
    }
    /// <summary>
    /// ソート用番号
    /// </summary>
    /// <value>The sort no.</value>
    public int SortNo
    {
        get;
        set;
    }

    /// <summary>
    /// 表示するかどうかを返す
    /// </summary>
    /// <returns><c>true</c>, if disp was ised, <c>false</c> otherwise.</returns>
    public bool IsDisp()
    {
        if (HadFlg == 1)
        {
            return true;
        }
        DateTime currentTime = AppDateTime.Now;

        return DisplayStartDate <= currentTime &&
            currentTime <= DisplayEndDate ? true : false;
    }
}
