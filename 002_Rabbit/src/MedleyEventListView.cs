/*
 * List entry for one medley difficulty. InitList stores the master list data, marks the stage as
 * playable, writes the difficulty name and stamina cost, and refreshes the selected display. A tap
 * reports the entry to the selection callback.
 */
using UnityEngine;
using System;
using static APP_DEFINE;

public class MedleyEventListView : StageDataView
{
    public GameObject objClear;

    public UITexture txRanking;

    public MstEventMedleyListData listData{ get; private set; }

    protected System.Action< MedleyEventListView > actionSelectList;

    public void InitList( MstEventMedleyListData listData, System.Action< MedleyEventListView > actionSelectList = null)
    {
        this.listData = listData;
        // Set before UpdateActiveStatus runs, so every medley entry is shown as playable.
        playableStatus = APP_DEFINE.LIVE.STAGE_STATUS.PLAYABLE;
        this.actionSelectList = actionSelectList;

        SetStageInfo();
        UpdateActiveStatus();
    }

    protected override void SetStageInfo()
    {
        string difficultyName;
        // Difficulty 1 to 4 maps to EASY, NORMAL, HARD and EXPERT; any other value returns early
        // and leaves both the name label and the stamina label unchanged.
        switch (listData.difficulty)
        {
            case 1: difficultyName = APP_DEFINE.LIVE.DEFFICULTY_NAME[APP_DEFINE.LIVE.DIFFICULTY.EASY]; break;
            case 2: difficultyName = APP_DEFINE.LIVE.DEFFICULTY_NAME[APP_DEFINE.LIVE.DIFFICULTY.NORMAL]; break;
            case 3: difficultyName = APP_DEFINE.LIVE.DEFFICULTY_NAME[APP_DEFINE.LIVE.DIFFICULTY.HARD]; break;
            case 4: difficultyName = APP_DEFINE.LIVE.DEFFICULTY_NAME[APP_DEFINE.LIVE.DIFFICULTY.EXPERT]; break;
            default:
                return;
        }
        UtilComponent.SetLabel(difficultyLabel, difficultyName);
        SetUsePoint();
    }

    protected override void SetUsePoint()
    {
        UtilComponent.SetLabel(needHeartLabel, string.Format(formatneedHeart, listData.requireStamina.ToString()));
    }

    /// <summary>
    /// ステージ選択ボタン
    /// </summary>
    public void OnPushListButton()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT);
        // The callback is invoked directly, so InitList must have been given one before the button
        // can be pressed.
        actionSelectList(this);
    }
}
