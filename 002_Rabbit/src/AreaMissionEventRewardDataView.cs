using UnityEngine;

public class AreaMissionEventRewardDataView : ItemInfoDataView
{
    /// <summary>
    /// 獲得済みアイコン
    /// </summary>
    public UISprite spGetIcon;

    /// <summary>
    /// 獲得済みかどうかを設定
    /// </summary>
    /// <param name="isGet"></param>
    public void SetGetIcon(bool isGet)
    {
        // Shows the obtained icon only when isGet is true.
        UtilComponent.SetActive(spGetIcon, isGet);
    }
}
