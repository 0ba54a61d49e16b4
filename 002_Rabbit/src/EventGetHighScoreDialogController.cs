/*
 * Shows a high score result for an event live: the song name, its difficulty name, the stage high
 * score and the total high score. It adds an event-specific background when an event id is given.
 * SetData takes the stage group, stage, score, total score and event id, in that order. Once the
 * dialog has disappeared it calls the decide action with no arguments.
 */
using UnityEngine;

/// <summary>
///  ハイスコア表示ダイアログ
/// </summary>
public class EventGetHighScoreDialogController : BaseDialogController
{
    /// <summary>
    /// 楽曲名
    /// </summary>
    public UILabel lblMusicName;

    /// <summary>
    /// 楽曲の難易度
    /// </summary>
    public UILabel lblDifficulty;

    /// <summary>
    /// ハイスコア値
    /// </summary>
    public UILabel lblHighScore;

    /// <summary>
    /// ハイスコア値
    /// </summary>
    public UILabel lblTotalHighScore;

    /// <summary>
    /// ハイスコア
    /// </summary>
#pragma warning disable 649 // Assigned from Prefab
    public CountUpLabel cntUpHighScore;
#pragma warning restore 649

    /// <summary>
    /// 合計スコア
    /// </summary>
#pragma warning disable 649 // Assigned from Prefab
    public CountUpLabel cntUpTotalHighScore;
#pragma warning restore 649

    /// <summary>
    /// アンカー
    /// </summary>
    public UIAnchor anchor;

    /// <summary>背景画像</summary>
    [SerializeField, Header("ハイスコア更新ダイアログ画像")]
    private GameImageView dialogBgImage = null;

    /// <summary>
    /// ステージグループのマスタデータ
    /// </summary>
    private MstStageGroupData stageGroupData;

    /// <summary>
    /// ステージのマスタデータ
    /// </summary>
    private MstStageData stageData;

    /// <summary>
    /// ライブ終了時スコア
    /// </summary>
    private int highScore;

    /// <summary>
    /// 全体ハイスコア
    /// </summary>
    private int totalHighScore;

    /// <summary>
    /// イベントID
    /// </summary>
    private int eventId;

    /// <summary>プレハブ名</summary>
    public override string PrefabName { get { return "EventGetHighScoreDialog"; } }

    /// <summary>
    /// ダイアログの内容を設定
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    public override DialogController SetData(params object[] args)
    {
        this.stageGroupData = GetArgs<MstStageGroupData>(0, args);
        this.stageData = GetArgs<MstStageData>(1, args);
        this.highScore = GetArgs<int>(2, args);
        this.totalHighScore = GetArgs<int>(3, args);
        this.eventId = GetArgs<int>(4, args);

        return this;
    }

    /// <summary>
    /// 表示の始まり
    /// </summary>
    protected override void ViewActionPrep()
    {
        // 楽曲名
        MstMusicData music = Cache.mst.music[stageGroupData.music_id];
        // The song is looked up in the music master by the stage group's music id.
        UtilComponent.SetLabel(lblMusicName, music.name);

        //難易度
        var difficulty = APP_DEFINE.LIVE.DEFFICULTY_NAME[APP_DEFINE.LIVE.GetDifficulty(stageData.difficulty_label)];
        // The stage's difficulty label is turned into a difficulty key, which indexes the table of
        // difficulty display names.
        UtilComponent.SetLabel(lblDifficulty, difficulty);

        // Scores are shown as plain integers.
        UtilComponent.SetLabel(lblHighScore, this.highScore.ToString());
        UtilComponent.SetLabel(lblTotalHighScore, this.totalHighScore.ToString());

        if (null != this.anchor)
        {
            // The anchor uses the first Camera found on this object or its parents.
            this.anchor.uiCamera = GetComponentInParent<Camera>();
        }

        // An event id of 0 keeps the prefab's own background. Otherwise the image name is the
        // event high-score background path formatted with the event id.
        if (null != this.dialogBgImage && this.eventId != 0)
        {
            this.dialogBgImage.LoadImageName(
                string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.EVENT_HIGH_SCORE_DIALOG_BG], this.eventId));
        }

        ViewPreped();
    }

    /// <summary>
    /// 非表示になったとき
    /// </summary>
    public override void ViewDidDisappear()
    {
        // The decide action runs after the dialog is hidden, before the base disappear handling.
        if (null != this.decideAction)
        {
            this.decideAction();
        }

        base.ViewDidDisappear();
    }

    /// <summary>
    /// カウントアップ開始
    /// </summary>
    private void CountUpStart()
    {
        // Each assigned count-up label animates from 0 to its score.
        if (this.cntUpHighScore != null)
        {
            this.cntUpHighScore.InitCountUp(0, this.highScore);
        }

        if (this.cntUpTotalHighScore != null)
        {
            this.cntUpTotalHighScore.InitCountUp(0, this.totalHighScore);
        }
    }
}
