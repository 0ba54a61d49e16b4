using UnityEngine;
using System;

using System.Collections.Generic;
using MessageInfo = MST_MESSAGE.CHARA;

/// <summary>
/// Lists every story chapter of one character style, in normal or read-only catalog mode.
/// </summary>
public class CharaStoryListDataView : BaseDataView
{

	public UIGrid gridListParent;
	
	[SerializeField]
	UILabel lblTitle;

	[SerializeField]
	UILabel lblName;

	[SerializeField] private UIScrollView scrollView;

	[SerializeField] private UIScrollBar scrollBar;
	[SerializeField] private UILabel noticeMessage;

	private Action<CharaStoryItemDataView> callback;

	private MstCharaData mstCharaData = null;

	public void Init(MstCharaData mstCharaData, AppData episodeData, Action<CharaStoryItemDataView> callback = null)
	{
		this.mstCharaData = mstCharaData;
		this.callback = callback;
		UtilComponent.SetLabel(lblTitle, MessageInfo.EPISODE_TITLE);
		UtilComponent.SetLabel(lblName, string.Format("{0} {1}", mstCharaData.mstProfile.firstName, mstCharaData.mstProfile.familyName));
		CreateCharaStoryItem(mstCharaData.charaStyleId, episodeData);
	}
	private void CreateCharaStoryItem(int charaStyleId, AppData episodeData)
	{
		UtilComponent.DestroyChildren(gridListParent.gameObject);

		// Throws if the style has no chapter entry; episodeData must hold a key for every
		// episodeNo as text, such as "3".
		foreach (var item in Cache.mst.GetCharaStoryDict()[charaStyleId])
		{
			var cs = PrefabBehaviour.Load<CharaStoryItemDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_STORY_ITEM_DATA_VIEW, gridListParent.transform);
			var data = episodeData[item.Value.episodeNo.ToString()]; 
			
			cs.Init(item.Value, data,ViewCharaEpisode);
			cs.ViewWillApper();
		}
		// Repositions once after all rows are added, so the grid lays out the full set.
		gridListParent.Reposition();
	}
	public void CatalogInit(MstCharaData _mstCharaData, AppData _episodeData)
	{
		this.mstCharaData = _mstCharaData;
		UtilComponent.SetLabel(lblTitle, MessageInfo.EPISODE_TITLE);
		UtilComponent.SetLabel(lblName, string.Format("{0} {1}", mstCharaData.mstProfile.firstName, mstCharaData.mstProfile.familyName));
		CreateCatalogItem(mstCharaData.charaStyleId, _episodeData);
		UtilComponent.SetLabel(noticeMessage, MST_MESSAGE.MULTI_CATALOG.LOCK_SCENARIO_STORY);
	}
	private void CreateCatalogItem(int _charaStyleId, AppData _episodeData)
	{
		UtilComponent.DestroyChildren(gridListParent.gameObject);

		foreach (KeyValuePair<int, MstCharaStoryData> item in Cache.mst.GetCharaStoryDict()[_charaStyleId])
		{
			var cs = PrefabBehaviour.Load<CharaStoryItemDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_STORY_ITEM_DATA_VIEW, gridListParent.transform);
			AppData data = _episodeData[item.Value.episodeNo.ToString()];
			// In catalog mode only LOCK can survive; every other status becomes preview-only
			// DISPLAY.
			var episodeStatus = UtilComponent.ConvertEnumVaule<CharaStoryItemDataView.STATUS>((int)data["status"]);
			if (episodeStatus == CharaStoryItemDataView.STATUS.LOCK)
			{
				// Stays LOCK only when some character of this style has rareId below 4; otherwise
				// the locked chapter is shown as preview.
				var hasCharaBelowRare4 = false;
				MstCharaStyleData _charaStyleData = Cache.mst.charaStyle[mstCharaData.charaStyleId];
				foreach (MstCharaData mstChara in Cache.mst.chara.Values)
				{
					if (mstChara.charaStyleId == _charaStyleData.charaStyleId && mstChara.rareId < 4)
					{
						hasCharaBelowRare4 = true;
						break;
					}

				}
				if (!hasCharaBelowRare4)
				{
					episodeStatus = CharaStoryItemDataView.STATUS.DISPLAY;
				}
			}
			else
			{
				episodeStatus = CharaStoryItemDataView.STATUS.DISPLAY;
			}
			cs.CatalogInit(item.Value, episodeStatus);
			cs.ViewWillApper();
		}
		gridListParent.Reposition();
	}

	private void ViewCharaEpisode(BaseDataView baseDataView)
	{
		CharaStoryItemDataView itemData = (CharaStoryItemDataView)baseDataView;
		CharaStoryItemDataView.STATUS episodeStatus = itemData.episodeStatus;
		// Only UNREAD, ALREADY_READ and CLERA reach the callback; LOCK shows a notice and DISPLAY
		// does nothing.
		switch (episodeStatus)
		{
			case CharaStoryItemDataView.STATUS.LOCK:
				MessageDialogController dialogController = DialogManager.Show<MessageDialogController>(false);
				// rareId 4 gets the UR notice and 3 or lower the SSR one; any higher rarity opens
				// the dialog with no message set.
				if (mstCharaData.mstCharaRare.rareId == 4)
				{
					dialogController.SetMessage(MST_MESSAGE.CHARA.OVERLIMIT_UR);
				}
				else if (mstCharaData.mstCharaRare.rareId <= 3)
				{
					dialogController.SetMessage(MST_MESSAGE.CHARA.OVERLIMIT_SSR);
				}
				break;
			case CharaStoryItemDataView.STATUS.DISPLAY:
				break;
			default:
				callback?.Invoke(itemData);
				break;
		}
	}
}
