/*
 * Drives a ranking panel that shows either a top ranking list or a list around the player's own
 * rank, and slides between them. StartMakeRankingItem stores the response and resets to the top
 * view. When a switch animator is set and the object is active in the hierarchy, it only triggers
 * the animator and leaves building the lists to AnimSwitchRankingItem; otherwise it builds them at
 * once. SwitchTopAround starts a coroutine that moves rankingObjectRoot down by switchGridHeight,
 * or back up, with acceleration. InitRankingPanel must run first, because the other methods read
 * the base positions and components it captures.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BaseRankingPanelController : PanelController {

	public RankingDataView[] myRankViews;

	// ランキング表示切り替え用
	public Transform rankingObjectRoot;				// ランキング毎に位置セットする親オブジェクト
	/// <summary>
	/// Captured in InitRankingPanel. Each slide is an offset from this position, and each rebuild
	/// resets the root to it.
	/// </summary>
	Vector3 rankingBasePosition;		// rankingObjectRootの初期ローカル位置

	public GameObject topRankingRoot;				// TOPランキング用ルートオブジェクト（表示切り替え用）
	public GameObject aroundRankingRoot;			// 自分の近くランキング用ルートオブジェクト（表示切り替え用）

	public UIPanel scrollRootTop;					// TOPランキング用スクロールパネル
	protected UIScrollView scrollViewTop;			// TOPランキング用スクロールビュー
	public SpringPanel springPanelTop;				// TOPランキング用SpringPanel
	Vector3 scrollRootBasePositionTop;  // TOPランキング用スクロールパネルのローカル位置
	Vector2 scrollRootBaseOffsetTop;	// TOPランキング用スクロールパネルのクリップオフセット

	public UIPanel scrollRootAround;				// 自分の近くランキング用スクロールパネル
	protected UIScrollView scrollViewAround;		// 自分の近くランキング用スクロールビュー
	public SpringPanel springPanelAround;			// 自分の近くランキング用SpringPanel
	Vector3 scrollRootBasePositionAround;	// 自分の近ランキング用スクロールパネルのローカル位置
	Vector2 scrollRootBaseOffsetAround;		// 自分の近ランキング用スクロールパネルのクリップオフセット

	public UIGrid gridRootTopRank;					// TOPランキンググリッド
	public UIGrid gridRootAroundMyRank;				// 自分の近くのランキンググリッド

	public GameObject[] delObjectsCancSwitch;		// 自分が一定のランク以上だと、切り替えの必要がないのでオフにするオブジェクトの群
	public Animator rankingSwitchAnimator;			// ランキング切りかえ用のアニメーター
	/// <summary>
	/// True only while a slide coroutine runs. SwitchTopAround ignores calls while it is set, so
	/// two slides never overlap.
	/// </summary>
	protected bool isSwitching = false;
	public Transform tranSwitchMoveObject;			// ランキング切りかえ用のオブジェクト

	public DataViewListComponent topDataListView;       // TOPランキング用のデータビューコンポーネント
	public DataViewListComponent arroundDataListView;   // 自分の近くランキング用のデータビューコンポーネント

	// 以下、ランキング切り替えをする場合に設定してください。
	public float switchGridHeight = 400;					// ランキング切り替え時の移動距離
	public int aroundMyRankSwithGapCount = 10;				// 自分の近くランキングは、グリッドの何件前から切りかえるか
	public int borderRankSwitchArroundRanking = 50;		// 自分の近くランキングに切り替えが必要な最低ランク（自分がこの順位内にいれば切り替えオブジェクトの削除）
	public string triggerKeySwith = "switch";							// アニメーターのトリガーキー(TOP100)
	public string triggerKeySwithAroundMyRank = "switch_around_myrank";	// アニメーターのトリガーキー(自分周り)

	public float accelSpeed = 2000.0f;			// ランキングの移動加速度
	public float firstSpeed = 100.0f;			// ランキングの移動初速
	public float maxSpeed = 4000;				// ランキングの最大速度
	/// <summary>
	/// Tracks which list is showing. SwitchTopAround flips it, and each slide coroutine sets the
	/// same value again when it ends.
	/// </summary>
	protected bool isTopRanking = true;			// TOPランキングか？
	public int onceMakeCnt = 3;					// 一度に生成するオブジェクトの数

	/// <summary>
	/// Null until StartMakeRankingItem runs, and SwitchTopAround does nothing until then.
	/// </summary>
	protected RankingResponse rankingResponse { get; private set; }

	// ランキングデータビューのパス
	protected virtual string pathRankDataView { get { return PREFAB_PATH.PARTS.LIVE.RANKING_DATA_VIEW; } }

	// 自分が切り替え不要な上位ランクにいるかどうか
	protected bool isTopRanker { get { return (this.rankingResponse.MyRank <= this.borderRankSwitchArroundRanking); } }

	// ビューが構築された時のアクションの準備
	protected override void ViewActionPrep() {
		// Captures positions and components before anything else, since the scroll-view and slide
		// methods depend on them.
		this.InitRankingPanel();
		this.ViewPreped();
	}

	public override void ViewErrorApper() {
		base.ViewErrorApper();
		// Balances a pending process count, so an error during display does not leave it raised.
		if(this.isProcess) {
			this.ProcessDecrement();
		}
	}

	// ランキング初期化
	protected void InitRankingPanel() {

		// 位置等を控えておく
		this.rankingBasePosition = this.rankingObjectRoot.localPosition;

		// TOPランキング用スクロールビュー、スプリングパネルを控える
		this.scrollRootBasePositionTop = this.scrollRootTop.transform.localPosition;
		// The clip offset is saved with the local position because SetEnabledScrollView restores
		// both together, which undoes any scrolling.
		this.scrollRootBaseOffsetTop = this.scrollRootTop.clipOffset;
		this.scrollViewTop = this.scrollRootTop.GetComponent<UIScrollView> ();
		// Replaces the inspector value with the component found on the scroll root, which may be
		// null.
		this.springPanelTop = this.scrollRootTop.GetComponent<SpringPanel> ();

		// 自分の近くランキング用スクロールビュー、スプリングパネルを控える
		this.scrollRootBasePositionAround = this.scrollRootAround.transform.localPosition;
		this.scrollRootBaseOffsetAround = this.scrollRootAround.clipOffset;
		this.scrollViewAround = this.scrollRootAround.GetComponent<UIScrollView> ();
		this.springPanelAround = this.scrollRootAround.GetComponent<SpringPanel> ();
	}

	// ランキングデータビューの初期化
	void RankingDataViewInitAction(PrefabBehaviour prefabComponent, object data) {
		// The data is one RankingData element from the lists passed to InitData.
		RankingDataView view = prefabComponent as RankingDataView;
		RankingData d = data as RankingData;
		// Taps on an item are routed to OnPushUserItem, which opens that user's profile.
		view.InitRankData(d, OnPushUserItem);
		view.ViewWillApper(null);
	}

	// ランキングアイテムを生成
	protected void StartMakeRankingItem(RankingResponse rankingResponse) {

		// Restores the panel title, since a previous switch may have set the around-ranking title.
		AppMgrs.scene.headerCtrl.ChangeHeaderPanelName(this.panelDispOpt.Title);

		this.isTopRanking = true;
		this.rankingObjectRoot.localPosition = this.rankingBasePosition;
		UtilComponent.SetActive(this.topRankingRoot, true);					// TOPの順位の方をアクティブに
		UtilComponent.SetActive(this.aroundRankingRoot, false);				// 自分の近くの方を非アクティブに

		this.rankingResponse = rankingResponse;

		// マイランクが切り替え必要ランク以内の場合、指定されたオブジェクトをオフ
		// 下位であればオン
		bool isActive = rankingResponse.MyRank > this.borderRankSwitchArroundRanking;
		// With borderRankSwitchArroundRanking at 50, MyRank 30 gives false and hides the switch
		// objects, while MyRank 80 shows them.
		foreach(GameObject obj in this.delObjectsCancSwitch) {
			UtilComponent.SetActive(obj, isActive);
		}

		// アニメーターが指定されているなら、初期化設定はアニメーション終了後に行う
		// スイッチ用アニメーターを取得している場合、ランキングのセットはスイッチアニメ終了時にセットするように
		if(this.rankingSwitchAnimator != null
			&& this.gameObject.activeInHierarchy) {	// 非アクティブになる時にアニメーターを使うと、
													// アニメーションでアクティブ化してアニメーターが動きを
													// 止められないのでビューが切り替わらないことがある
			this.SetEnabledTopScrollView(false);
			// In the animator branch both scroll views are disabled so they cannot scroll or
			// spring while the animation runs. No items are built here.
			this.SetEnabledAroundScrollView(false);
			this.rankingSwitchAnimator.SetTrigger(this.triggerKeySwith);
			// Alpha is set just below 1 and restored to 1 after 0.6 seconds, and the same callback
			// releases the process count.
			this.scrollRootTop.alpha = 0.99f;

			AppMgrs.scene.CallbackWaitForSeconds(()=>{
				this.scrollRootTop.alpha = 1.0f;
				if(this.isProcess) {
					this.ProcessDecrement();
				}
			}, 0.6f);

		} else {
			// アニメーションがないなら、ここで初期設定
			this.InstantiateRankingItem(this.rankingResponse);
			// With no animation to wait for, the process count is released at once.
			if(this.isProcess) {
				this.ProcessDecrement();
			}
		}
	}

	// UIコンポーネントの更新
	public void AnimRefreshPanel() {
		// Invalidate(true) makes the NGUI panel update its widgets, including those in child
		// panels.
		this.scrollRootTop.Invalidate(true);
	}

	// ランキングアイテムを生成してスクロールビューを有効にする
	public void AnimSwitchRankingItem() {
		// This is the counterpart of the disabled scroll views in StartMakeRankingItem: it builds
		// the lists, then re-enables both views at their saved position and offset.
		this.InstantiateRankingItem(this.rankingResponse);
		this.SetEnabledTopScrollView(true);
		this.SetEnabledAroundScrollView(true);
	}

	// ランキングアイテムの生成
	void InstantiateRankingItem(RankingResponse rankingResponse) {
		// Resets the root, so a rebuild made while the around list is showing starts at the top
		// view.
		this.rankingObjectRoot.localPosition = this.rankingBasePosition;

		// myRankViews is optional, and each view gets the whole response.
		if(this.myRankViews != null) {
			foreach(RankingDataView view in this.myRankViews) {
				view.InitMyRankData(rankingResponse);
			}
		}

		// TOPランキング
		this.topDataListView.InitSetting(this.pathRankDataView, RankingDataViewInitAction, this.gridRootTopRank);
		this.topDataListView.InitData<RankingData>(rankingResponse.RankingData);

		// 自分の近くでランキング
		this.arroundDataListView.InitSetting(this.pathRankDataView, RankingDataViewInitAction, this.gridRootAroundMyRank);
		this.arroundDataListView.InitData<RankingData>(rankingResponse.MyAroundRankingData);
	}

	// TOPランキングのスクロールビューの動作設定
	protected void SetEnabledTopScrollView(bool isActive) {
		this.SetEnabledScrollView(
			this.scrollViewTop, this.scrollRootTop, this.springPanelTop,
			this.scrollRootBasePositionTop, this.scrollRootBaseOffsetTop,
			isActive);
	}

	// 自分の近くでランキングのスクロールビューの動作設定
	protected void SetEnabledAroundScrollView(bool isActive) {
		this.SetEnabledScrollView(
			this.scrollViewAround, this.scrollRootAround, this.springPanelAround,
			this.scrollRootBasePositionAround, this.scrollRootBaseOffsetAround,
			isActive);
	}

	// スクロールビューの動作設定
	protected void SetEnabledScrollView(UIScrollView scrollView, UIPanel scrollRoot, SpringPanel springPanel, Vector3 basePosition, Vector2 baseOffset, bool isActive) {
		// Returns quietly when no UIScrollView is present, for example before InitRankingPanel has
		// run.
		if(scrollView == null) { return; }

		if(isActive) {
			// 有効にする場合は、位置やオフセットを設定してスクロールビューを有効に
			scrollRoot.transform.localPosition = basePosition;
			// Position and clip offset are restored together. Restoring only one would leave the
			// content offset from the clip area.
			scrollRoot.clipOffset = baseOffset;
			scrollView.enabled = true;
		} else {
			// 無効にする場合は、まずスクロールビューを無効に
			scrollView.enabled = false;

			// 跳ね返りも殺したいのでスプリングパネルを削除する
			if(springPanel == null) {
				// Falls back to looking up the component when the passed reference is null.
				springPanel = scrollView.GetComponent<SpringPanel>();
			}
			if(springPanel != null) {
				// Destroying the SpringPanel stops any bounce that is still running. Nothing here
				// adds the component back.
				Destroy(springPanel);
			}
		}
	}

	// プロフィールへ遷移
	public void OnPushUserItem(RankingData rankingData) {
		// Opens the profile as a friend profile with a back button in display-only mode, and keeps
		// this panel's BGM.
		ProfilePanelDisplayOption opt = new ProfilePanelDisplayOption(rankingData.UserId, true, true, true);
		opt.SetBgmID(this.panelDispOpt.BgmId);
		AppMgrs.scene.Next(opt, false);
	}

	// TOP/自分の近くランキングの切り替え
	public void SwitchTopAround() {
		if(this.isSwitching) { return; }
		if(this.rankingResponse == null) { return; }

		// Each path below releases this count exactly once: the empty-list return, the isTopRanker
		// return in the Switch methods, or the end of a slide coroutine.
		this.ProcessIncrement();

		if(this.isTopRanking) {
			// An empty around list means there is nothing to switch to, and isTopRanking stays
			// unchanged.
			if(this.rankingResponse.MyAroundRankingData.Count == 0) {
				this.ProcessDecrement();
				return;
			}
			this.SwitchAroundRank();
		} else {
			this.SwitchTopRank();
		}

		// Flipped before the slide finishes; the coroutine later writes the same value.
		this.isTopRanking = !this.isTopRanking;
	}

	// 自分の近くランキングに切り替え
	protected virtual void SwitchAroundRank() {
		// True when MyRank is at or above borderRankSwitchArroundRanking (a smaller or equal
		// number), the same rule that hides the switch objects.
		if(this.isTopRanker) {
			// 切り替え不要ランクのためなにもしない
			this.ProcessDecrement();
			return;
		}

		AppMgrs.scene.headerCtrl.ChangeHeaderPanelName(MST_MESSAGE.LIVE.AROUND_RANKING);
		StartCoroutine(this.IEswitchAroundRank());
	}

	// 切り替え処理
	IEnumerator IEswitchAroundRank() {

		// Both roots stay active during the slide so both lists are visible while they move.
		UtilComponent.SetActive(this.topRankingRoot, true);
		UtilComponent.SetActive(this.aroundRankingRoot, true);
		this.isSwitching = true;

		yield return null;

		// 加速度をかけて、移動量を算出、移動量分移動させる
		float speed = this.firstSpeed;
		float addPos = 0;
		while(true) {
			// With firstSpeed 100, accelSpeed 2000 and a 1/60 s frame, speed becomes about 133.3
			// and addPos grows by about 2.22 in the first frame.
			speed += Time.deltaTime * this.accelSpeed;
			addPos += speed * Time.deltaTime;
			if(addPos >= this.switchGridHeight) {
				addPos = this.switchGridHeight;
			}
			// Moves the root down by addPos, which is clamped so it ends exactly at
			// switchGridHeight.
			this.rankingObjectRoot.localPosition = this.rankingBasePosition + Vector3.down * addPos;

			// 終了
			if(addPos >= this.switchGridHeight) { break; }

			yield return null;
		}

		// The slide is done, so new switch requests are accepted again.
		this.isSwitching = false;
		this.isTopRanking = false;

		// 表示の切り替え
		UtilComponent.SetActive(this.topRankingRoot, false);
		UtilComponent.SetActive(this.aroundRankingRoot, true);

		// Alpha is set just below 1 and restored on the next frame.
		this.scrollRootAround.alpha = 0.99f;
		yield return null;
		this.scrollRootAround.alpha = 1.0f;

		// Releases the count taken in SwitchTopAround.
		this.ProcessDecrement();
	}

	// TOPランキングに切り替え
	protected virtual void SwitchTopRank() {
		// Same guard as SwitchAroundRank, which releases the count when no switch is allowed.
		if(this.isTopRanker) {
			// 切り替え不要ランクのためなにもしない
			this.ProcessDecrement();
			return;
		}
		AppMgrs.scene.headerCtrl.ChangeHeaderPanelName(this.panelDispOpt.Title);
		StartCoroutine(this.IEswitchTopRank());
	}

	// 切り替え処理
	IEnumerator IEswitchTopRank() {

		UtilComponent.SetActive(this.topRankingRoot, true);
		UtilComponent.SetActive(this.aroundRankingRoot, true);
		this.isSwitching = true;

		yield return null;

		// 加速度をかけて、移動量を算出、移動量分移動させる
		float speed = -this.firstSpeed;
		// Starts at the full offset with a negative speed, so addPos shrinks until it is clamped
		// at 0.
		float addPos = this.switchGridHeight;
		while(true) {
			// Subtracting makes the speed more negative each frame, so the upward movement speeds
			// up.
			speed -= Time.deltaTime * this.accelSpeed;
			addPos += speed * Time.deltaTime;
			if(addPos < 0) {
				addPos = 0;
			}
			this.rankingObjectRoot.localPosition = this.rankingBasePosition + Vector3.down * addPos;

			// 終了
			if(addPos <= 0) { break; }
			yield return null;
		}

		this.isTopRanking = true;

		// 表示の切り替え
		UtilComponent.SetActive(this.topRankingRoot, true);
		UtilComponent.SetActive(this.aroundRankingRoot, false);

		this.scrollRootTop.alpha = 0.99f;
		yield return null;
		// Unlike the around slide, isSwitching is cleared only after the alpha frame.
		this.isSwitching = false;
		this.scrollRootTop.alpha = 1.0f;

		this.ProcessDecrement();
	}
}
