/*
 * Prepares and shows the login bonus dialog. It holds the bonus response and keeps an unclaimed
 * one in local storage. It queues the item images and character voice files the dialog needs, then
 * opens either the cycle dialog or the monthly dialog. When no data is held, OpenLoginBonus first
 * calls GetLoginBonusData, which fetches from the server, downloads resources through
 * ResourceDownloadSelf and ResourceDownload, and then reopens the dialog. onFinishedCallBack gets
 * true when the dialog's decide button is pressed, and false when the fetch or the download fails.
 */
using System;
using System.Collections.Generic;

// ログインボーナスを一括管理
public class LoginBonusModel {
	/// <summary>
	/// connect済のログインボーナスデータ
	/// </summary>
	public LoginBonusApiData loginBonusData;
	/// <summary>
	/// ログインボーナスの準備が終わった際に呼び出すための処理
	/// </summary>
	public System.Action<bool> onFinishedCallBack;

	/// <summary>
	/// Leaves loginBonusData null, so the first OpenLoginBonus call fetches the data from the
	/// server.
	/// </summary>
	public LoginBonusModel(System.Action<bool> onFinishedCallBack = null) {
		this.onFinishedCallBack = onFinishedCallBack;
	}

	public LoginBonusModel(LoginBonusApiData responseData, System.Action<bool> onFinishedCallBack = null) : this(onFinishedCallBack) {
		loginBonusData = responseData;

		// The saved copy is read before the write below, so the else branch sees what an earlier
		// run stored. An unreceived response is saved. A received response is replaced by the
		// saved copy when that copy is still unreceived, so a bonus that was not yet shown is
		// still shown.
		var savedResponse = Cache.kvsLocal.LoginBonusData;
		if (!loginBonusData.IsReceived) {
			Cache.kvsLocal.LoginBonusData = loginBonusData.GetAppData();
		} else {
			if (savedResponse != null) {
				var savedData = new LoginBonusApiData(savedResponse);
				if (!savedData.IsReceived) {
					this.loginBonusData = savedData;
				}
			}
		}
	}

	public virtual void OpenLoginBonus(bool doRecieve = true) {
		if (this.loginBonusData == null) {
			// Fetches, downloads resources, then calls this method again with the same doRecieve.
			// On failure the callback gets false and no dialog opens.
			GetLoginBonusData(() => OpenLoginBonus(doRecieve));
			return;
		}
		// The cycle dialog takes the whole data object, while the monthly dialog takes only the
		// month and the login count. In both cases the stored local copy is overwritten right
		// after the dialog is shown, before the user closes it.
		if (this.loginBonusData.IsCycleLoginBonus) {
			DialogManager.Show<CycleLoginBonusDialogController>(false)
				.SetData(this.loginBonusData, doRecieve)
				.SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, _ => onFinishedCallBack?.Invoke(true));
		} else {
			DialogManager.Show<LoginBonusDialogController>(false)
				.SetData(this.loginBonusData.Yyyymm, this.loginBonusData.LoginBonusCount, doRecieve)
				.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, _ => onFinishedCallBack?.Invoke(true));
		}
		// data clear
		Cache.kvsLocal.LoginBonusData = TreeData.Map;
	}

	protected virtual void GetLoginBonusData(System.Action onSuccessCB) {
		Dictionary <object, object> requestParams;
		requestParams = new Dictionary<object, object>{
				{"user_id" , Cache.user.param.userId}
		};
		// The success handler builds the data from the response's action node and passes
		// onSuccessCB on to the download step. A failed request reports false to
		// onFinishedCallBack.
		var ApiAccess = new ApiAccess("user/bonus/get_login_bonus", requestParams, (server, responseData) => {
			this.loginBonusData = new LoginBonusApiData(responseData["action"]);
			this.ResourceDownloadSelf(onSuccessCB);
		}, (access) => onFinishedCallBack?.Invoke(false));
		
        AppMgrs.access.AccessSet(ApiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	/// <summary>
	/// Creates a downloader whose completion runs onFinishedCB, lets ResourceDownload queue files
	/// into it, then shows the download dialog. The handler passed last reports false to
	/// onFinishedCallBack, so that path ends the flow without opening the bonus dialog.
	/// </summary>
	private void ResourceDownloadSelf(System.Action onFinishedCB) {
		var downloader = new ResourceDownLoad((_) => onFinishedCB());
		ResourceDownload(downloader);
		FileManager.Instance.ShowResourceDownloadDialog(
			downloader, APP_DEFINE.ACCESS.LOADER_TYPE.Download,
			null, () => onFinishedCallBack?.Invoke(false)
		);
	}

	// リソースをロードする準備
	public virtual void ResourceDownload(ResourceDownLoad resourceDownloader) {
		// A null downloader starts a self-contained download that opens the dialog when it ends.
		if (resourceDownloader == null) {
			this.ResourceDownloadSelf(() => this.OpenLoginBonus());
			return;
		}

		// -1 means no voice files are queued. The monthly branch leaves it at -1 when the master
		// list has no entry for the current login count.
		var voiceCharaProfileId = -1;
		if (this.loginBonusData.IsCycleLoginBonus) {
			// リソース準備
			if (this.loginBonusData.CycleLoginBonusDataList != null) {
				foreach(var cycleLoginBonusData in this.loginBonusData.CycleLoginBonusDataList) {
					// In cycle mode only entries that can still be received get their images
					// queued. The monthly branch queues every item of the month.
					if (!cycleLoginBonusData.CanRecieve) continue;
					GetItemResource(resourceDownloader, cycleLoginBonusData.itemData);
				}
			}

			voiceCharaProfileId = Cache.mst.cycleLoginBonusChara[this.loginBonusData.CycleLoginBonusCharaUniqueId].CharaProfileId;
		} else {
			// リソース準備
			foreach (var loginBonusData in Cache.mst.GetLoginBonus(this.loginBonusData.Yyyymm)) {
				GetItemResource(resourceDownloader, loginBonusData.Value);
			}

			var loginBonuList = Cache.mst.GetLoginBonus(this.loginBonusData.Yyyymm);
			if (loginBonuList.ContainsKey(this.loginBonusData.LoginBonusCount)) {
				var loginBonusTextId = loginBonuList[this.loginBonusData.LoginBonusCount].loginBonusTextId;
				var charaActorId = Cache.mst.GetLoginBonusText(loginBonusTextId).charaActorId;
				voiceCharaProfileId = Cache.mst.charaActor[charaActorId].charaProfileId;
			}
		}

		// Every voice file grouped under the login bonus element for that character is queued with
		// a temporary binding.
		if (voiceCharaProfileId != -1) {
			var groupinAcbFileName = Cache.mst.GetGroupingAcbList(APP_DEFINE.VOICE.GROUPING_ELEMENT.LOGIN_BOUNS,
				voiceCharaProfileId);
			foreach (var acbFileName in groupinAcbFileName) {
				resourceDownloader.AddAcb(acbFileName, AppCriAtom.BIND_TYPE.TEMP, true);
			}
		}
	}

	/// <summary>
	/// Queues one item's icon by drop type. Null items and item ids missing from the event or
	/// assist master tables are skipped, and a NONE image type queues nothing.
	/// </summary>
	protected virtual void GetItemResource(ResourceDownLoad resourceDownloader, ItemApiData itemData) {
		if (itemData == null) return;

		switch (itemData.dropType) {
		case APP_DEFINE.DROP_TYPE.EVENT_ITEM:
			if (Cache.mst.eventItem.ContainsKey(itemData.itemId)) {
				resourceDownloader.AddImage(Cache.mst.eventItem[itemData.itemId].imageUrl);
			}
			break;
		case APP_DEFINE.DROP_TYPE.ASSIST_ITEM:
			if (Cache.mst.assistItem.ContainsKey(itemData.itemId)) {
				resourceDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.ITEM_ASSIST_TYPE, Cache.mst.assistItem[itemData.itemId].itemType);
			}
			break;
		default:
			var imageType = itemData.IconImageType;
			if (imageType != APP_DEFINE.FILE.IMAGE_TYPE.NONE) {
				// The icon name is the format string for the image type, filled in with the item
				// id.
				string itemIcon = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[imageType], itemData.itemId);
				resourceDownloader.AddImage(itemIcon);
			}
			break;
		}
	}
}
