using UnityEngine;
using System;
using MessageInfo = MST_MESSAGE.CHARA;

/// <summary>
/// One row of a character's story list; shows title, number, status overlay, new badge and unlock
/// requirements.
/// </summary>
public class CharaStoryItemDataView : BaseDataView
{
	[SerializeField] private UILabel lblTitle;

	[SerializeField] private UILabel lblCharaStoryNo;

	[SerializeField] private UILabel lblUnlockLv;
	[SerializeField] private UILabel lblUnlockTrust;
	[SerializeField] private GameObject objUnlockTrust;

	[SerializeField] private GameObject objLock;
	[SerializeField] private GameObject objDisplay;
	[SerializeField] private GameObject objNew;
	[SerializeField] private GameObject objUnread;
	[SerializeField] private UILabel lblUnread;


	/// <summary>
	/// Order matters: members are matched to the server's integer "status", so LOCK is 0 through
	/// CLERA at 4.
	/// </summary>
	public enum STATUS
	{
		LOCK,
		DISPLAY,
		UNREAD,
		ALREADY_READ,
		CLERA,
	}

	public STATUS episodeStatus;
	[SerializeField]
	private ButtonComponent buttonComponent;

	/// <summary>
	/// CharaStoryノード
	/// </summary>
	public MstCharaStoryData mCharaStory { get; private set; }

	/// <summary>
	/// Fills labels first, then applies the status from appData, then wires the tap so the callback
	/// receives this view.
	/// </summary>
	public void Init(MstCharaStoryData mCharaStory, AppData appData, Action<BaseDataView> cb)
	{
		this.mCharaStory = mCharaStory;

		SetCharaStoryInfo();

		CharaStoryStatusCheck(appData);
		void EvnCallBack(BaseDataView _dataView)
		{
			cb.Invoke(_dataView);
		}
		InitBtn(buttonComponent, EvnCallBack);
	}

	private void SetCharaStoryInfo()
	{
		UtilComponent.SetLabel(lblCharaStoryNo, string.Format(MST_MESSAGE.STORY.THE_STORY_NO, mCharaStory.episodeNo));
		UtilComponent.SetLabel(lblTitle, mCharaStory.title);
	}

	private void CharaStoryStatusCheck(AppData appData)
	{
		// The badge shows only when "is_new_open" is exactly 1; any other value hides it.
		bool isNewOpen = (int)appData["is_new_open"] == 1;
		UtilComponent.SetActive(objNew, isNewOpen);
		episodeStatus = UtilComponent.ConvertEnumVaule<STATUS>((int)appData["status"]);
		SetStatus();
	}

	private void SetStatus()
	{
		// Only LOCK, DISPLAY and UNREAD turn an overlay on; overlays are never turned off, so a
		// reused row keeps an earlier state.
		switch (episodeStatus)
		{
			case STATUS.LOCK:
				UtilComponent.SetActive(objLock, true);
				CreateUnlockIcon();
				break;
			case STATUS.DISPLAY:
				UtilComponent.SetActive(objDisplay, true);
				CreateUnlockIcon();
				break;
			case STATUS.UNREAD:
				UtilComponent.SetActive(objUnread, true);
				UtilComponent.SetLabel(lblUnread, MessageInfo.UN_READ);
				break;
			case STATUS.ALREADY_READ:
				break;
			case STATUS.CLERA:
				break;
		}
	}

	public void CreateUnlockIcon()
	{
		// Throws if selfUnlockId has no unlock entry, so every row shown as locked or preview
		// needs one.
		MstUnlockData unlockData = Cache.mst.unlock[mCharaStory.selfUnlockId];
		foreach (AppData appData in unlockData.unlockCondition)
		{
			AppDataDump.DumpData(appData, null, AppDebug.LogType.Devlop);
			// Each condition may carry a level, a trust value or both; if several carry the same
			// key, the last one shown wins.
			if (appData.ContainsKey("lv"))
			{
				UtilComponent.SetLabel(lblUnlockLv, string.Format("Lv.{0}", (int)appData["lv"]));
				UtilComponent.SetActive(lblUnlockLv, true);
			}

			if (appData.ContainsKey("trust"))
			{
				UtilComponent.SetLabel(lblUnlockTrust, string.Format("{0}%", (int)appData["trust"]));
				UtilComponent.SetActive(objUnlockTrust, true);
			}
		}
	}
	/// <summary>
	/// Catalog path: takes a status computed by the caller and never sets the new badge or a tap
	/// action.
	/// </summary>
	public void CatalogInit(MstCharaStoryData mCharaStory, STATUS _status)
	{
		this.mCharaStory = mCharaStory;

		SetCharaStoryInfo();
		episodeStatus = _status;
		SetStatus();
	}
}
