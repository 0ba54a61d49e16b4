/*
 * Title screen of the run game. It sets the labels and queues downloads, shows the special-mode
 * start once the player has enough plays, and routes its buttons to home, normal start, special
 * start, tutorial and the result dialog. Update lets a tap skip the title animation and shows the
 * effect character once, after the animation stops.
 */
using UnityEngine;
public class RunGameTitlePanelController : PanelController
{
	public Animation animTitleEffect;

	public GameObject objEffectChara;

	[SerializeField]
	private GameObject objSpStart;

	[SerializeField]
	private UILabel howToPlay;

	[SerializeField]
	private UILabel confirmScore;

	private bool titleEffectEndFlg;

	protected override void ViewActionPrep()
	{
		int runGamePlayCount = Cache.kvsUser.runGamePlayCount;
		// The special-mode start object is shown only when the stored play count is 7 or more.
		UtilComponent.SetActive(objSpStart, runGamePlayCount >= 7);
		PreDownloader.AddRunGameConfig();
		PreDownloader.AddImage("run_game/news.png");
		UILabelExtension.SetLabel(howToPlay, MST_MESSAGE.RUN_GAME.HOW_TO_PLAY);
		UILabelExtension.SetLabel(confirmScore, MST_MESSAGE.RUN_GAME.CONFIRM_SCORE);
		ViewPreped();
	}

	protected override void ViewActionDidApper()
	{
	}

	protected override void CallSubTutorial()
	{
		APP_DEFINE.PANEL_ID panelId = panelDispOpt.PanelId;
		// Sub-tutorials come from master data, so nothing loads before the database download ends,
		// and an empty list shows nothing.
		if (!Cache.isDbDownloadEnd)
		{
			return;
		}
		subTutorialList = Cache.mst.GetSubTutorial(panelId);
		subTutorialIndex = 0;
		if (subTutorialList.Count != 0)
		{
			LoadSubTutorialItem();
		}
	}

	private void Update()
	{
		if (Input.GetMouseButtonUp(0) && animTitleEffect.isPlaying)
		{
			// Setting the clip time to its length jumps the animation to its end, so the following
			// check sees it stopped.
			animTitleEffect[animTitleEffect.clip.name].time = animTitleEffect.clip.length;
		}
		// titleEffectEndFlg makes sure the character is activated only once, after the effect
		// ends.
		if (!animTitleEffect.isPlaying && !titleEffectEndFlg)
		{
			titleEffectEndFlg = true;
			UtilComponent.SetActive(objEffectChara, true);
		}
	}

	public void OnHome()
	{
		// Going home needs a Yes in the dialog; No only closes the dialog.
		DialogManager.Show<RunGameStandardDialog>().SetMessage(MST_MESSAGE.RUN_GAME.TO_HOME).SetDecideButton(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, delegate
		{
			AppMgrs.scene.Next(new HomePageDisplayOption(), new HomePanelDisplayOption(), true);
		})
			.SetCancelButton(MESSAGE_DEFINE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL);
	}

	public void OnStart()
	{
		AppMgrs.scene.Next(new RunGamePanelDisplayOption(false));
	}

	public void OnTutorial()
	{
		CallSubTutorial();
	}

	public void OnResult()
	{
		DialogManager.Show<RunGameResultDialog>().SetData(1);
	}

	public void OnSpModeStart()
	{
		AppMgrs.scene.Next(new RunGamePanelDisplayOption(true));
	}
}
