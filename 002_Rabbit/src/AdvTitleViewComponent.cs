/*
 * Drives the story title screen shown before the main adventure view. ViewPrepStoryTitle activates
 * the title view, resets its animator, sets the story background and fills the chapter and title
 * labels while a sound effect plays. FirstAnimationEndCallback enables the tap collider.
 * CloseStoryTilte restarts the BGM and starts the closing animation, and SecondAnimationEndCallbak
 * swaps to the main viewer. Those two methods bracket one process count, so taps in between are
 * ignored.
 */
using UnityEngine;
using DG.Tweening;

public class AdvTitleViewComponent : ContentsBehaviour
{
    public AdventureViewer adventureView;
    protected Animator animatorTitleView;

    public BoxCollider tapCollider;
    public UIPanel uiPanel;
    public UILabel lblChapterNo;
    public UILabel lblTitleName;

    /// <summary>
    /// タイトルビューの表示初期化
    /// </summary>
    public virtual void ViewPrepStoryTitle(int sceneId)
    {
        UtilComponent.SetActive(adventureView.titleViewr, true);
        animatorTitleView = GetComponent<Animator>();
        // Rebind resets the animator so the title animation starts over each time it is shown.
        animatorTitleView.Rebind();
        adventureView.adventureUi.SetBackground(Cache.storySelectData.mStory.bgImageName);
        ViewStoryTitle(sceneId);
    }

    /// <summary>
    /// タイトルビュー表示
    /// </summary>
    protected virtual void ViewStoryTitle(int sceneId)
    {
        animatorTitleView.SetBool("isTitleView", true);
        MstScenarioStoryData mst = Cache.mst.scenarioStory[sceneId];

        // Collaboration parts show the chapter sub-name with the story number; other parts show
        // the chapter and story numbers.
        if (mst.chapterData.mstPartData.partType == (int)APP_DEFINE.STORY.PART_TYPE.COLLABO)
        {
            UtilComponent.SetLabel(lblChapterNo, mst.chapterData.chapterSubName + " " + string.Format(MST_MESSAGE.STORY.THE_STORY_NO, mst.storyNo));
        }
        else
        {
            UtilComponent.SetLabel(lblChapterNo, string.Format(MST_MESSAGE.STORY.THE_CHAPTER_NO, mst.chapterData.chapterNo) + string.Format(MST_MESSAGE.STORY.THE_STORY_NO, mst.storyNo));
        }

        UtilComponent.SetLabel(lblTitleName, mst.storyName);

        // BGM is stopped while the title shows; CloseStoryTilte restores its volume and starts the
        // default adventure BGM.
        AppMgrs.audio.StopBgm();
        AppMgrs.audio.PlaySe("advse_0001");
    }

    /// <summary>
    /// シーケンス終了時に最初のアニメーションを表示後でないとタップ反応しないようにする制限解除
    /// </summary>
    public void FirstAnimationEndCallback()
    {
        tapCollider.enabled = true;
    }

    public void CloseStoryTilte()
    {
        // Ignored while this component or the viewer is busy, so repeated taps do nothing.
        if (adventureView.isProcess || isProcess)
        {
            return;
        }

        // Balanced by ProcessDecrement in SecondAnimationEndCallbak.
        ProcessIncrement();

        AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.BGM).Volume = Cache.kvsOption.bgmVolume;
        AppMgrs.audio.PlayBgm(APP_DEFINE.BGM_ID.ADV_DEFAULT);

        adventureView.TapSccreen();
        animatorTitleView.SetBool("isTitleView", false);
    }

    /// <summary>
    /// シーケンス終了時に二つ目のアニメーションを表示後に、通常のビューワーを表示する
    /// </summary>
    public void SecondAnimationEndCallbak()
    {
        UtilComponent.SetActive(adventureView.mainlViewr, true);
        UtilComponent.SetActive(adventureView.titleViewr, false);
        // widgetsAreStatic is set once the title view has been hidden and the main viewer shown.
        uiPanel.widgetsAreStatic = true;
        ProcessDecrement();
    }
}
