/// <summary>
/// Announces that a story has been released. On appear it plays the cracker particle effect. Its
/// button makes the stored story the selected story and moves to the adventure page.
/// </summary>
public class StoryReleaseMessageDialogController : BaseDialogController 
{
	public override string Path 
	{
		get
		{
			return "Prefabs/Dialog/Story/StoryReleaseMessageDialog";
		}
	}	
		
	public UnityEngine.ParticleSystem particleCracker;
	public UILabel		      lblDone;

    private int storyId;

	//args[0]...storyId
	public override DialogController SetData (params object[] args)
    {
        storyId = (int)args[0];
        return this;
	}

	protected override void ViewActionPrep()
	{
		UtilComponent.SetLabel(lblDone, MST_MESSAGE.STORY.READ_STORY);
		base.ViewActionPrep();
	}

	protected override void ViewActionWillApper()
	{
		base.ViewActionWillApper();

		particleCracker.Play();
	}

	public void OnAdventureStart()
	{
        // The story is looked up in the scenario-story master and stored in the shared selection
        // before the scene change, so the adventure page can read it.
        Cache.storySelectData.mStory = Cache.mst.scenarioStory[storyId];

        PageDisplayOption pageOption = new AdventurePageDsiplayOption();
		var panelOption = new AdventurePanelDisplayOption(false);

		AppMgrs.scene.Next(pageOption, panelOption, true);
	}
}
