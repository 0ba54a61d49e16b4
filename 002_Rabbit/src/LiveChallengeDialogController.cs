/*
 * Holds a stage's live challenge progress and shows it in a dialog. LiveChallengeData carries
 * stage master data, progress before a play, optional progress after it, and result scores set
 * separately. The dialog fills stage, music, condition and reward views from the stage's challenge
 * master data and the prior progress. When after-play progress exists, it animates each newly
 * reached grade, combo and clear step. A close during that animation only switches it to skip
 * mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ライブ挑戦状態を保持
/// </summary>
public class LiveChallengeData
{
	public MstStageData mstStageData { get; private set; }
	public ChallengeClearApiData clearData { get; private set; }
	public ChallengeClearApiData afterChallengeData { get; private set; }
	public APP_DEFINE.LIVE.STAGE_KIND stageKind { get; private set; }

	public int resultHighScore { get; private set; }
	public int resultMaxCombo { get; private set; }
	public int resultClearCount { get; private set; }

	/// <summary>
	/// Leaving resultChallenge null means the dialog shows progress without playing the unlock
	/// animation; result scores stay 0 until SetResultData.
	/// </summary>
	public LiveChallengeData(APP_DEFINE.LIVE.STAGE_KIND stageKind, MstStageData mstStageData, ChallengeClearApiData challenge, ChallengeClearApiData resultChallenge = null)
	{
		this.stageKind = stageKind;
		this.mstStageData = mstStageData;
		clearData = challenge;
		afterChallengeData = resultChallenge;
	}

	public void SetResultData(int highScore, int maxCombo, int clearCount)
	{
		resultHighScore = highScore;
		resultMaxCombo = maxCombo;
		resultClearCount = clearCount;
	}
}

public class LiveChallengeDialogController : BaseDialogController
{
	public StageDataView stageDataView;
	public MusicDataView musicDataView;
	public Animator allClearAnimator;
	public UILabel lblMusicName;
	public UILabel lblDifficulty;
	// 達成条件
	public LiveChallengeItemInfoDataView[] gradeParamViews;
	public LiveChallengeItemInfoDataView[] comboParamViews;

	public UILabel lblPlayConditionTitle;

	// 獲得内容
	public LiveChallengeItemInfoDataView[] clearParamViews;
	public LiveChallengeItemInfoDataView allClearParamView;

	public GameObject objEndButtonRoot;

	LiveChallengeData liveChallengeData;

	// 演出中
	bool isPlayAnimation = false;
	// スキップされたかどうか
	bool isSkipped = false;

	public override string Path { get { return "Prefabs/Dialog/Live/LiveChallengeDialog"; } }

	public override DialogController SetData(params object[] args)
	{
		liveChallengeData = (LiveChallengeData)args[0];
		return this;
	}

	protected override void ViewActionPrep()
	{
		ViewPreped();
		var stageData = liveChallengeData.mstStageData;
		// StageName
		if (stageDataView != null)
		{
			stageDataView.Init(stageData, true, null);
			stageDataView.UpdateHighScore(liveChallengeData.resultHighScore, liveChallengeData.resultMaxCombo, liveChallengeData.resultClearCount);
		}
		if (musicDataView != null)
		{
			MstMusicData musicData = null;
			// Event stages look up their group in the event stage group table, all other kinds in
			// the normal one, both by stage_group_id.
			switch (liveChallengeData.stageKind)
			{
				case APP_DEFINE.LIVE.STAGE_KIND.EVENT:
					musicData = Cache.mst.music[Cache.mst.eventStageGroup[stageData.stage_group_id].music_id];
					break;
				default:
					musicData = Cache.mst.music[Cache.mst.stageGroup[stageData.stage_group_id].music_id];
					break;
			}

			musicDataView.Init(musicData, null, false);
		}
		lblPlayConditionTitle.SetLabel(MST_MESSAGE.LIVE.LIVE_CHALLENGE_PLAY_TITLE);
		lblMusicName.SetLabel(string.Format(MST_MESSAGE.LIVE.LIVE_CHALLENGE_MUSIC_NAME, musicDataView.mstMusicData.name));
		var difficulty = APP_DEFINE.LIVE.DEFFICULTY_NAME[stageDataView.mstStageData.difficulty_label.ConvertEnumVaule<APP_DEFINE.LIVE.DIFFICULTY>()];
		lblDifficulty.SetLabel(string.Format(MST_MESSAGE.LIVE.LIVE_CHALLENGE_DIFFICULTY, difficulty));


		var mstData = stageData.GetChallengeData();
		var apiData = liveChallengeData.clearData;
		// 4つのView
		for (int i = 0; i < 4; i++)
		{
			if (gradeParamViews.Length > i && mstData.gradeParams.Length > i)
			{
				gradeParamViews[i].InitLiveChallengeItem(mstData.gradeParams[i], apiData);
			}

			if (comboParamViews.Length > i && mstData.comboParams.Length > i)
			{
				comboParamViews[i].InitLiveChallengeItem(mstData.comboParams[i], apiData);
			}

			if (clearParamViews.Length > i && mstData.clearParams.Length > i)
			{
				clearParamViews[i].InitLiveChallengeItem(mstData.clearParams[i], apiData);
			}
		}
		// 全クリアのそれ
		allClearParamView.SetItemLabel((APP_DEFINE.DROP_TYPE)mstData.completeItemType, mstData.completeItemId, mstData.completeItemQuantity, 0);
	}

	protected override void ViewActionWillApper()
	{
		base.ViewActionWillApper();

		if (allClearAnimator != null)
		{
			var isVisible = false;
			if (liveChallengeData.clearData != null)
			{
				// The all-clear state shows statically only when prior progress already has
				// getAllCount of 12; isFirst stays false here.
				isVisible = liveChallengeData.clearData.getAllCount == 12;
			}
			allClearAnimator.SetBool("isActive", isVisible);
			allClearAnimator.SetBool("isFirst", false);
		}

		// 最初はFlase
		for (int i = 0; i < 4; i++)
		{
			gradeParamViews[i].InitIconAnimation();
			comboParamViews[i].InitIconAnimation();
			clearParamViews[i].InitIconAnimation();
		}

		var mst = liveChallengeData.mstStageData.GetChallengeData();

		objEndButtonRoot.SetActive(true);
		if (mst != null && liveChallengeData.afterChallengeData != null)
		{
			StartClearAnimation(mst, liveChallengeData.clearData, liveChallengeData.afterChallengeData);
		}
	}

	/// <summary>
	/// 獲得演出を開始させます
	/// </summary>
	/// <param name="mstChallenge">Mst challenge.</param>
	/// <param name="beforeApiData">Before API data.</param>
	/// <param name="clearApiData">Clear API data.</param>
	public void StartClearAnimation(MstStageChallengeData mstChallenge, ChallengeClearApiData beforeApiData, ChallengeClearApiData clearApiData)
	{
		isPlayAnimation = true;

        objEndButtonRoot.SetActive(false);
        // The end buttons come back after one second whether or not the icon animation has
        // finished.
        AppMgrs.scene.CallbackWaitForSeconds(() =>
        {
            objEndButtonRoot.SetActive(true);
        }, 1f);

		// 演出開始
		var playViews = new List<LiveChallengeItemInfoDataView>();
		// Newly reached steps run from the old count up to, but not including, the new one; grade
		// 1 to 3 animates views 1 and 2. Grades queue first, then combos, then clears.
		for (int i = beforeApiData.grade; i < clearApiData.grade; i++)
		{
			if (i >= 0 && gradeParamViews.Length > i)
			{
				playViews.Add(gradeParamViews[i]);
			}
		}

		for (int i = beforeApiData.comboCount; i < clearApiData.comboCount; i++)
		{
			if (i >= 0 && comboParamViews.Length > i)
			{
				playViews.Add(comboParamViews[i]);
			}
		}

		for (int i = beforeApiData.clearCount; i < clearApiData.clearCount; i++)
		{
			if (i >= 0 && clearParamViews.Length > i)
			{
				playViews.Add(clearParamViews[i]);
			}
		}

		StartCoroutine(iPlayClearAnimation(playViews));
	}

	/// <summary>
	/// アイコンチェンジのアニメーションをさせます
	/// </summary>
	/// <returns>The play clear animation.</returns>
	/// <param name="itemList">Item list.</param>
	private IEnumerator iPlayClearAnimation(List<LiveChallengeItemInfoDataView> itemList)
	{
		// Unskipped timing is 0.2 s, then 0.5 s per icon, then 1 s before the all-clear check;
		// three icons take 2.7 s. Once skipped, the remaining icons change at once.
		yield return new WaitForSeconds(0.2f);

		foreach (var view in itemList)
		{
			if (!isSkipped)
			{
				yield return new WaitForSeconds(0.5f);
			}

            view.InitGetIconAnim(true, true);
		}

		if (allClearAnimator != null)
		{
			if (!isSkipped)
			{
				yield return new WaitForSeconds(1f);
			}
			// The first-time all-clear effect plays only when the count moves from below 12 to
			// exactly 12.
			if (liveChallengeData.clearData.getAllCount < 12
			    && liveChallengeData.afterChallengeData.getAllCount == 12)
			{
				allClearAnimator.SetBool("isActive", true);
				allClearAnimator.SetBool("isFirst", true);
			}
		}

		// After a skip, isPlayAnimation stays true one more second, so close presses in that time
		// do nothing.
		if (isSkipped)
		{
			yield return new WaitForSeconds(1f);
		}

		isPlayAnimation = false;
	}

	public override void OnCloseButton()
	{
		if (!IsShowing)
		{
			return;
		}

		// 演出Skip処理を走らせる
		if (isPlayAnimation)
		{
			// isSkipped is not reset in this class, so a skip lasts for the dialog's lifetime.
			if (!isSkipped)
			{
				isSkipped = true;
			}
		}
		else
		{
			// Close時のデリゲートを実行
			if (decideAction != null)
			{
				decideAction();
			}

			Hide();
		}
	}

	public override void OnAndroidBackButton()
	{
		// Back behaves exactly like close, including skipping a running animation.
		OnCloseButton();
	}
}
