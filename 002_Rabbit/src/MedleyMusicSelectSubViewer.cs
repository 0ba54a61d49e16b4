/*
 * Builds the medley set list screen. Init stores the sorted groups and stage groups and creates
 * one view per set in a centered horizontal grid, with one scroll point each. Update follows the
 * centered view to move the point and arrow visibility. Tapping a set opens its difficulty view in
 * place, and choosing a difficulty checks chara count and stamina. It then stores the stage info
 * for the live and moves to the friend select panel. isShowDifficulty switches between the
 * scrolling list and the difficulty view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// メドレーリストの全体のグリッドを作成して
/// その後メドレーリストの各セットリスト/ディフューザリストを命令書を元に生成します
/// </summary>
public class MedleyMusicSelectSubViewer : ContentsBehaviour {

	// 背景画像
	public GameImageView backGroundImage;
	
	// 全体のグリッド
	public UIGrid gridSetList;

	// 左右スクロールさせるビュー
	public UIScrollView scrollView;

	//難易度選択用のビュー
	public Transform defficultyView;

	// スクロールを中央配置にさせるコンポーネント
	public UICenterOnChild setListCenterOnChild;

	// 左スクロールボタン
	public GameObject leftArrow;

	// 右スクロールボタン
	public GameObject rightArrow;

	// 現在地確認用のポイントをスクロールで切り替えるがメインのコンテンツ
	public ScrollPointComponent scrollPoint;

	// ポイントで利用する各点
	public SpriteSwitchingComponent scrollItemBase;

	// 今開いているイベント
	private int eventId;

	// 現在中央位置に来ているビュー
	private MedleyEventGroupDataView activeSetListDataView;

	// 難易度選択画面に変更するとき使う変数
	private bool isShowDifficulty;

  // メドレーリストで利用するソート済みメドレーイベントリスト
  private List<MstEventMedleyGroupData> sortedSetList = new List<MstEventMedleyGroupData>();

  // メドレーリスト生成用のDictionary
  private IDictionary<int, MedleyEventGroupDataView> setListDict = new Dictionary<int, MedleyEventGroupDataView>();

  // 楽曲情報をアチーブ解除履歴以下で利用するため保持しておく
  private IDictionary<int, List<MstEventStageGroupData>> setListStageGroupDict = new Dictionary<int, List<MstEventStageGroupData>>();

  /// <summary>
  /// メドレーリストビューを初期化する処理群
  /// </summary>
  public void Init (int eventId, List<MstEventMedleyGroupData> sortedSetList, IDictionary<int, List<MstEventStageGroupData>> setListStageGroupDict) {
    // The collections are kept by reference, not copied, so they are the same instances the panel
    // controller built.
    this.eventId = eventId;
    this.sortedSetList = sortedSetList;
    this.setListStageGroupDict = setListStageGroupDict;

    // 状態を保管しておく
	isShowDifficulty = defficultyView.gameObject.activeSelf;

    // データを初期化して、セットリスト生成を呼ぶ
    this.CreateSetList();
  }

	// Update is called once per frame
	public void Update () {
		//センターに来ているオブジェクト：centerObjectが変更になった場合実施
		if (isShowDifficulty) {
			UtilComponent.SetActive(leftArrow, !isShowDifficulty);
			UtilComponent.SetActive(rightArrow, !isShowDifficulty);
		}
		else {
			var centerObject = setListCenterOnChild.centeredObject;
			if (centerObject != activeSetListDataView) {
				//アクティブなビューを更新
				activeSetListDataView = centerObject.GetComponent<MedleyEventGroupDataView>();
				//更新された場合ポイントの切り替え
				scrollPoint.SwitchingPoint(activeSetListDataView.index);
				OnCheckArrow();
			}
		}
	}

	/// <summary>
	/// Check left and right scroll button interactable.
	/// </summary>
	public void OnCheckArrow() {
		// With five points, index 0 hides the left arrow and index 4 hides the right one.
		var leftOff = activeSetListDataView.index == 0;
		var rightOff = activeSetListDataView.index >= scrollPoint.points.Length - 1;
		UtilComponent.SetActive(leftArrow, !leftOff);
		UtilComponent.SetActive(rightArrow, !rightOff);
	}

	/// <summary>
	/// Creates the set list.
	/// </summary>
	private void CreateSetList () {
		// グリッドビューの子要素を削除して初期化しておく
		UtilComponent.DestroyChildren(gridSetList.transform);
		isShowDifficulty = false;
		setListDict.Clear();

		// Create SetList with prefab.
		var itemBase = gridSetList.transform;
		for (int i = 0; i < sortedSetList.Count; ++i) {
			MedleyEventGroupDataView dataView = PrefabBehaviour.Load<MedleyEventGroupDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_MEDLEY_SET_LIST_DATA_VIEW, itemBase);
			// The view's index is its position in the sorted list; the stage groups come from the
			// dictionary by group id.
			dataView.Init(sortedSetList[i], i, this.setListStageGroupDict[sortedSetList[i].medleyGroupId]);
			dataView.InitBtn(dataView.nextButtonComponent, CreateSetListDifficult);
			// The rank-in mark starts hidden and is shown if any medley list of the group is among
			// the ranking lists.
			UtilComponent.SetActive(dataView.rankIn, false);
			//ランキングスコア対象楽曲判定
			foreach (var MedleyDicValue in Cache.mst.medleyListData[dataView.groupData.medleyGroupId].Values) {
				if (MusicInterface.Instance.medleyRankinListIds.Contains(MedleyDicValue.medleyListId)) {
					UtilComponent.SetActive(dataView.rankIn, true);
					break;
				}
			}
			dataView.ViewWillApper();
			setListDict.Add(i, dataView);
		}
		// The first set starts as the active view, so at least one set list must exist.
		activeSetListDataView = setListDict[0];

		gridSetList.Reposition();
		// Points are created after the views so their count matches setListDict.
		InitScrollPoint();
	}

  private void CreateSetListDifficult (BaseDataView baseDataView) {

	// Any earlier difficulty view is destroyed, so only one exists at a time.
	UtilComponent.DestroyChildren(defficultyView);
	isShowDifficulty = true;

    var musicListView = baseDataView as MedleyEventGroupDataView;

    MedleyEventGroupDifficultyDataView dataView = PrefabBehaviour.Load<MedleyEventGroupDifficultyDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_MEDLEY_SET_LIST_DIFFICULTY_DATA_VIEW, defficultyView);
    dataView.Init(musicListView.groupData, eventId, MusicInterface.Instance.medleyRankinListIds);
    dataView.InitBtn(dataView.nextButtonComponent, view => { this.GoToFriendSelectPanel(view as MedleyEventGroupDifficultyDataView); });
    // Back on the difficulty view clears the flag and restores the list, arrows and points.
    dataView.InitBtn(dataView.backButtonComponent, _baseDataView => {
		isShowDifficulty = false;
      	ChangeActive();
    });
	dataView.ViewWillApper();
	ChangeActive();
  }

  /// <summary>
  /// フレンド選択画面へと移動する処理
  /// </summary>
  private void GoToFriendSelectPanel (BaseDataView dataView) {
    var setListDataView = dataView as MedleyEventGroupDifficultyDataView;

    // 選択中のメドレーリスト
    var mstList = setListDataView.stageViewList[setListDataView.difficulityNo - 1].listData;

    // Taps are ignored while a process is counted as running.
    if (this.isProcess) { return; }

    // A full chara box shows the over-count modal and stops here.
    if (Cache.user.isOverCharaCount) {
      var charaOverModal = new ModalDisplayOption(PREFAB_PATH.MODAL.CHARA_OVER_MODAL, false);
      AppMgrs.scene.ShowModal(charaOverModal);
      return;
    }

    if (setListDataView != null)
    {
      // プレー可否判定
      EventStamina stamina = MusicInterface.Instance.stamina;
      // The stamina is re-initialized with this event id before being compared to the list's
      // required stamina.
      stamina.Init(eventId, stamina.stamina, stamina.changeStaminaDate); // eventIdでコンストラクタ切り替え
      int currentStamina = stamina.stamina;
      if (currentStamina < mstList.requireStamina)
      {
        var selectCureType = new SelectCureTypeModalDisplayOption(PREFAB_PATH.MODAL.SELECT_CURE_TYPE_MODAL, false);
        selectCureType.option["message"] = MESSAGE_DEFINE.MODAL.SHOP_SELECT_ITEM_TYPE;
        selectCureType.option["isGetCureItemApi"] = false;
        selectCureType.option["cureType"] = APP_DEFINE.ITEM.CURE_ITEM_TYPE.EVENT;
        selectCureType.option["eventId"] = eventId;
        // After a cure, the stamina is re-initialized with the new life and stored back on
        // MusicInterface.
        selectCureType.SetCureCallback((life, changeStaminaDate) => {
          stamina.Init(eventId, life, changeStaminaDate); // eventIdでコンストラクタ切り替え
          MusicInterface.Instance.stamina = stamina; // まずはstaticでもたせる
        });
        selectCureType.action[BTN_TYPE.CANCEL] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL, (ModalDisplayOption modalBtnOpt) => { });
        AppMgrs.scene.ShowModal(selectCureType);
      }
      else
      {
        // The stage data is looked up by group id, then by medley list id.
        var eventStageData = Cache.mst.eventStage[setListDataView.groupData.medleyGroupId][mstList.medleyListId];

        var pageCtrl = AppMgrs.page.CurrentPage as EventPageController;
        if (pageCtrl != null) {
          pageCtrl.InitStageData(eventStageData, Cache.mst.eventStageGroup[setListDataView.groupData.medleyGroupId], null);
        }

        // 通信処理開始
        ProcessIncrement();

        // The live starts from an all-zero mid score with the first stage of the chosen list.
        var midScore = new MedleyMidScoreData(0, 0, 0, 0, 0, 0, 0, 0, 0, true);
        MusicInterface.Instance.SetMedleyEventStageInfo(mstList.stageDataList[0], mstList, midScore, 0, APP_DEFINE.LIVE.STAGE_KIND.EVENT);

        ProcessDecrement();

        MoveNext();
      }
    }
  }

	/// <summary>
	/// 次パネルへ遷移（ライブパラメータ設定）
	/// </summary>
	protected void MoveNext(MedleyFriendSelectPanelDisplayOption friendDispOpt = null) {
		// Without an option, a friend panel option with no BGM id and the frame flag set is used.
		if(friendDispOpt == null) {
			friendDispOpt = new MedleyFriendSelectPanelDisplayOption(APP_DEFINE.BGM_ID.NONE, true);
		}
		AppMgrs.scene.Next(friendDispOpt);
	}

  /// <summary>
  /// ポイントビューを初期化する処理
  /// </summary>
  private void InitScrollPoint() {
    UtilComponent.DestroyChildren(scrollPoint.transform);

	//丸ポイントをセットリスト分配置
    scrollPoint.points = new SpriteSwitchingComponent[setListDict.Count];
    for (int i = 0; i < setListDict.Count; ++i) {
      var pointObj = UtilComponent.CopyGameObject(scrollItemBase.gameObject, scrollPoint.transform);
      scrollPoint.points[i] = pointObj.GetComponent<SpriteSwitchingComponent>();
    }
  }

	/// <summary>
	/// スクロールするボタン
	/// </summary>
  public void OnArrow (Transform transform) {
	AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
	var val = -1;
	// A positive x scale means right: from index 2 the right arrow centers index 3, and a mirrored
	// arrow centers index 1.
	if (0 < transform.localScale.x) {val = 1;}
	setListCenterOnChild.CenterOn(setListDict[activeSetListDataView.index + val].transform);
  }


	/// <summary>
	/// Changes the active.
	/// </summary>
	private void ChangeActive() {
		// The list, points and arrows show only when the difficulty view is hidden, and the
		// reverse.
		UtilComponent.SetActive(scrollView, !isShowDifficulty);
		UtilComponent.SetActive(scrollPoint, !isShowDifficulty);
		UtilComponent.SetActive(defficultyView, isShowDifficulty);
		UtilComponent.SetActive(leftArrow, !isShowDifficulty);
		UtilComponent.SetActive(rightArrow, !isShowDifficulty);
	}
}
