/*
 * Per-difficulty block of the medley mission modal. Init writes the difficulty name and background
 * sprite, then has each of its three contents views show the combo, miss or score mission for that
 * difficulty.
 */
using UnityEngine;
using static APP_DEFINE;

/// <summary>
/// MEDLEYイベント難易度ごと演目ミッションデータビュー
/// </summary>
public class MedleyEventSetListMissionDataView : BaseDataView
{
    public int difficultyNo { get; private set; }

    public UILabel lblDifficulty;       //難易度
    public UISprite spDifficulty;       //難易度

    public ButtonComponent cancelButton;

    public UIGrid gridMission;
    /// <summary>
    /// Each element must be assigned before Init runs, since every one is initialized by position.
    /// </summary>
    public MedleyEventSetListMissionContentsView [] contentsView = new MedleyEventSetListMissionContentsView[ 3 ]; 

    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <param name="difficultyNo">難易度番号</param>
    /// <param name="missionData">ミッションマスタデータ</param>
    /// <param name="missionProgressData">ミッション進捗データ</param>
    public void Init( int difficultyNo, MstEventMedleyMissionData missionData, MissionProgressData missionProgressData)
    {
        this.difficultyNo = difficultyNo;

        //難易度とゲージ設定
        string difficulty = string.Empty;
        // Numbers 1 to 4 map to EASY, NORMAL, HARD and EXPERT. Any other number returns right
        // after storing difficultyNo, leaving the labels and contents views unset.
        switch( this.difficultyNo )
        {
            case 1: difficulty = APP_DEFINE.LIVE.DEFFICULTY_NAME[ APP_DEFINE.LIVE.DIFFICULTY.EASY ]; break;
            case 2: difficulty = APP_DEFINE.LIVE.DEFFICULTY_NAME[ APP_DEFINE.LIVE.DIFFICULTY.NORMAL ]; break;
            case 3: difficulty = APP_DEFINE.LIVE.DEFFICULTY_NAME[ APP_DEFINE.LIVE.DIFFICULTY.HARD ]; break;
            case 4: difficulty = APP_DEFINE.LIVE.DEFFICULTY_NAME[ APP_DEFINE.LIVE.DIFFICULTY.EXPERT]; break;
            default:
                return;
        }

        UtilComponent.SetLabel (lblDifficulty, difficulty);           
        // The sprite name format takes the difficulty number, for example 3 for HARD.
        UtilComponent.SetSprite(spDifficulty, string.Format(APP_DEFINE.EVENT.MEDLEY_DIFFICULTY_BACK, this.difficultyNo));

        for (int i = 0; i < contentsView.Length; i ++)
        {
            // The position i becomes the mission kind in the contents view, so the array order
            // decides which row shows combo, miss and score.
            contentsView[i].Init(i, missionData, missionProgressData);
        }

        gridMission.Reposition();
    }
}
