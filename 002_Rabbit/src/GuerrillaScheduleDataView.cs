/*
 * Shows one row of the guerrilla schedule: its owner sets the number and time labels as text, and
 * Initialize resets the base view flags.
 */
using UnityEngine;

/// <summary>
/// ゲリラ開催スケジュールを表示するデータビュー
/// </summary>
public class GuerrillaScheduleDataView : BaseDataView
{
    public UILabel lblNum;
    public UILabel lblTime;

    public override void Initialize()
    {
        despleyed = false;
        isReady = false;
        isDestory = false;
        isAutoInActive = true;
    }

    public void SetNumLabel(string text)
    {
        UtilComponent.SetLabel(lblNum, text);
    }

    public void SetTimeLabel(string text)
    {
        UtilComponent.SetLabel(lblTime, text);
    }
}
