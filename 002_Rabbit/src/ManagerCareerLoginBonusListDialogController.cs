/*
 * Lists the manager-career milestone rewards. SetData takes a queue of (career count, item) pairs.
 * ViewActionPrep shows the highest count in the header and instantiates one row per pair.
 * ViewActionWillApper then lays out the grid and resets the scroll view. Building the rows
 * dequeues the pairs, so the caller's queue is empty afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using System;

/// <summary>
/// ホーム画面からマネージャーキャリア一定以上で配布されたログインボーナスを思い出せる一覧ダイアログ
/// </summary>
public class ManagerCareerLoginBonusListDialogController : BaseDialogController {
	public override string Path { get { return "Prefabs/Dialog/ManagerCareerLoginBonusListDialog"; } }

	/// <summary>
	/// こちら側の情報
	/// </summary>
	[SerializeField]
	private UILabel frontTitleLabel = null;

	/// <summary>
	/// 裏側の情報
	/// </summary>
	[SerializeField]
	private UILabel backTitleLabel = null;

	/// <summary>
	/// キャリア人数
	/// </summary>
	[SerializeField]
	private UILabel countLabel = null;

	/// <summary>
	/// 一覧で表示する対象
	/// </summary>
	[SerializeField]
	private ManagerCareerLoginBonusItemInfoDataView careerLoginBonusItemInfoDataView = null;

	[SerializeField]
	private UIScrollView scrollView = null;

	[SerializeField]
	private UIGrid grid = null;

	//-------------------------------------------------
	// Data

	Queue<Tuple<int, ItemApiData>> careerBonusDataQueue;

	public override DialogController SetData(params object[] args) {
		// as yields null for an argument of any other type.
		careerBonusDataQueue = args[0] as Queue<Tuple<int, ItemApiData>>;

		return this;
	}

	//-------------------------------------------------
	// Action

	/// <summary>
	/// 準備.
	/// </summary>
	protected override void ViewActionPrep() {
		frontTitleLabel.SetLabel(MST_MESSAGE.PROFILE.MANAGER_CAREER);
		backTitleLabel.SetLabel(MST_MESSAGE.CYCLE_LOGIN_BONUS.MANAGER_CAREER_TITLE);

		// The header count is read before CreateLoginBonusItemList, because building the rows
		// empties the queue.
		var maxCareer = careerBonusDataQueue.FindMax(a => a.Item1);
		countLabel.SetLabel(String.Format("{0:#,0}", maxCareer.Item1));

		CreateLoginBonusItemList();
		base.ViewActionPrep();
	}

	protected override void ViewActionWillApper() {
		// Layout runs here, after the rows exist, so the grid places every row and the scroll view
		// starts from its reset position.
		grid.Reposition();
		scrollView.ResetPosition();

		base.ViewActionWillApper();
	}

	private void CreateLoginBonusItemList() {
		// Recursive: each call dequeues one pair, clones the template row under the grid and calls
		// itself again. With 3 pairs there are 3 rows and the fourth call returns on the empty
		// queue. A missing template stops before anything is dequeued.
		if(careerBonusDataQueue.Count <= 0) {
			return;
		}

		if(careerLoginBonusItemInfoDataView == null) {
			return;
		}

		var careerBonusData = careerBonusDataQueue.Dequeue();
		var unit = Instantiate(careerLoginBonusItemInfoDataView, grid.transform);
		unit.SetCareerBonusData(careerBonusData.Item1, careerBonusData.Item2);
		unit.gameObject.SetActive(true);

		CreateLoginBonusItemList();
	}
}
