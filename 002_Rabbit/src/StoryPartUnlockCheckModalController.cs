/*
 * Specializes the unlock check modal for a story part. It reads the part ID and reward item from
 * the options, titles the modal with the part number and shows the reward as either a character
 * card or an item. It also lists the part's live unlock conditions with their clear state. Its
 * live button goes straight to the live select page.
 */
using UnityEngine;

public class StoryPartUnlockCheckModalController : UnlockCheckModalController
{
	public UILabel						lblReleaseText;

	public UILabel						lblGetItemText;
	public CharaCardDataView			cardDataView;
	public ItemInfoDataView				itemDataView;

	public UITable						itemTable;

	private ItemApiData						itemData;				// もらえるアイテムの情報
	private int								partId;					// パートID

	//----------------------------------------------------------------
	//	共通処理
	//----------------------------------------------------------------
	
	//	パネル表示前処理　初期化済み　表示前
	protected override void ViewActionPrep()
	{
		// Both values are read before base.ViewActionPrep runs, so they are set for any base
		// preparation that follows.
		if( modalDispOpt.option.ContainsKey("item_data") ) {
			itemData = (ItemApiData)( modalDispOpt.option["item_data"] );
		}

		if( modalDispOpt.option.ContainsKey("part_id") ) {
			partId = (int)( modalDispOpt.option["part_id"] );
		}

		base.ViewActionPrep();
	}

	//	パネル表示開始前処理　初期化済み　表示間近
	protected override void ViewActionWillApper()
	{
		base.ViewActionWillApper();

		// The table is repositioned one frame later rather than now, after this frame's updates to
		// the item and label contents.
		CallbackWaitForFrame (() => {
			this.itemTable.Reposition ();
		}, 1);

		UtilComponent.SetLabel(this.lblTitle,string.Format(MESSAGE_DEFINE.MODAL.RELEASE_PART_CONTENT,Cache.mst.scenarioPart[partId].partNo));
	}

	public override void Init()
	{
		// Without unlock data nothing is built, including the reward display and the ViewPreped
		// call at the end of CreateUnlockCondition.
		if( mUnlockData == null ) { return; }

		if( gridButton != null ) {
			gridButton.Reposition();
		}

		CreateUnlockCondition( mUnlockData.unlockCondition );

		// もらえるアイテム
		if (itemData.dropType == APP_DEFINE.DROP_TYPE.CHARA) {
			// The card name is read from cardDataView after InitMaster, so the label must be set
			// after that call; the unused view of the pair is hidden.
			cardDataView.InitMaster (new ViewCharaData(Cache.mst.chara [itemData.itemId]));
			UtilComponent.SetLabel (lblGetItemText, string.Format (MESSAGE_DEFINE.MODAL.STORY_UNLOCK_REWARD_CARD_TEXT,Cache.mst.scenarioPart[partId].partNo, cardDataView.lblCharaName.text));
			UtilComponent.SetActive(cardDataView, true);
			UtilComponent.SetActive(itemDataView, false);

		} else {
			itemDataView.SetItemLabel (itemData, 0);
			// The item text uses the category name indexed by drop type, so every item drop type
			// needs an entry there.
			UtilComponent.SetLabel (lblGetItemText, string.Format (MESSAGE_DEFINE.MODAL.STORY_UNLOCK_REWARD_ITEM_TEXT, Cache.mst.scenarioPart[partId].partNo, MESSAGE_DEFINE.ITEM.CATEGROY_NAME[itemData.dropType], itemData.itemName));
			UtilComponent.SetActive(cardDataView, false);
			UtilComponent.SetActive(itemDataView, true);
		}
	}

	protected override void CreateUnlockCondition( AppData unlockCondition )
	{
		// Counts every condition, shown or not, so the count stays equal to the condition's
		// position when indexing lockedFlgList. For example, a non-LIVE condition at position 0
		// followed by a LIVE one makes the LIVE view read lockedFlgList[1].
		int conditionCount = 0;
		foreach( AppData data in unlockCondition ) {
			UnlockConditionApiData unlockConditionData = new UnlockConditionApiData( data );
			// Only LIVE group conditions get a view; the others are only counted.
			if( unlockConditionData.conditionGroup != APP_DEFINE.MST_UNLOCK.CONDITION_GROUP.LIVE ) {
				//ライブ情報を除いて表示させる。
				conditionCount++;
			} else {
				MainStoryConditionsDataView createdConditionView = PrefabBehaviour.Load<MainStoryConditionsDataView>( PREFAB_PATH.PARTS.STORY.MAIN_STORY_CONDITIONS_DATA_VIEW, trConditionParent );
				createdConditionView.Init( data );
				// A nonzero flag marks the condition clear; when the list is too short, the clear
				// state is left untouched.
				if (lockedFlgList.Count > conditionCount) {
					bool isClear = ((lockedFlgList [conditionCount]) == 0 ? false : true);
					createdConditionView.IsConditionsClaer (isClear);
				}
				createdConditionView.ViewWillApper( null );
				conditionCount++;
			}
		}

		gridUnlockCondition.Reposition();

		// パートごとの解放テキスト
		if (partId == 201) {
			// Only part IDs 201 and 301 have release text; for other parts the label is left as it
			// is.
			UtilComponent.SetLabel (lblReleaseText, MST_MESSAGE.SCENARIO_PART_TWO_RELEASE);
		} else if (partId == 301) {
			UtilComponent.SetLabel (lblReleaseText, MST_MESSAGE.SCENARIO_PART_THREE_RELEASE);
		}

		ViewPreped();
	}

	//	５秒ライブ表示ボタン
	public override void OnLiveButton()
	{
		// Overrides the base live button to move to the live display with the live select panel.
		AppMgrs.scene.Next(new LiveDisplayOption(), new LiveSelectPanelDisplayOption());
	}
}
