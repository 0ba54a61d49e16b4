/*
 * Plays the result of a box gacha draw. SetData resets and starts the animator, records whether
 * any prize is a reset prize, and rebuilds one item view per prize in the grid. Showing the view
 * puts up a blocking cover, disables both draw buttons and starts ShowGetItems, which reveals the
 * items one by one and then fires the End trigger. OnFinishShowItems lifts the cover, restores the
 * buttons and, after a reset prize, shows a dialog before hiding the skip panel; OnSkip reveals
 * everything at once. SetData must run before the view appears, because the coroutine walks the
 * views it builds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EventBoxGachaResultDataView : PrefabBehaviour
{
	#region Field

	[SerializeField]
	private UIGrid grid;

	[SerializeField]
	private Animator resultAnimator;

	[SerializeField]
	private Transform skipPanel;

	[SerializeField]
	private Transform coverCloseButton;

	[SerializeField]
	private Transform kinakoImage;

	[SerializeField]
	private UIEventTrigger backButtonTrigger;

	[SerializeField]
	private UITweener backButtonTween;

	[SerializeField]
	private UILabel backButtonLabel;

	/// <summary> アイテムを表示するまでの時間 </summary>
	[SerializeField]
	private float appearTiming;

	/// <summary> 単発ボタンのビュー </summary>
	[SerializeField]
	[DisplayName("単発ボタン")]
	private EventBoxGachaButtonDataView oneButton;

	/// <summary> 単発ボタンのトリガー </summary>
	[SerializeField]
	private UIEventTrigger oneButtonTrigger;

	/// <summary> 複数ボタン </summary>
	[SerializeField]
	[DisplayName("複数ボタン")]
	private EventBoxGachaButtonDataView multipulButton;

	/// <summary> 複数ボタンのトリガー </summary>
	[SerializeField]
	private UIEventTrigger multipulButtonTrigger;

	/// <summary> 左右端のマージンの値 </summary>
	[SerializeField]
	[DisplayName("画面左右端のマージンの値")]
	private int marginWidth;

	/// <summary> マージンを入れる場合左の値を変更するアンカー </summary>
	[SerializeField]
	[DisplayName("マージンを入れる場合左の値を変更するアンカー")]
	private UIRect[] changeLeftAnchors;

	/// <summary> 当選するか </summary>
	private bool isWinningPrize;

	/// <summary> 獲得アイテム情報リスト </summary>
	private List<MstEventBoxGachaItemData> getItemDataList;

	/// <summary> ビューの一覧 </summary>
	private List<EventBoxGachaGetItemDataView> getItemDetaViewList;


	#endregion

	#region Function

	public override void Awake()
	{
		Initialize();

		// Runs once in Awake, so the cell width is scaled only once per instance.
		AdjustExpandedView();
	}

	public override void Initialize()
	{
		isAutoInActive = true;
		isDestory = false;
		isWinningPrize = false;

		UtilComponent.SetLabel(backButtonLabel, MST_MESSAGE.BUTTON.BACK);
	}

	public void InitButton(EventDelegate.Callback onBack,EventDelegate.Callback onOneButton, EventDelegate.Callback MultipulButton)
	{
		// Each callback is added to the trigger's onClick list.
		EventDelegate.Add(backButtonTrigger.onClick, onBack);
		EventDelegate.Add(oneButtonTrigger.onClick, onOneButton);
		EventDelegate.Add(multipulButtonTrigger.onClick, MultipulButton);
	}

	protected override void ViewActionWillApper()
	{
		// 演出中の操作を防ぐカバーを有効化しておく
		UtilComponent.SetActive(coverCloseButton, true);

		// 演出中はボタンを押せないように
		oneButton.Disable();
		multipulButton.Disable();

		// Stopping the coroutine by name first restarts the reveal from the first item if the view
		// is shown again mid-animation.
		StopCoroutine("ShowGetItems");
		StartCoroutine("ShowGetItems");

		base.ViewDidApper();
	}

	protected override void ViewActionWillDisappear()
	{
		// The cover is re-enabled on leaving, so the next showing starts with input blocked.
		UtilComponent.SetActive(coverCloseButton, true);

		if (null != backButtonTween)
		{
			backButtonTween.ResetToBeginning();

			// Resets the tween and restores the back button to full scale for the next showing.
			backButtonTween.transform.localScale = Vector3.one;
		}

		base.ViewActionWillDisappear();
	}

	#endregion


	#region Local Function

	public void SetData(List<MstEventBoxGachaItemData>list)
	{
		UtilComponent.SetActive(skipPanel, true);

		// Both triggers and the win flag are cleared before Start, so a pending End or win state
		// from the previous draw does not carry over.
		resultAnimator.ResetTrigger("Start");
		resultAnimator.ResetTrigger("End");

		resultAnimator.SetBool("isWinningPrize", false);

		resultAnimator.SetTrigger("Start");


		getItemDataList = list;

		// True when any prize has isReset. For example, three prizes that include one reset prize
		// gives true.
		isWinningPrize = getItemDataList.Any(e=>e.isReset);

		UtilComponent.SetActive(kinakoImage, false);

		if (getItemDetaViewList == null)
		{
			getItemDetaViewList = new List<EventBoxGachaGetItemDataView>();
		}
		else
		{
			getItemDetaViewList.Clear();
		}

		CreateList();
	}

	public void SetData(List<MstEventBoxGachaItemData> list,MstEventBoxGachaStepData stepData,int remainCount)
	{
		UtilComponent.SetActive(skipPanel, true);

		resultAnimator.ResetTrigger("Start");
		resultAnimator.ResetTrigger("End");

		resultAnimator.SetBool("isWinningPrize", false);

		resultAnimator.SetTrigger("Start");

		getItemDataList = list;

		isWinningPrize = getItemDataList.Any(e => e.isReset);

		UtilComponent.SetActive(kinakoImage, false);

		if (getItemDetaViewList == null)
		{
			getItemDetaViewList = new List<EventBoxGachaGetItemDataView>();
		}
		else
		{
			getItemDetaViewList.Clear();
		}

		UpdateButton(stepData, remainCount);

		CreateList();
	}

	/// <summary>
	/// アイテムを表示するコルーチン
	/// </summary>
	/// <returns></returns>
	IEnumerator ShowGetItems()
	{
		// Views are built in the same order as getItemDataList, so index i refers to the same
		// prize in both lists. A reset prize switches on the win state as soon as it is revealed.
		for (int i = 0; i < getItemDetaViewList.Count; i++)
		{
			getItemDetaViewList[i].ViewWillApper();

			// きなこ降らす
			if (getItemDataList[i].isReset)
			{
				UtilComponent.SetActive(kinakoImage, true);

				resultAnimator.SetBool("isWinningPrize", true);
			}

			yield return new WaitForSeconds(appearTiming);
		}

		// Only in the ResultWin state does the coroutine wait until normalizedTime reaches 1
		// before sending End. Otherwise End fires right after the last item.
		var stateInfo = resultAnimator.GetCurrentAnimatorStateInfo(0);

		// リザルトの状態ならアニメーションが終わるまで待つ
		if (stateInfo.IsName("ResultWin"))
		{
			while (resultAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
			{
				yield return null;
			}
		}

		// 終わったのでアニメ到達表示状態にする
		resultAnimator.SetTrigger("End");

		yield return null;
	}

	/// <summary> リストを作成する </summary>
	private void CreateList()
	{
		if(getItemDataList == null)
		{
			return;
		}
		//都度削除して作り直す
		UtilComponent.DestroyChildren(grid.transform);

		GameObject prefab = UtilComponent.GetPreLoadPrefab(PREFAB_PATH.PARTS.EVENT.EVENT_BOX_GACHA_GET_ITEM_DATA_VIEW);

		for (int i = 0, max = getItemDataList.Count; i < max; i++)
		{
			var addDropData = getItemDataList[i];

			GameObject instance = Syrobex.ObjectManager.Instantiate(prefab, grid.transform);
			// Zero-padded names such as "000" and "012" make the grid's name sort follow prize
			// order.
			instance.name = string.Format("{0:D3}", i);

			var dropData = instance.GetComponent<EventBoxGachaGetItemDataView>();
			dropData.SetData(addDropData);
			dropData.ViewInstantiate();

			getItemDetaViewList.Add(dropData);
		}

		// Layout is deferred to the grid's next update, after every child exists.
		grid.repositionNow = true;
	}

	/// <summary>
	/// 当選の場合はアイテムガチャの演出を出す
	/// </summary>
	private void ShowWinningPrize()
	{
		// Without a reset prize the skip panel is hidden at once. Otherwise it is hidden when the
		// dialog is confirmed.
		if (!isWinningPrize)
		{
			UtilComponent.SetActive(skipPanel, false);
			return;
		}

		// 当たりの場合の演出
		DialogManager.Show<ButtonStandardDialogController>()
			.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
			.SetMessage(MST_MESSAGE.BOX_GACHA.WINNING_PRIZE)
			.SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, _ =>
			{
				UtilComponent.SetActive(skipPanel, false);
			});
	}

	private void UpdateButton(MstEventBoxGachaStepData stepData,int remainCount)
	{
		var userItemCount = EventBoxGachaTopDataView.GetCount(stepData.itemType, stepData.itemId);

		// The single draw is offered as 1 while draws remain, and as 0 once remainCount reaches 0.
		oneButton.SetData(
				stepData.itemType,
				stepData.itemId,
				0 >= remainCount ? 0 : 1,
				stepData.itemQuantity,
				userItemCount
			);


		// Affordable draws use integer division and are capped by playCount and remainCount, with
		// a floor of 0. For example, 25 items at a quantity of 10, with playCount 10 and
		// remainCount 4, gives min(2, 4) = 2.
		var useCount = Mathf.Max(
			0,
			Mathf.Min(
			userItemCount / stepData.itemQuantity,
			Mathf.Min(stepData.playCount ,remainCount)
			)
			);

		multipulButton.SetData(
			stepData.itemType,
			stepData.itemId,
			useCount,
			stepData.itemQuantity,
			userItemCount
			);
	}

	#endregion

	/// <summary>
	/// 表示調整
	/// </summary>
	void AdjustExpandedView()
	{
		var safeAreaSize = AppScreenManager.safeAreaSize;
		var margin = marginWidth * 2; // 広くするのは両端なので倍を。
		// Aspect ratio of the safe area after removing a margin on each side. If CONTENT_MIN were
		// 1920x1080, a 2400x1080 safe area with a margin of 60 gives 2280/1080 ≈ 2.11 against
		// 1.78, an adjust ratio of about 1.19.
		var ratio = (safeAreaSize.x - margin) / safeAreaSize.y;

		Vector2 par = APP_DEFINE.SCREEN.CONTENT_MIN;

		var rat = par.x / par.y;
		var adjustRatio = ratio / rat;

		// Only screens wider than the minimum content ratio are adjusted; the cells widen by that
		// ratio.
		if (1 < adjustRatio)
		{
			// アイテム並びで足りないスペースを埋める
			grid.cellWidth *= adjustRatio;

			// マージンを加える
			foreach (var anchor in changeLeftAnchors)
			{
				var x = anchor.leftAnchor.absolute;
				// Keeps the relative part at 0 and adds marginWidth to the anchor's absolute left
				// offset.
				anchor.leftAnchor.Set(0f, x + marginWidth);
				anchor.UpdateAnchors();
			}
		}
	}


	///////////////////////////////////////////////////////////////////////////////////////////////////////////////

	#region Event

	/// <summary> アイテムが選択された時 </summary>
	public void OnSelectItem()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
	}

	/// <summary> スキップした場合の処理 </summary>
	public void OnSkip()
	{
		if (isWinningPrize)
		{
			UtilComponent.SetActive(kinakoImage, false);
			UtilComponent.SetActive(kinakoImage, true);
			resultAnimator.SetBool("isWinningPrize", true);
		}

		for (int i = 0; i < getItemDetaViewList.Count; i++)
		{
			// Each view is activated before it is told to skip, so items not yet revealed appear
			// at once.
			UtilComponent.SetActive(getItemDetaViewList[i].transform, true);
			getItemDetaViewList[i].OnSkip();
		}

		resultAnimator.SetTrigger("End");
	}

	/// <summary> アイテムの表示が終わった時に呼ばれる </summary>
	public void OnFinishShowItems()
	{
		// The image stays on only when a reset prize was drawn.
		UtilComponent.SetActive(kinakoImage, isWinningPrize);

		// パネル演出処理
		ShowWinningPrize();

		// ボタン押下を解除出来るように
		UtilComponent.SetActive(coverCloseButton, false);

		// Buttons become usable again only after the reveal finishes, matching the disabling done
		// on appearance.
		oneButton.Restore();
		multipulButton.Restore();
	}

	#endregion
}
