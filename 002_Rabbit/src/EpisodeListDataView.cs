using UnityEngine;
using System;

using MessageInfo = MST_MESSAGE.CHARA;

/// <summary>
/// Lists one character style's episodes; tapping downloads scenario data before opening the chosen
/// episode.
/// </summary>
public class EpisodeListDataView : BaseDataView
{

	public UIGrid gridListParent;

	[SerializeField]
	UILabel lblTitle;

	public UILabel lblName;

	public GameObject objCover;
	public UIScrollView scrollView;
	public UIScrollBar scrollBar;
	[SerializeField] private UILabel noticeMessage;

	EpisodeItemDataView episodeItemData;

	ViewCharaData viewCharaData;
	UserCharaData userCharaData;
	string panelTitle;

	AppData episodeData;

	Action<MstCharaEpisodeData> callback;

	private bool isUREpisodeRead;
	/// <summary>
	/// Episodes numbered above 5 are treated as the UR-only part of the list.
	/// </summary>
	private const int UR_CHAT_START_VALUE = 1;
	private const int UNDER_UR_EPISODE_NUM = 5;

	public void Init(UserCharaData userCharaData, AppData episodeData, string panelTitle, Action<MstCharaEpisodeData> callback = null)
	{
		this.userCharaData = userCharaData;
		viewCharaData = new ViewCharaData(userCharaData.mstChara, userCharaData.isSecret);

		this.panelTitle = panelTitle;
		this.episodeData = episodeData;
		this.callback = callback;

		UtilComponent.SetLabel(lblTitle, MessageInfo.EPISODE_TITLE);
		UtilComponent.SetLabel(lblName, string.Format("{0} {1}", viewCharaData.MCharaData.mstProfile.firstName, viewCharaData.MCharaData.mstProfile.familyName));
		CreateEpisodeItem();
	}

	/// <summary>
	/// No user-owned character here, so AnimEventViewEpisode builds its option from viewCharaData;
	/// the title label is left as it was.
	/// </summary>
	public void Init(ViewCharaData viewCharaData, AppData episodeData, string panelTitle, Action<MstCharaEpisodeData> callback = null)
	{
		userCharaData = null;
		this.viewCharaData = viewCharaData;

		this.panelTitle = panelTitle;
		this.episodeData = episodeData;
		this.callback = callback;
		UtilComponent.SetLabel(lblName, string.Format("{0} {1}", viewCharaData.MCharaData.mstProfile.firstName, viewCharaData.MCharaData.mstProfile.familyName));
		CreateEpisodeItem();
	}

	private void CreateEpisodeItem()
	{
		UtilComponent.DestroyChildren(gridListParent.gameObject);

		// Rows come in dictionary order, and episodeData must hold a key for each episodeNo as
		// text.
		foreach (var item in Cache.mst.charaEpisode[viewCharaData.MCharaData.charaStyleId])
		{
			var cs = PrefabBehaviour.Load<EpisodeItemDataView>(PREFAB_PATH.PARTS.CHARA.EPISODE_ITEM_DATA_VIEW, gridListParent.transform);

			cs.Init(item.Value);
			cs.EpisodeStatusCheck(episodeData[item.Value.episodeNo.ToString()]);
			cs.SetButtonAction(ResourceDownLoad);
			cs.ViewWillApper();

			if (item.Value.episodeNo > UNDER_UR_EPISODE_NUM)
			{
				// Overwritten for each episode above 5, so only the last such episode decides the
				// flag: true when it is UNREAD.
				isUREpisodeRead = cs.episodeStatus == (int)EpisodeItemDataView.STATUS.UNREAD ? true : false;
			}
		}
		gridListParent.Reposition();
	}

	/// <summary>
	/// シナリオデータを落とす
	/// </summary>
	/// <param name="baseDataView">Base data view</param>
	private void ResourceDownLoad(BaseDataView baseDataView)
	{
		// ダウンロード中の多重リクエスト＆遷移の時はゆるさない.
		if (AppMgrs.page.CurrentPanel.isProcess) return;
		// Runs only after the scenario download finishes, so the episode never opens without its
		// data.
		void actionList(AccessKeeper _)
		{
			ViewCharaEpisode(baseDataView);
		}
		ResourceDownLoad accessComponent = new ResourceDownLoad(actionList);
		accessComponent.AddCharaScenarioData();

		AppMgrs.access.AccessKeeperSet(accessComponent, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
	}

	public void MulticatalogInit(ViewCharaData _viewCharaData, AppData _episodeData)
	{
		this.userCharaData = null;
		this.viewCharaData = _viewCharaData;
		this.episodeData = _episodeData;
		UtilComponent.SetLabel(lblName, string.Format("{0} {1}", viewCharaData.MCharaData.mstProfile.firstName, viewCharaData.MCharaData.mstProfile.familyName));
		CreateCatalogEpisode();
		UtilComponent.SetLabel(noticeMessage, MST_MESSAGE.MULTI_CATALOG.LOCK_EPISODE);
	}
	private void CreateCatalogEpisode()
	{
		UtilComponent.DestroyChildren(gridListParent.gameObject);

		foreach (var item in Cache.mst.charaEpisode[viewCharaData.MCharaData.charaStyleId])
		{
			var cs = PrefabBehaviour.Load<EpisodeItemDataView>(PREFAB_PATH.PARTS.CHARA.EPISODE_ITEM_DATA_VIEW, gridListParent.transform);

			cs.Init(item.Value);
			var data = episodeData[item.Value.episodeNo.ToString()];
			var episodeStatus = (int)data["status"];
			// Same catalog rule as the story list: LOCK stays only if this style has a character
			// with rareId below 4; everything else becomes DISPLAY.
			if (episodeStatus == (int)EpisodeItemDataView.STATUS.LOCK)
			{
				var hasCharaBelowRare4 = false;
				MstCharaStyleData _charaStyleData = Cache.mst.charaStyle[viewCharaData.MCharaData.charaStyleId];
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
					episodeStatus = (int)EpisodeItemDataView.STATUS.DISPLAY;
				}
			}
			else
			{
				episodeStatus = (int)EpisodeItemDataView.STATUS.DISPLAY;
			}
			cs.CatalogInit(episodeStatus);
			cs.ViewWillApper();
		}
		gridListParent.Reposition();
	}

	private void ViewCharaEpisode(BaseDataView baseDataView)
	{
		episodeItemData = (EpisodeItemDataView)baseDataView;

		// The cover blocks input until ViewCharaEpisodeProcessDecrement hides it, 0.6 seconds
		// later for locked or preview rows.
		UtilComponent.SetActive(objCover, true);

		if (episodeItemData.isLocked)
		{
			MessageDialogController dialogController = DialogManager.Show<MessageDialogController>(false);
			// Rarity limits here are 5 for UR and 4 or lower for SSR, one above the story list's 4
			// and 3.
			if (viewCharaData.MCharaData.mstCharaRare.rareId == 5)
			{
				dialogController.SetMessage(MST_MESSAGE.CHARA.OVERLIMIT_UR);
			}
			else if (viewCharaData.MCharaData.mstCharaRare.rareId <= 4)
			{
				dialogController.SetMessage(MST_MESSAGE.CHARA.OVERLIMIT_SSR);
			}
			CallbackWaitForSeconds(ViewCharaEpisodeProcessDecrement, 0.6f);
			return;
		}
		else if (episodeItemData.idDisplay)
		{
			CallbackWaitForSeconds(ViewCharaEpisodeProcessDecrement, 0.6f);
			return;
		}
		else
		{
			// On the open path the cover stays up; episodeItemData is kept for
			// AnimEventViewEpisode to read.
			callback?.Invoke(episodeItemData.mCharaEpisode);
		}
	}

	public void CheckEpisodeList()
	{
		// Resets the scroll only for UR-or-higher styles still marked unread whose last episode
		// above 5 is unread.
		if (viewCharaData.MCharaData.isRarityOverUR && Cache.user.param.unreadCharaStyleIds.Contains(viewCharaData.MCharaData.mstCharaStyle.charaStyleId) && isUREpisodeRead)
		{
			scrollView.ResetPivotPosition();
		}
	}

    public void ViewCharaEpisodeProcessDecrement()
	{
		UtilComponent.SetActive(objCover, false);
	}

	/// <summary>
	/// Expects ViewCharaEpisode to have set episodeItemData first; prefers the user's own character
	/// data when present.
	/// </summary>
	public void AnimEventViewEpisode()
	{
		CharaEpisodePanelDisplayOption option = null;
		if (userCharaData != null)
		{
			option = new CharaEpisodePanelDisplayOption(panelTitle, userCharaData, episodeItemData.mCharaEpisode);

		}
		else
		{
			option = new CharaEpisodePanelDisplayOption(panelTitle, viewCharaData, episodeItemData.mCharaEpisode);
		}

		option.SetBgmID(APP_DEFINE.BGM_ID.CONTINUE);

		AppMgrs.scene.Next(option, false);
	}
}
