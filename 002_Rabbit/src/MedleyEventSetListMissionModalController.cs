/*
 * Shows one mission card per medley difficulty in a scroll list that centres on a child, starting
 * on the difficulty passed in. The arrows and the tracked card follow whichever card
 * UICenterOnChild centres. ViewActionPrep builds the cards and ViewActionWillApper starts the
 * centring coroutine. Only after that coroutine finishes do Update tracking and the base drop
 * animation run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MedleyEventSetListMissionModalController : ModalController
{
	public UIGrid	gridMissionList;
	public UIScrollView	scrollView;
	public UICenterOnChild	missionCenterOnChild;

	public GameObject leftArrow;
	public GameObject rightArrow;

	private MedleyEventSetListMissionDataView activeMissionDataView;
	/// <summary>
	/// Cards keyed by difficulty; Add throws on a repeated difficulty, and arrow navigation expects
	/// keys 1 to Count with no gaps.
	/// </summary>
	private IDictionary<int,MedleyEventSetListMissionDataView> missionDic = new Dictionary<int,MedleyEventSetListMissionDataView>();
	/// <summary>
	/// Set only once the first centring has finished, so Update does not track the initial snap.
	/// </summary>
	private bool isUpdate = false;

	//----------------------------------------------------------------------
	public void Update(){
		if (isUpdate) {
			GameObject centeredObject = missionCenterOnChild.centeredObject;
			// Switches the tracked card when the player swipes to another one.
			if (centeredObject != activeMissionDataView.gameObject) {
				activeMissionDataView = centeredObject.GetComponent<MedleyEventSetListMissionDataView> ();
			}
			CheckArrow ();
		}
	}

    //----------------------------------------------------------------------
	/// <summary>
	/// ここからモーダル表示。
	/// セットリストのミッションを表示する
	/// </summary>

	// ModalWillApper処理
	protected override void ViewActionWillApper (){	
		base.ViewActionWillApper ();
		StartCoroutine(IEScrollToCneter());

		CheckArrow ();
	}

    //----------------------------------------------------------------------
	// ModalViewAction処理
	protected override void ViewActionPrep ()
	{
		List<MstEventMedleyListData> listDatas = new List<MstEventMedleyListData> ();
		int difficultyNo = 1 ;

		// All three option keys must be present, and difficultyNo must match a difficulty in
		// listDatas or the lookup of the active card below throws.
		difficultyNo = (int)modalDispOpt.option ["difficultyNo"];
		listDatas = (List<MstEventMedleyListData>)modalDispOpt.option ["listDatas"];
		IDictionary<int, MissionProgressData> missionDatas = (IDictionary<int , MissionProgressData>)modalDispOpt.option ["missionData"];

		//DataViewの作成
		Transform root = gridMissionList.transform;
		for (int i = 0; i < listDatas.Count; i++) {
			MedleyEventSetListMissionDataView dataView = PrefabBehaviour.Load<MedleyEventSetListMissionDataView> (PREFAB_PATH.PARTS.EVENT.EVENT_MEDLEY_SET_LIST_MISSION_DATA_VIEW, root , null);
			dataView.Init (listDatas[i].difficulty , Cache.mst.medleyMissionData [listDatas[i].medleyMissionId] , missionDatas[listDatas[i].medleyMissionId]);
			// Each card's close button hides the whole modal.
			dataView.InitBtn (dataView.cancelButton	, delegate(BaseDataView _dataView) { HideModal (); } );	// 閉るバーボタン
			dataView.ViewWillApper ();
			missionDic.Add (listDatas [i].difficulty, dataView);
		}

		activeMissionDataView = missionDic [difficultyNo];

		gridMissionList.Reposition ();
		scrollView.ResetPosition ();

		ViewPreped ();
	}

	/// <summary>
	/// Left empty so no drop animation plays when the modal opens; IEScrollToCneter calls the base
	/// version once centring is done.
	/// </summary>
	public override void ViewModalAnimation ()
	{
		// モーダルを上から落とす。　何もさせないように
	}

	private IEnumerator IEScrollToCneter() {

		// Waits one frame so the grid sees its new children before repositioning, and another
		// before centring.
		yield return null;
        gridMissionList.Reposition();
        yield return null;
        // A stiff spring snaps quickly to the starting card; after 0.3 seconds the normal value is
        // restored for swipes.
        missionCenterOnChild.springStrength = 15f;
        missionCenterOnChild.CenterOn(missionDic[activeMissionDataView.difficultyNo].transform);
        yield return new WaitForSeconds(0.3f);
        missionCenterOnChild.springStrength = 6f;
		isUpdate = true;
		base.ViewModalAnimation();
	}

	public void OnArrow(Transform transform){
		// ClipでSEは鳴らない為、この箇所でSEを鳴らす。
		AppMgrs.audio.PlaySe (APP_DEFINE.SE_ID.DONE);
		// The arrow's direction comes from its scale: a positive x scale moves to the next
		// difficulty, otherwise to the previous one. Example: on difficulty 2, an arrow with
		// negative x scale centres difficulty 1.
		int sign = -1;
		if (0 < transform.localScale.x){
			sign = +1;
		}
		missionCenterOnChild.CenterOn(missionDic[activeMissionDataView.difficultyNo + sign].transform);
	}

	private void CheckArrow(){
		bool isLeftEnd = activeMissionDataView.difficultyNo == 1;
		// Example: with three cards keyed 1 to 3, difficulty 3 hides the right arrow and
		// difficulty 1 hides the left.
		bool isRightEnd = activeMissionDataView.difficultyNo >= missionDic.Count;

		UtilComponent.SetActive (leftArrow, !isLeftEnd);
		UtilComponent.SetActive (rightArrow, !isRightEnd);
	}
}
