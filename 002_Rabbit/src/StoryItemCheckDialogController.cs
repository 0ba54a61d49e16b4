/// <summary>
/// Lists the story unlock items to be checked. For each entry it loads one StoryItemDataView row
/// into a grid, taking the data either from a dictionary that maps master story data to API data or
/// from a list of existing story views. It then shows the unlock-item count, the item icon and a
/// notice, all keyed by the part the user viewed last rather than by the rows listed.
/// </summary>
public class StoryItemCheckDialogController : BaseDialogController 
{
   	public UIGrid      gridStoryItemParent;
	public UISprite    spStoryItemIcon;

	public UILabel     lblStoryItemCount;
	public UILabel	   lblAttention;

	public override string Path 
	{
		get
		{
			return "Prefabs/Dialog/Story/StoryItemCheckDialog";
		}
	}

	private System.Collections.Generic.Dictionary<MstScenarioStoryData,AppData>   allUnlockScenarioLiveStoryDic;
	private System.Collections.Generic.List<StoryDataView>                         unlockScenarioLiveStoryList; 


	public override DialogController SetData (params object[] args)
	{
		unlockScenarioLiveStoryList = GetArgs<System.Collections.Generic.List<StoryDataView>>(0, args);
		// Both fields are read from the same argument. ViewActionPrep uses the dictionary first
		// and falls back to the list only when the dictionary is null.
		allUnlockScenarioLiveStoryDic = GetArgs<System.Collections.Generic.Dictionary<MstScenarioStoryData,AppData>>(0, args);
		return this;
	}

	protected override void ViewActionPrep()
	{
		UtilComponent.SetLabel(lblTitle, MST_MESSAGE.STORY.GET_UNLOCK_ITEM_CHECK);

		UnityEngine.Transform CreateObjParent = gridStoryItemParent.transform;
		if(allUnlockScenarioLiveStoryDic != null)
		{
			foreach(System.Collections.Generic.KeyValuePair<MstScenarioStoryData,AppData> mstData in allUnlockScenarioLiveStoryDic)
			{
				StoryItemDataView item = PrefabBehaviour.Load<StoryItemDataView>(PREFAB_PATH.PARTS.STORY.STORY_ITEM_DATA_VIEW, CreateObjParent);
				item.Init(mstData.Key ,mstData.Value );
				item.ViewWillApper();
			}
		}
		else if(unlockScenarioLiveStoryList != null)
		{
			foreach(StoryDataView oldData in unlockScenarioLiveStoryList)
			{
				StoryItemDataView item = PrefabBehaviour.Load<StoryItemDataView>(PREFAB_PATH.PARTS.STORY.STORY_ITEM_DATA_VIEW, CreateObjParent);
				// Rows built from existing views reuse the master and API story data those views
				// already hold.
				item.Init(oldData.mStoryData, oldData.apiStoryData);
				item.ViewWillApper();
			}
		}



		gridStoryItemParent.Reposition();
		// The item count is looked up in storyItemCountDic by lastViewPartId, so that part id must
		// be a key in the dictionary.
		UtilComponent.SetLabel(lblStoryItemCount, string.Format(MST_MESSAGE.ITEM.STORY_ITEM_HAVE_FORMAT,Cache.storySelectData.storyItemCountDic[Cache.kvsUser.lastViewPartId]));
		UtilComponent.SetSprite(spStoryItemIcon, string.Format(APP_DEFINE.STORY.SCENARIO_UNLOCK_ITEM_NAME, Cache.kvsUser.lastViewPartId, 2));

		// The notice shows the part number from the scenario-part master, which the same
		// last-viewed part id indexes.
		UtilComponent.SetLabel( lblAttention,string.Format( MST_MESSAGE.STORY.STORY_UNLOCK_ITEM_CHECK_ATTENTION,Cache.mst.scenarioPart[ Cache.kvsUser.lastViewPartId ].partNo ));
		ViewPreped();
	}
}
