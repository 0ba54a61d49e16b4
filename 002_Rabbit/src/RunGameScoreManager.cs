/*
 * Keeps the run game score and shows floating score views that are reused through a pool.
 * InitScore must come first because it creates the pool list and preloads 15 views. InitScoreView
 * borrows a view and passes SetPool to it, and the view hands itself back through that callback,
 * which reparents it under poolTrans.
 */
using System.Collections.Generic;
using UnityEngine;
public class RunGameScoreManager : ContentsBehaviour
{
	[SerializeField]
	private CountUpLabel countUplabel;

	[SerializeField]
	private Transform viewScoreTrans;

	[SerializeField]
	private Transform viewBonusTrans;

	[SerializeField]
	private Transform poolTrans;

	public int score { get; private set; }

	private const int POOL_COUNT = 15;

	private List<RunGameScoreView> poolViewList;

	public void InitScore()
	{
		score = 0;
		countUplabel.countUpLabel.text = "0";
		poolViewList = new List<RunGameScoreView>();
		PoolScoreView(POOL_COUNT);
	}

	/// <summary>
	/// Any running count-up is finished first, so the new one starts from the real total; e.g. a
	/// score of 100 plus 30 counts up from 100 to 130.
	/// </summary>
	public void AddScore(int addScore)
	{
		if (countUplabel.isActive)
		{
			countUplabel.SkipCountUp();
		}
		countUplabel.InitCountUp(score, score + addScore);
		score += addScore;
	}

	public void InitScoreView(int score, bool isBonus)
	{
		// Takes a view from the pool; with all pool views in use, a new view is loaded into the
		// pool first.
		if (poolViewList.Count == 0)
		{
			PoolScoreView(1);
		}
		RunGameScoreView runGameScoreView = poolViewList[0];
		poolViewList.Remove(runGameScoreView);
		if (isBonus)
		{
			runGameScoreView.transform.SetParent(viewBonusTrans);
		}
		else
		{
			runGameScoreView.transform.SetParent(viewScoreTrans);
		}
		runGameScoreView.ScoreInit(score, isBonus, SetPool);
	}

	/// <summary>
	/// Return callback for a finished view; the pool can grow past 15 when InitScoreView had to
	/// load extra views.
	/// </summary>
	private void SetPool(RunGameScoreView view)
	{
		view.transform.SetParent(poolTrans);
		poolViewList.Add(view);
	}

	/// <summary>
	/// Each new view is parented to poolTrans and prepared before it goes into the list, ready to
	/// be borrowed.
	/// </summary>
	private void PoolScoreView(int count)
	{
		for (int i = 0; i < count; i++)
		{
			RunGameScoreView runGameScoreView = PrefabBehaviour.Load<RunGameScoreView>(PREFAB_PATH.PARTS.RUN_GAME.SCORE_VIEW, poolTrans);
			runGameScoreView.ViewWillApper();
			poolViewList.Add(runGameScoreView);
		}
	}
}
