using UnityEngine;
using System;
using MessageInfo = MST_MESSAGE.CHARA;

/// <summary>
/// One row of the episode list; same status layout as the story row, plus a catalog mode that
/// ignores taps.
/// </summary>
public class EpisodeItemDataView : BaseDataView
{
	[SerializeField] private UILabel lblTitle;

	[SerializeField] private UILabel lblEpisodeNo;

	[SerializeField] private UIGrid gridReleaseIconParent;

	[SerializeField] private UILabel lblUnlockLv;
	[SerializeField] private GameObject objUnlockTurst;
	[SerializeField] private UILabel lblUnlockTrust;

	[SerializeField] private GameObject objLock;
	[SerializeField] private GameObject objDisplay;
	[SerializeField] private GameObject objNew;
	[SerializeField] private GameObject objUnread;
	[SerializeField] private UILabel lblUnread;


	/// <summary>
	/// Matches the server's integer "status" by position, LOCK 0 to CLEAR 4.
	/// </summary>
	public enum STATUS
	{
		LOCK,
		DISPLAY,
		UNREAD,
		ALREADY_READ,
		CLEAR,
	}

	/// <summary>
	/// マスターデータ
	/// </summary>
	public MstCharaEpisodeData mCharaEpisode { get; private set; }

	/// <summary>
	/// ロック中のエピソードか
	/// </summary>
	public bool isLocked { get; private set; }

	/// <summary>
	/// 表示サンプル状態のエピソードか
	/// </summary>
	public bool idDisplay { get; private set; }

	/// <summary>
	/// Kept as the raw server integer, so values outside the enum show no overlay.
	/// </summary>
	public int episodeStatus { get; private set; }

	private bool isCatalog = false;
	
	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="mCharaEpisode">Episode data m</param>
	public void Init(MstCharaEpisodeData mCharaEpisode)
	{
		this.mCharaEpisode = mCharaEpisode;
		SetEpisodeInfo();
	}

	private void SetEpisodeInfo()
	{
		UtilComponent.SetLabel(lblEpisodeNo, string.Format(MST_MESSAGE.STORY.THE_STORY_NO, mCharaEpisode.episodeNo));
		UtilComponent.SetLabel(lblTitle, mCharaEpisode.title);
	}

	/// <summary>
	/// エピソードのObject表示切り替え
	/// </summary>
	/// <param name="appData">App data.</param>
	public void EpisodeStatusCheck(AppData appData)
	{
		// Reset here so a row reused after catalog mode accepts taps again.
		isCatalog = false;
		episodeStatus = (int)appData["status"];

		SwitchStatusView(episodeStatus);

		bool isNewOpen = (int)appData["is_new_open"] == 1 ? true : false;
		UtilComponent.SetActive(objNew, isNewOpen);
	}

	private void CreateUnlockIcon()
	{
		MstUnlockData unlockData = Cache.mst.unlock[mCharaEpisode.selfUnlockId];
		foreach (AppData appData in unlockData.unlockCondition)
		{
			AppDataDump.DumpData(appData, null, AppDebug.LogType.Devlop);
			if (appData.ContainsKey("lv"))
			{
				UtilComponent.SetLabel(lblUnlockLv, string.Format("Lv.{0}", (int)appData["lv"]));
				UtilComponent.SetActive(lblUnlockLv.gameObject, true);
			}

			if (appData.ContainsKey("trust"))
			{
				UtilComponent.SetLabel(lblUnlockTrust, string.Format("{0}%", (int)appData["trust"]));
				UtilComponent.SetActive(objUnlockTurst.gameObject, true);
			}
		}
	}
	private void SwitchStatusView(int status)
	{
		switch (status)
		{
			case (int)STATUS.LOCK:
				{
					// The list checks isLocked to show the lock notice.
					isLocked = true;
					UtilComponent.SetActive(objLock, true);
					CreateUnlockIcon();
					break;
				}
			case (int)STATUS.DISPLAY:
				{
					idDisplay = true;
					UtilComponent.SetActive(objDisplay, true);
					CreateUnlockIcon();
					break;
				}
			case (int)STATUS.UNREAD:
				{
					UtilComponent.SetActive(objUnread, true);
					UtilComponent.SetLabel(lblUnread, MessageInfo.UN_READ);
					break;
				}
			case (int)STATUS.ALREADY_READ:
				break;
			case (int)STATUS.CLEAR:
				break;
		}
	}

	public ButtonComponent buttonComponent;

	public void SetButtonAction(Action<BaseDataView> _callback)
	{
		void EvnCallBack(BaseDataView _dataView)
		{
			// Catalog rows swallow taps, so the caller's callback never runs for them.
			if (isCatalog)
				return;

			_callback.Invoke(_dataView);
		}
		InitBtn(buttonComponent, EvnCallBack);
	}

	public void CatalogInit(int _status)
	{
		// Set before SwitchStatusView, and the badge is forced off because catalog mode has no new
		// state.
		isCatalog = true;
		episodeStatus = _status;
		SwitchStatusView(episodeStatus);
		UtilComponent.SetActive(objNew, false);
	}
}
