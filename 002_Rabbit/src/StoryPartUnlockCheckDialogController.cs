/// <summary>
/// Unlock-check dialog for a locked story part. It lists the live-clear conditions, marks each one
/// as cleared or not from the locked flags, and shows the part's reward as a character card or as
/// an item. SetData reads the reward item and part id and then passes the whole argument array on
/// to the base class. ViewActionPrep sets the fixed labels and the ribbon image before the base
/// prep runs. On appear, the title shows the part number. The live button goes to the live select
/// screen.
/// </summary>
public class StoryPartUnlockCheckDialogController : UnlockCheckDialogController
{
	public UILabel		lblReleaseText;
	public UILabel      lblGetItemText;

	public CharaCardDataView cardDataView;
	public ItemInfoDataView itemDataView;
	public GameImageView ribbonImageView;

	public UITable      itemTable;

	public UILabel      lblItemTitle;
	public UILabel		lblDone;


	public override string Path 
	{
		get
		{
			return "Prefabs/Dialog/Story/StoryPartUnlockCheckDialog";
		}
	}

	private ItemApiData itemData;
	private int partId;

	public override DialogController SetData (params object[] args)
	{
		// The reward is at index 2 and the part id at index 3. The whole array still reaches
		// base.SetData, which reads its own entries.
		itemData = (ItemApiData)args[2];
		partId = (int)args[3];
		return base.SetData (args);
	}

	protected override void ViewActionPrep()
	{
		UtilComponent.SetLabel(lblItemTitle, MST_MESSAGE.MST_UNLOCK.LIVE_CONDITION_TITLE);
		UtilComponent.SetLabel(lblDone, MST_MESSAGE.BUTTON.GO_TO_NOMAL_LIVE);

		ribbonImageView.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.RIBBON], false);

		base.ViewActionPrep();
	}

	protected override void ViewActionWillApper()
	{
		base.ViewActionWillApper();

		// The item table is repositioned one frame later, after the base appear step has run.
		CallbackWaitForFrame(itemTable.Reposition);

		UtilComponent.SetLabel(lblTitle, string.Format(MST_MESSAGE.STORY.RELEASE_PART_CONTENT, Cache.mst.scenarioPart[partId].partNo));
	}

	public override void Init()
	{
		// Without unlock data nothing is built, so neither the conditions nor the reward views are
		// filled.
		if (mUnlockData == null)
		{
			return;
		}

		if (gridButton != null)
		{
			gridButton.Reposition();
		}

		CreateUnlockCondition(mUnlockData.unlockCondition);

		// Character drops, secret ones included, use the card view. The secret flag is passed to
		// ViewCharaData.
		if(itemData.dropType == APP_DEFINE.DROP_TYPE.CHARA || itemData.dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA)
		{
			cardDataView.InitMaster(new ViewCharaData(Cache.mst.chara[itemData.itemId],
				itemData.dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA));

			// The reward text uses the character name label that InitMaster has just filled, so it
			// must come after InitMaster.
			UtilComponent.SetLabel(lblGetItemText,string.Format(
				MST_MESSAGE.STORY.STORY_UNLOCK_REWARD_CARD_TEXT,Cache.mst.scenarioPart[partId].partNo, cardDataView.lblCharaName.text));

			UtilComponent.SetActive(cardDataView, true);
			UtilComponent.SetActive(itemDataView, false);
		}else{		
			itemDataView.SetItemLabel(itemData, 0);

			// Drop types with no category name get an empty string in the reward text.
			string dropTypeName = MST_MESSAGE.ITEM.CATEGROY_NAME.ContainsKey(itemData.dropType) ? MST_MESSAGE.ITEM.CATEGROY_NAME[itemData.dropType] : string.Empty;

			UtilComponent.SetLabel(lblGetItemText, string.Format(
				MST_MESSAGE.STORY.STORY_UNLOCK_REWARD_ITEM_TEXT, Cache.mst.scenarioPart[partId].partNo, dropTypeName, itemData.itemName));

			UtilComponent.SetActive(cardDataView, false);
			UtilComponent.SetActive(itemDataView, true);
		}
	}
		
	protected override void CreateUnlockCondition(AppData unlockCondition)
	{
		// tunlockNum counts every condition, including those that are not LIVE and get no row.
		// This keeps it in step with the index into lockedFlgList. For example, with conditions
		// [ITEM, LIVE, LIVE], rows are built for flags 1 and 2.
		int tunlockNum = 0;

		foreach (AppData item in unlockCondition)
		{
			var data = new UnlockConditionApiData(item);
			if (data.conditionGroup != APP_DEFINE.MST_UNLOCK.CONDITION_GROUP.LIVE)
			{
				tunlockNum++;
				continue;
			}

			var row = PrefabBehaviour.Load<MainStoryConditionsDataView>(PREFAB_PATH.PARTS.STORY.MAIN_STORY_CONDITIONS_DATA_VIEW, trConditionParent);
			row.Init(item);

			// If no flag exists at that index, the row keeps its default clear state. A non-zero
			// flag means the condition is cleared.
			if (lockedFlgList.Count > tunlockNum)
			{
				bool isConditionData = lockedFlgList[tunlockNum] != 0;
				row.IsConditionsClaer(isConditionData);
			}

			row.ViewWillApper();
			tunlockNum++;
		}

		gridUnlockCondition.Reposition();

		// Only parts 201 and 301 have a release message. For any other part, lblReleaseText is not
		// changed here.
		if(partId == 201)
		{
			UtilComponent.SetLabel(lblReleaseText, MST_MESSAGE.SCENARIO_PART_TWO_RELEASE);
		}else if(partId == 301)
		{
			UtilComponent.SetLabel(lblReleaseText, MST_MESSAGE.SCENARIO_PART_THREE_RELEASE);
		}

		ViewPreped();
	}

	public override void OnLiveButton()
	{
		PageDisplayOption pageOption = new LiveDisplayOption();
		var panelOption = new LiveSelectPanelDisplayOption();

		AppMgrs.scene.Next(pageOption, panelOption, true);
	}	
}
