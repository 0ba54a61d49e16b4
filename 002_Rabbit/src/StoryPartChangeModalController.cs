/*
 * Shows the story part selection modal built from per-part server data, and plays the unlock
 * animation when a part has just been released. Preparation reads the options. The appear step
 * creates one PartDataView per part and collects reward items by part ID. The animator later calls
 * the AnimEvent methods, and AnimEventPartReleaseAnimation fills in the reward display and sets
 * animator parameters. Selecting a part either opens an unlock check modal for a locked part or
 * moves to the chapter select page, and closing reopens this modal with the same data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoryPartChangeModalController : ModalController
{
	public UIGrid		gridParent;

	public ParticleSystem	particleHerat;
	public ParticleSystem	particleOne;

	[SerializeField]
	public ParticleSystem ThirdScenarioParticle;

	public List<int> lockedFlgList = new List<int>(); 

	public UILabel						lblGetItemName;
	public CharaCardDataView			charaCardDataView;
	public ItemInfoDataView				itemDataView;
	public ParticleSystem				particleClacker;

	/// <summary>
	/// Part ID whose release is animated; it is also the key into partDataList and itemDataList in
	/// AnimEventPartReleaseAnimation.
	/// </summary>
	private int							isNewPartId;						// アンロック（新規mstID）

	/// <summary>
	/// Keyed by part ID as a string; each value holds that part's server fields such as unlock_id,
	/// unlocked_flg, is_new and reward_data.
	/// </summary>
	private AppData						partDataList;						// ネットからの受け取りデータ

	public APP_DEFINE.STORY.PART_BADGE_TYPE badgeType;							// バッジ情報

	/// <summary>
	/// Set from is_new during the release animation and passed as is_anim_already when OnHide
	/// reopens the modal, so a newly released part's animation is not replayed.
	/// </summary>
	private bool isNew;														// ネットデータのis_new
	private bool isAnimAlready;												// すでにアニメーションが終わらせてたら

	private IDictionary<int, ItemApiData> itemDataList;						// ネットからの受け取りアイテム情報

	//----------------------------------------------------------------
	//	共通処理
	//----------------------------------------------------------------

	//	パネル表示前処理　初期化済み　表示前
	protected override void ViewActionPrep()
	{
		// すでにアニメーションを見ているか
		if( modalDispOpt.option.ContainsKey("is_anim_already") ) {
			isAnimAlready = (bool)( modalDispOpt.option["is_anim_already"] );
		}
		// アンロック対象の　mst_id
		if( modalDispOpt.option.ContainsKey("is_new_part_id") ) {
			isNewPartId = (int)( modalDispOpt.option["is_new_part_id"] );
		}
		// APIからのデータ
		if( modalDispOpt.option.ContainsKey("part_data_list") ) {
			partDataList = (AppData)( modalDispOpt.option["part_data_list"] );
		}

		// すでにアニメーションを見てたら、ここで表示する
		base.ViewActionPrep();
		// Set after base.ViewActionPrep so it overrides whatever the base leaves;
		// AnimEventPartReleaseAnimation turns it back on for a part that is not new.
		animatorModal.SetBool("isPrep", false);
	}


	//	パネル表示開始前処理　初期化済み　表示間近
	protected override void ViewActionWillApper()
	{
		// 親クラスのプレファブ表示前処理
		base.ViewActionWillApper();

		// PartDataViewを生成
		CreatePartChangeDataView();
	}

	//----------------------------------------------------------------
	//	メソッド
	//----------------------------------------------------------------

	// データビューを作る
	private void CreatePartChangeDataView() 
	{
		// Rebuilt on every appear so that rewards from an earlier build do not remain.
		itemDataList = new Dictionary<int, ItemApiData> ();
		foreach( KeyValuePair<object, object> m in partDataList) {
			// Keys are part IDs as strings. The ID is parsed to look up the master part and turned
			// back into a string to index the data; for example, key "12" gives partId 12 and
			// partDataList["12"].
			int partId = int.Parse( (string)m.Key );
			AppData json = partDataList[ partId.ToString() ];

			PartDataView partDataView = PrefabBehaviour.Load<PartDataView> (PREFAB_PATH.PARTS.STORY.PART_DATA_VIEW, this.gridParent.transform);
			partDataView.Init( Cache.mst.scenarioPart[ partId ], json );
			partDataView.InitBtn( partDataView.selectButton,  SelectButtonCallback);
			partDataView.ViewWillApper(null);		// serverのis_open結果を持たせてる。
			// reward_data is a JSON string, and an empty or absent value means no reward for this
			// part. Both an array and a map of rewards are accepted, and each reward is stored
			// under the part's ID.
			if ((json.ContainsKey("reward_data")) && ((string)json ["reward_data"] != string.Empty)) {
				AppData rewardData = MiniJsonData.Deserialize ((string)json ["reward_data"]);
				if (rewardData.IsArray) {
					foreach (AppData data in rewardData) {
						ItemApiData itemData = new ItemApiData (data);
						itemDataList.Add (partDataView.mPartData.partId, itemData);
					}
				} else if( rewardData.IsMap ) {
					foreach( KeyValuePair<object, object> m2 in rewardData) {
						ItemApiData itemData = new ItemApiData (m2.Value as AppData);
						itemDataList.Add (partDataView.mPartData.partId, itemData);
					}
				}
			}
		}
	}

	//章リスト遷移処理	very very hard...
	private void SelectButtonCallback( BaseDataView baseDataView ) {
		PartDataView pardDataView = (PartDataView)baseDataView;
		// The lock state comes from the view's badge; it decides both branches below and whether
		// HideModal removes the current modal.
		bool isPartLock = (pardDataView.badgeType == APP_DEFINE.STORY.PART_BADGE_TYPE.LOCK);

		AppData partData = this.partDataList [pardDataView.mPartData.partId.ToString ()];
		// モーダルを離脱して、ページシーンに飛ばしたい
		AppMgrs.scene.HideModal (false, () => {
			// ロック中だったら、生成したモーダルで
			if (isPartLock) {
				ModalDisplayOption modalOption = new ModalDisplayOption (PREFAB_PATH.MODAL.STORY_PART_UNLOCK_CHECK_MODAL);
				modalOption.option ["self_unlock_id"] = (int)partData ["unlock_id"];
				// The server flags are appended to lockedFlgList, a field of this controller, and
				// the list is then passed to the unlock check modal.
				foreach (AppData c in partData["unlocked_flg"]) {
					lockedFlgList.Add ((int)c);
				}
				modalOption.option ["locked_flg_list"] = lockedFlgList;
				// This lookup needs a reward to have been collected for this part in
				// CreatePartChangeDataView.
				modalOption.option ["item_data"] = itemDataList[pardDataView.mPartData.partId];
				modalOption.option ["part_id"] = pardDataView.mPartData.partId;
				// Cancelling the unlock check hides it and shows this modal again with its
				// original options.
				modalOption.action [BTN_TYPE.CANCEL] = new ModalBtnOption (MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL, (_modalDispOpt) => {
					AppMgrs.scene.HideModal (false, () => {
						AppMgrs.scene.ShowModal (this.modalDispOpt);
					}, true);
				});
				AppMgrs.scene.ShowModal (modalOption);
			} else {
				// ロック中では無いなら、ページ遷移
				TreeData data = TreeData.Map;
				data ["part_id"] = (TreeData)pardDataView.mPartData.partId;
				// An unlocked part moves to the story page with the chapter select panel for that
				// part ID.
				AppMgrs.scene.Next (new StoryPageDisplayOption (), new ChapterSelectPanelDisplayOption (data));
			}
		}, isPartLock);	//ロック中なら、現在のモーダルは消して、生成した解放報酬確認ダイアログを表示する。
	}


	//	ボタンを押して終了
	public void OnHide() {
		// モーダルを解除して、モーダルを生成し、再表示
		AppMgrs.scene.HideModal(false, () => {
			ModalDisplayOption modalOption = new ModalDisplayOption( PREFAB_PATH.MODAL.STORY_PART_CHANGE_MODAL );
			// StoryPartChangeModalController、スクロール保持しておきたい
			modalOption.option.Add("part_data_list", this.partDataList );
			modalOption.option.Add( "is_new_part_id", this.isNewPartId );
			// isNew is reused as is_anim_already, so after a part has newly been released the
			// reopened modal skips the release animation; partDataList and isNewPartId are passed
			// unchanged.
			modalOption.option.Add( "is_anim_already", this.isNew );
			AppMgrs.scene.ShowModal( modalOption );
		}, true);
	}


	//----------------------------------------------------------------
	//	アニメーションイベント
	//----------------------------------------------------------------

	// 点滅＆心光線パーティクル
	public void AnimEventViewParticleHeart()
	{
		if (particleHerat != null) {
			particleHerat.Play();
		}
	}

	// 点滅　ぴゅわわパーティクル
	public void AnimEventViewParticle()
	{
		if (particleOne != null) {
			particleOne.Play();
		}
	}

	// 輝流編　ぴゅわわパーティクル
	public void AnimEventViewParticleThirdScenario()
	{
		if (particleOne != null) {
			particleOne.Play();
		}
	}

	// クラッカー
	public void AnimEventViewClackerParticle()
	{
		if (particleClacker != null) {
			particleClacker.Play ();
		}
	}

	//アンロック
	public void AnimEventPartReleaseAnimation() {
		// Acts only when the animation has not already been shown and the new part ID is in the
		// server data; itemDataList must then hold a reward for that part.
		if ((!isAnimAlready) && (partDataList.ContainsKey(isNewPartId.ToString()))) {
			// このPartが新しく解放される
			isNew = (!((int)partDataList[isNewPartId.ToString()]["is_new"] == 0));

			// 報酬の受け渡し
			if (itemDataList [isNewPartId].dropType == APP_DEFINE.DROP_TYPE.CHARA) {
				// A character reward fills the card view and name label from master data; any
				// other drop type goes to the item view.
				MstCharaData mstChara = Cache.mst.chara [(itemDataList [isNewPartId].itemId)];
				charaCardDataView.InitMaster (new ViewCharaData(mstChara));
				UtilComponent.SetLabel (lblGetItemName, mstChara.name);
			} else {
				itemDataView.SetItemLabel (itemDataList [isNewPartId], 0);
			}

			// isNew and isPrep are set to opposite values, and partId tells the animator which
			// part is being released; for example, is_new 0 gives isNew false and isPrep true.
			animatorModal.SetBool("isNew", isNew);
			animatorModal.SetBool("isPrep", !isNew);
			animatorModal.SetInteger("partId", isNewPartId);
		}
	}
}
