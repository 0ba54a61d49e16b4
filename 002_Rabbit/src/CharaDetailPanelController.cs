/*
 * Shows the detail panel for one character, taken from the prefab display option as either an
 * owned character (userCharaData) or a view-only one (viewCharaData). ViewActionPrep looks up the
 * equipped brooch and queues the brooch icons, medium card image and card frame for download, then
 * calls ViewPreped. ViewActionInstantiate loads the detail view and wires the lock and home
 * buttons only for owned characters. It also sets the visibility of the lock, switch and
 * hidden-image parts. The lock and home actions send server requests whose callbacks reload
 * userCharaData from Cache and refresh the view.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// キャラ詳細を表示するパネルのコントローラ
/// </summary>
public class CharaDetailPanelController : BaseDetailPanelController
{
	/// <summary>
	/// キャラカードグラフィック管理
	/// </summary>
	protected CharaDetailDataView charaDetailDataView;
	
	[SerializeField]
	private GameObject objHideCharaImage;
	
	[SerializeField]
	private UILabel lblCharaHide;

	/// <summary>
	/// These are the values sent as lock_flg: 0 removes the lock and 1 sets it.
	/// </summary>
	private const int RELEASE_LOCK = 0;
	private const int SET_LOCK = 1;
	
	/// <summary>
	/// 装備中ブローチ
	/// </summary>
	private UserCharaBroochData userCharaBroochData = null;
	
	/// <summary>
	/// プレハブ表示設定取得メソッド
	/// </summary>
	private CharaDetailPanelDisplayOption charaDetailDispOpt { get { return prefabDispOpt as CharaDetailPanelDisplayOption; } }
	
	/// <summary>
	/// 表示設定データを設定します。
	/// </summary>
	protected override void ViewActionPrep()
	{
		// prefab側の設定を受け取ります。
		userCharaData = charaDetailDispOpt.userCharaData;
		viewCharaData = charaDetailDispOpt.viewCharaData;
		
		// The brooch lookup needs an owned character with a unique id. TryGetValue leaves
		// broochData null when nothing is equipped.
		if (userCharaData != null && userCharaData.charaUniqueId != null)
		{
			// 装備中ブローチ
			UserCharaBroochData broochData;
			Cache.user.userCharaBrooch.TryGetValue(userCharaData.charaUniqueId, out broochData);
			userCharaBroochData = broochData;
		}

		SetLabels();
		
		if( userCharaBroochData != null)
		{
			// ブローチアイコンダウンロード
			userCharaBroochData.GetMstBroochData().Foreach(e=>
				{
					PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.BROOCH_ICON, e.BroochId);
				});
		}

		PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_M, viewCharaData.MCharaData.charaId);
		if(userCharaData != null)
		{
			// The frame image uses 1 when the arousal count equals its maximum and 0 otherwise.
			// isRarityOverUR characters compare the UR counts instead.
			int arousal = 
				userCharaData.mstCharaStyle.maxArousalCount == userCharaData.arousalCount ?
				1 :
				0;
			if(userCharaData.mstChara.isRarityOverUR)
			{
				arousal = 
					userCharaData.mstCharaStyle.maxUrArousalCount == userCharaData.arousalUrCount ?
					1 :
					0;
			}
			
			// The format name is picked by frame type and secret flag, then filled with rareId and
			// the arousal value.
			string formatName = APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[
				APP_DEFINE.CARD.ConvertCharaImageType(
					APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_FRAME,
					userCharaData.isSecret)];
			PreDownloader.AddImage(
				string.Format(
					formatName,
					userCharaData.mstChara.rareId,
					arousal
				)
			);
		}
		else
		{
			// View-only characters always use arousal 0 for the frame.
			string formatName = APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[
				APP_DEFINE.CARD.ConvertCharaImageType(
					APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_FRAME,
					viewCharaData.IsSecret)];
			PreDownloader.AddImage(
				string.Format(
					formatName, 
					viewCharaData.MCharaData.rareId, 
					0
				)
			);
		}
		
		ViewPreped();
	}
	
	private void SetLabels()
	{
		UtilComponent.SetLabel(lblCharaHide, MST_MESSAGE.CHARA_SELECT.HIDE_CHARA_MESSAGE);
	}

	/// <summary>
	/// Prefab生成し、Dataをセット
	/// </summary>
	protected override void ViewActionInstantiate()
	{
		charaDetailDataView = PrefabBehaviour.Load<CharaDetailDataView>(
			PREFAB_PATH.PARTS.CHARA.DETAIL_DATA_VIEW,
			trDetailParent,
			viewCharaData.MCharaData.charaId.ToString()
		);
		// Only owned characters get lock and home button handlers.
		if (userCharaData != null)
		{
			charaDetailDataView.Init(userCharaData);
			charaDetailDataView.InitBtn(charaDetailDataView.setLock, ApiSetLockFlag);
			charaDetailDataView.InitBtn(charaDetailDataView.setHome, OnSetHome);
		}
		else
		{
			charaDetailDataView.Init(viewCharaData);
		}

		bool isHideLock = charaDetailDispOpt.isHideLock;

		// 非表示設定
		charaDetailDataView.InitializeObject(isHideLock);
		
		charaDetailDataView.ViewWillApper(null);
		
		// When the lock is not hidden, the lock and home states show as off for view-only
		// characters.
		if(!isHideLock)
		{
			bool isLock = userCharaData != null && userCharaData.isLock;
			charaDetailDataView.UpdateLockInfo(isLock);
			charaDetailDataView.UpdateHomeSetButton(userCharaData != null && userCharaData.isSetHome);
		}
		
		// Royal-scenario characters with avatarItemId 0 cannot switch. The switch root is shown
		// only for owned characters (isOwnUserChara) that are not in that case.
		bool isDisableSwitchButton =
			(viewCharaData.MCharaData.mstCharaStyle.scenarioType == APP_DEFINE.CHARA.SCENARIOTYPES.ROYAL) &&
			(viewCharaData.MCharaData.mstCharaStyle.avatarItemId == 0);
		bool isEnabledSwitchButton =
			userCharaData != null &&
			userCharaData.isOwnUserChara && 
			!isDisableSwitchButton;
		UtilComponent.SetActive(switchButton.SwitchObjectRoot, isEnabledSwitchButton);
		ViewCardData();
		UtilComponent.SetActive(objHideCharaImage, charaDetailDispOpt.isHideCharaImage);
		
		base.ViewActionInstantiate();
	}
	
	/// <summary>
	/// API発火
	/// </summary>
	private void ApiSetLockFlag(BaseDataView dataView)
	{
		// Nothing is sent while IsProcess returns true.
		if(IsProcess())
		{
			return;
		}
		if(userCharaData == null)
		{
			return;
		}
		
		string charaId = userCharaData.charaUniqueId;
		// The flag sent is the opposite of the current state: a locked character sends
		// RELEASE_LOCK, and an unlocked one sends SET_LOCK.
		int lockFlag = userCharaData.isLock ? RELEASE_LOCK : SET_LOCK;
		
		IDictionary<object, object> param = new Dictionary<object, object>
		{
			{"chara_id", charaId},
			{"lock_flg", lockFlag},
		};
		ApiAccess apiAccess;
		// Storage characters use the storage lock endpoint, and its callback reads charaStorage
		// instead of chara.
		if(userCharaData.isStorage)
		{
			apiAccess = new ApiAccess("card/storage/lock", param, ApiSuccessSetStorageLockFlag);
		}
		else
		{
			apiAccess = new ApiAccess("card/lock/index", param, ApiSuccessSetLockFlag);
		}
		
		AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Clear);
	}
	
	/// <summary>
	/// ロック情報をCacheにセット
	/// </summary>
	private void ApiSuccessSetLockFlag(Access access, AppData appData)
	{
		// Responsで Cache書き換わってるので
		userCharaData = Cache.user.chara[userCharaData.charaUniqueId];
		charaDetailDataView.UpdateLockInfo(userCharaData.isLock);
	}
	
	/// <summary>
	/// ロック情報をCacheにセット
	/// </summary>
	private void ApiSuccessSetStorageLockFlag(Access access, AppData appData)
	{
		// Responsで Cache書き換わってるので
		string id = Cache.user.charaStorage.Values.FirstOrDefault(e=>e.charaUniqueId == userCharaData.charaUniqueId).id;
		// The storage entry is found by matching charaUniqueId, and its id is used as the
		// charaStorage key. The view is updated only when that key is present.
		if(Cache.user.charaStorage.ContainsKey(id))
		{
			userCharaData = Cache.user.charaStorage[id];
			charaDetailDataView.UpdateLockInfo(userCharaData.isLock);
		}
	}
	
	/// <summary>
	/// ホーム設定ボタンが押されたときの処理
	/// </summary>
	public void OnSetHome(BaseDataView dataView)
	{
		if(IsProcess())
		{
			return;
		}
		
		// Characters in storage cannot be set as home, so a message is shown and no request is
		// sent.
		if(userCharaData.isStorage)
		{
			DialogManager.Show<MessageDialogController>()
				.SetMessage(MST_MESSAGE.CHARA.CANNOT_SET_HOME);
			return;
		}
		
		// The current home character is the favorite if the user still owns it; otherwise it is
		// the master entry for mainCenterCharaId.
		MstCharaData mstCharaData = Cache.mst.chara[Cache.user.param.mainCenterCharaId];
		if(Cache.user.chara.ContainsKey(Cache.user.param.favoriteCharaUniqueId))
		{
			mstCharaData = Cache.user.chara[Cache.user.param.favoriteCharaUniqueId].mstChara;
		}
		
		// When setting, the dialog names the current and the new character. When this character is
		// already home, it shows the reset text instead. Both cases confirm through the same
		// request.
		DialogManager
			.Show<ButtonStandardDialogController>()
			.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
			.SetMessage(
				!userCharaData.isSetHome?
					string.Format(MST_MESSAGE.CHARA.HOME_SET_CHARA, mstCharaData.name, userCharaData.mstChara.name):
					MST_MESSAGE.CHARA.HOME_RESET_CHARA
			)
			.SetDecideButton(
				MESSAGE_DEFINE.BUTTON.DONE,
				APP_DEFINE.SE_ID.DONE,
				_ => ApiSetHomeChara(userCharaData.charaUniqueId)
			);
	}
	
	/// <summary>
	/// ホーム設定通信
	/// </summary>
	private void ApiSetHomeChara(string charaId)
	{
		if(userCharaData == null)
		{
			return;
		}
		
		IDictionary<object, object> param = new Dictionary<object, object>
		{
			{"chara_unique_id", charaId},
			{"user_id", Cache.user.param.userId}
		};
		
		ApiAccess api = new ApiAccess("card/favorite/result", param,
			(serverAccess, resutData) =>
			{
				// The callback reloads the character from Cache.user.chara and refreshes the home
				// button from isSetHome.
				userCharaData = Cache.user.chara[userCharaData.charaUniqueId];
				charaDetailDataView.UpdateHomeSetButton(userCharaData.isSetHome);
			});
		
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Clear);
	}
}
