/*
 * Shows a music's event high score and total high score, with the difficulty name looked up from
 * the stage's difficulty label. All values come from the typed display option. The close action is
 * stored at prepare time and run when the view disappears, before the base handling.
 */
using UnityEngine;

public class EventGetHighScoreModalController : ModalController {

    public UILabel lblMusicName;
    public UILabel lblDifficulty;
    public UILabel lblHighScore;
    public UILabel lblTotalHighScore;
    public CountUpLabel cntUpHighScore;
    public CountUpLabel cntUpTotalHighScore;
    public BoxCollider colider;
    /// <summary>
    /// Format applied to both score labels; the default "{0}" prints the bare number.
    /// </summary>
    public string strFormatHighScore = "{0}";
    private System.Action closeAction;
    public UIAnchor anchor;

    protected override void ViewActionPrep() {
        var opt = GetOption<EventGetHighScoreModalDisplayOption>();
        MstStageGroupData stageGroup = opt.stageGroupData;
        MstMusicData music = Cache.mst.music[stageGroup.music_id];
        UtilComponent.SetLabel(lblMusicName, music.name);
        string diffiName = APP_DEFINE.LIVE.DEFFICULTY_NAME[APP_DEFINE.LIVE.GetDifficulty(opt.stageData.difficulty_label)];
        UtilComponent.SetLabel(lblDifficulty, diffiName);
        UtilComponent.SetLabel(lblHighScore, string.Format(strFormatHighScore, opt.highScore));
        UtilComponent.SetLabel(lblTotalHighScore, string.Format(strFormatHighScore, opt.totalHighScore));

        closeAction = opt.closeAction;
        if (anchor != null){
            // The anchor uses the first Camera found on this object or its parents.
            this.anchor.uiCamera = GetComponentInParent<Camera>();
        }
        this.ViewPreped();
    }

    void CountUpStart(){
        var opt = GetOption<EventGetHighScoreModalDisplayOption>();
        if (cntUpHighScore != null){
            // Each counter is optional and counts from 0 up to its score.
            cntUpHighScore.InitCountUp(0, opt.highScore);
        }
        if (cntUpTotalHighScore != null)
        {
            cntUpTotalHighScore.InitCountUp(0, opt.totalHighScore);
        }
    }

    public override void ViewDidDisappear()
    {
        if (closeAction != null)
        {
            closeAction();
        }
        base.ViewDidDisappear();
    }
}
