/*
 * Shows the chapter and story names of the current story selection from Cache.storySelectData.
 * SetData toggles the clear marker from its first argument.
 */
using UnityEngine;

public class TourEventStoryReadDialogController : BaseDialogController
{
    public UILabel lblChapter;
    public UILabel lblStoryTitle;

    public GameObject objClear;

    public override DialogController SetData(params object[] args)
    {
        // The clear marker is set in SetData, before ViewActionPrep runs, rather than during
        // preparation.
        UtilComponent.SetActive(this.objClear, this.GetArgs<bool>(0, args));

        return this;
    }

    protected override void ViewActionPrep()
    {
        UtilComponent.SetLabel(lblChapter, Cache.storySelectData.mChapter.chapterName);
        UtilComponent.SetLabel(lblStoryTitle, Cache.storySelectData.mStory.storyName);
        ViewPreped();
    }
}
