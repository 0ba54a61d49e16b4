/*
 * Builds the set of files a screen needs before it opens and hands them to the AccessKeeper base
 * for loading. Each Add method derives a file name from format tables or from master and user
 * cache data, picks a ResourceAccess subtype and the download-only flag from
 * isOnlyDownLoadSetting, and ends in AddResourceAccess. AddResourceAccess stores each file once in
 * accessList, keyed by FileName, and also groups it by resource type in resourceTypeList. Commit
 * then passes the collected entries to the base, so adds must come before it. The per-type groups
 * are read by WaitForReadBackground, ReadFileBackground and ExecuteCompleteAction, which poll
 * IsReading once per frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;

/// <summary>
/// 画面遷移前に必要な画像などを読み込む
/// </summary>
public class ResourceDownLoad : AccessKeeper
{
	//ResourceAccessの一覧
	private IDictionary<string, ResourceAccess> accessList = new Dictionary<string, ResourceAccess>();

	//FILE.RESOURCE_TYPE毎に、ResourceAccessの一覧を格納
	public IDictionary<APP_DEFINE.FILE.RESOURCE_TYPE, List<ResourceAccess>> resourceTypeList = new Dictionary<APP_DEFINE.FILE.RESOURCE_TYPE, List<ResourceAccess>>();

	//FILE.RESOURCE_TYPE毎に、ダウンロードのみにするかどうか
	private IDictionary<APP_DEFINE.FILE.RESOURCE_TYPE, bool> isOnlyDownLoadSetting = new Dictionary<APP_DEFINE.FILE.RESOURCE_TYPE, bool>()
	{
		{ APP_DEFINE.FILE.RESOURCE_TYPE.DB, false },
		{ APP_DEFINE.FILE.RESOURCE_TYPE.IMAGE, true },
		{ APP_DEFINE.FILE.RESOURCE_TYPE.UNITY_ASSET, true },
		{ APP_DEFINE.FILE.RESOURCE_TYPE.ATLAS_ZIP, false },
		{ APP_DEFINE.FILE.RESOURCE_TYPE.CRI_CPK, true },
		{ APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACF, true },
		{ APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACB, true },
		{ APP_DEFINE.FILE.RESOURCE_TYPE.CRI_USM, true },
		{ APP_DEFINE.FILE.RESOURCE_TYPE.MUSIC_JSON, true },
		{ APP_DEFINE.FILE.RESOURCE_TYPE.MUSIC_CLIP, true },
		{ APP_DEFINE.FILE.RESOURCE_TYPE.SCENARIO, true },
		{ APP_DEFINE.FILE.RESOURCE_TYPE.SCENARIO_CHARA, true },
		{ APP_DEFINE.FILE.RESOURCE_TYPE.CHARA_STORY, true },
		{ APP_DEFINE.FILE.RESOURCE_TYPE.RUNGAME_CONFIG, true },
		{ APP_DEFINE.FILE.RESOURCE_TYPE.AVATAR_TALK, true },
		{ APP_DEFINE.FILE.RESOURCE_TYPE.INFO, false },
	};

	//初期化時に、自動的に読み込むリソース
	public APP_DEFINE.FILE.RESOURCE_TYPE[] autoBindResourceTypes = new APP_DEFINE.FILE.RESOURCE_TYPE[]
	{
		APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACF,
		APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACB,
		APP_DEFINE.FILE.RESOURCE_TYPE.CRI_CPK
	};

	/// <summary>
	/// Forwards only the finish callback; the base receives null as its error callback.
	/// </summary>
	public ResourceDownLoad(Action<AccessKeeper> finishCallback = null) : base(finishCallback, null)
	{
		
	}

	/// <summary>
	/// Forwards both callbacks to the base unchanged.
	/// </summary>
	public ResourceDownLoad(Action<AccessKeeper> finishCallback, Action<Access> errorCallbackBase) : base(finishCallback, errorCallbackBase)
	{
		
	}

	/// <summary>
	/// Hands each collected access to the base through AddAccess, in dictionary enumeration order.
	/// Only the entries present when it runs are passed on, and a second call passes the same
	/// entries again.
	/// </summary>
	public IEnumerator Commit()
	{
		foreach(KeyValuePair<string, ResourceAccess> pair in accessList)
		{
			ResourceAccess item = pair.Value;
			AddAccess(item);
		}
		// Nothing is awaited, so a runner that steps this coroutine finishes it in its first step.
		yield break;
	}

	//リソース読み込み失敗時のエラーコールバック
	private void AccessErrorCallback(Access access)
	{
		// A set errorAction takes over completely, so neither the ACB skip rule nor the reboot
		// below applies; AddInfoJson sets it for the whole downloader.
		if (errorAction != null)
		{
			errorAction(access);
		}
		else
		{
			// Failed ACB cue sheets are neither cancelled nor followed by a reboot; the access is
			// just left as it is.
			if(!IsSkipResourseDownLoadError(access))
			{
				//エラーポップアップ表示＆ゲーム再起動
				AppMgrs.access.Cancel(access.LoaderType);
				// Runs only after the loader matching the failed access's LoaderType has been
				// cancelled.
				AppMgrs.app.Reboot();
			}
		}
	}

	//ACBファイルの読み込み時にエラーが出ても、ハンドリングしないもの
	public static bool IsSkipResourseDownLoadError(Access access)
	{
		// Callers must pass a ResourceAccess; with any other Access the as-cast gives null and
		// reading resourceType throws.
		ResourceAccess ra = access as ResourceAccess;
		// CRI_ACB is the only type that returns true; every other type falls through to false.
		switch(ra.resourceType)
		{
			case APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACB:
				return true;
		}
		return false;
	}

	//ダウンロードが必要なリソースの合計ファイルサイズと、ファイル数
	public void CalcDownloadSizeAndCount(out long size, out int count)
	{
		// Both outputs start at zero, so when every file already exists locally the result is size
		// 0 and count 0.
		size = 0;
		count = 0;
		foreach(KeyValuePair<string, ResourceAccess> pair in accessList)
		{
			// Only files missing from local storage are counted.
			if(!pair.Value.ExistsInLocal())
			{
				// The lookup uses the accessList key, which is the access's FileName. Files with
				// no cache entry add nothing: two missing files of 1200 and 800 bytes plus one
				// with no entry give size 2000 and count 2.
				ResourceFileData data = Cache.resource.GetResourceFileOne(pair.Key);
				if(data != null)
				{
					size += data.fileSize;
					count++;
				}
			}
		}
	}

	#region 共通のリソースの追加

	//リソースの追加
	private void AddResourceAccess(ResourceAccess access, bool isDownloadOnly = true, bool isReadFileBackground = true, Action<Access> errorCallback = null)
	{
		// Duplicate guard on FileName: the first registration wins, and later download-only,
		// background-read or error-callback options for the same file are dropped.
		if(accessList.ContainsKey(access.FileName))
		{
			return;
		}
		
		// Logs the tutorial step and the file name, tab-separated, under "dl_file". This runs
		// before the need check, so files rejected below are still logged.
		if(Cache.user.param.isActive)
		{
			AppDebug.LogFileMessage("dl_file", Cache.user.param.tutorialStep + "\t" + access.FileName);
		}
		

		// Files FileManager reports as not needed never enter either collection. They are not
		// downloaded, not counted by CalcDownloadSizeAndCount and not waited on by the
		// background-read helpers.
		if(!FileManager.Instance.IsNeedResource(access))
		{
			return;
		}
		
		access.IsDownloadOnly = isDownloadOnly;
		// The isReadFileBackground argument is stored in LoadNow.
		access.LoadNow = isReadFileBackground;
		// With no callback given, the access keeps the error action it was constructed with, such
		// as AccessErrorCallback.
		if (errorCallback != null)
		{
			access.AccessErrorAction = errorCallback;
		}
		// Added only after every check passes, under the same key that the duplicate test at the
		// top reads.
		accessList.Add(access.FileName, access);
		// The per-type list is created on first use, so types that were never added have no key
		// and the waiting helpers skip them.
		if(!resourceTypeList.ContainsKey(access.resourceType))	{ 	resourceTypeList.Add(access.resourceType, new List<ResourceAccess>());	}
		resourceTypeList[access.resourceType].Add(access);
	}

	//リソースの追加
	private ResourceAccess AddResource(APP_DEFINE.FILE.RESOURCE_TYPE resourceType, string fileName, bool isOnlyDownLoad = true, bool isReadFileBackground = true, bool isFullName = false)
	{
		// Always builds a new access with this class's error handler and returns it, even when
		// AddResourceAccess rejects it as a duplicate or unneeded file. In that case the returned
		// object is not in accessList.
		ResourceAccess access = new ResourceAccess(resourceType, fileName, null, AccessErrorCallback, false, isFullName);
		AddResourceAccess(access, isOnlyDownLoad, isReadFileBackground, null);
		return access;
	}

	#endregion

	#region FILE.RESOURCE_TYPE別の追加

	//画像の追加
	public void AddImage(APP_DEFINE.FILE.IMAGE_TYPE imageType, int id)
	{
		// The id fills the placeholder of the image type's name pattern before the string overload
		// checks for duplicates and registers the file.
		string fileName = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[imageType], id);
		AddImage(fileName);
	}

	//画像の追加
	public void AddImage(string fileName)
	{
		//既に追加済み
		string key = Path.Combine(APP_DEFINE.FILE.RESOURCE_DIRS[APP_DEFINE.FILE.RESOURCE_TYPE.IMAGE], fileName);
		// Tests the IMAGE directory path joined with the file name before an ImageAccess is
		// created. AddResourceAccess checks again on the access's own FileName.
		if(accessList.ContainsKey(key))
		{
			return;
		}
		// The ImageAccess receives the joined path as its file name.
		ResourceAccess access = new ImageAccess(key, null, AccessErrorCallback, false, true);
		// IMAGE is set to true in the table, so images are registered download-only.
		bool isOnlyDownLoad = isOnlyDownLoadSetting[APP_DEFINE.FILE.RESOURCE_TYPE.IMAGE];
		AddResourceAccess(access, isOnlyDownLoad, true);
	}
	
	//画像の追加
	public void AddImageWithType(APP_DEFINE.FILE.IMAGE_TYPE imageType)
	{
		// Passes the name pattern itself as the file name without string.Format, so no id is
		// filled in.
		AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[imageType]);
	}
	
	//画像の追加
	public void AddCharaImage(APP_DEFINE.FILE.IMAGE_TYPE imageType, int charaId, bool isSecret)
	{
		// The image type is first passed through APP_DEFINE.CARD.ConvertCharaImageType together
		// with isSecret, and the pattern of the resulting type is filled with charaId.
		string fileName = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.CARD.ConvertCharaImageType(imageType, isSecret)], charaId);
		AddImage(fileName);
	}
	
	//音源ファイルの追加
	public void AddAudioClip(string fileName, bool isStreaming = true)
	{
		// The streaming flag goes to AudioAccess; the download-only flag comes from the MUSIC_CLIP
		// entry.
		ResourceAccess access = new AudioAccess(fileName, null, AccessErrorCallback, isStreaming);
		bool isOnlyDownLoad = isOnlyDownLoadSetting[APP_DEFINE.FILE.RESOURCE_TYPE.MUSIC_CLIP];
		AddResourceAccess(access, isOnlyDownLoad, true);
	}
	
	//DB
	public void AddDbAccess(AppSqlite appSqlite)
	{
		// DB is false in the table, so the database access is not download-only. It is built with
		// null callbacks, and background read takes its default of true.
		bool isOnlyDownLoad = isOnlyDownLoadSetting[APP_DEFINE.FILE.RESOURCE_TYPE.DB];
		DbAccess access = new DbAccess(appSqlite, null, null);
		AddResourceAccess(access, isOnlyDownLoad);
	}

	//Unityアセット
	public void AddUnityAsset(string fileName)
	{
		bool isOnlyDownLoad = isOnlyDownLoadSetting[APP_DEFINE.FILE.RESOURCE_TYPE.UNITY_ASSET];
		AddResource(APP_DEFINE.FILE.RESOURCE_TYPE.UNITY_ASSET, fileName, isOnlyDownLoad, true);
	}
	
	//音ゲー譜面JSON
	public void AddMusicJson(int musicId, int elementScoreIndex)
	{
		// musicId and elementScoreIndex fill the two placeholders of the score name pattern.
		string fileName = string.Format(APP_DEFINE.FILE.FORMAT_MUSIC_SCORE_NAME, musicId, elementScoreIndex);
		AddMusicJson(fileName);
	}
	
	//音ゲー譜面JSON
	public void AddMusicJson(string fileName)
	{
		bool isOnlyDownLoad = isOnlyDownLoadSetting[APP_DEFINE.FILE.RESOURCE_TYPE.MUSIC_JSON];
		AddResource(APP_DEFINE.FILE.RESOURCE_TYPE.MUSIC_JSON, fileName, isOnlyDownLoad, true);
	}

	//音声CueSheet
	public void AddAcb(string fileName, AppCriAtom.BIND_TYPE bindType = AppCriAtom.BIND_TYPE.TEMP, bool isReadFileBackground = true)
	{
		bool isOnlyDownLoad = isOnlyDownLoadSetting[APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACB];
		// Binds with the given bindType (TEMP by default); a failure is ignored by
		// AccessErrorCallback because IsSkipResourseDownLoadError returns true for ACB.
		ResourceAccess access = new CriAcbAccess(fileName, null, AccessErrorCallback, bindType);
		AddResourceAccess(access, isOnlyDownLoad, isReadFileBackground);
	}
	
	//CPKファイル
	public void AddCpk(string fileName, CriFileManager.BIND_TYPE bindType = CriFileManager.BIND_TYPE.TEMP, bool isReadFileBackground = true)
	{
		bool isOnlyDownLoad = isOnlyDownLoadSetting[APP_DEFINE.FILE.RESOURCE_TYPE.CRI_CPK];
		// Same flow as AddAcb, but the binding type comes from CriFileManager rather than
		// AppCriAtom.
		ResourceAccess access = new CriCpkAccess(fileName, null, AccessErrorCallback, bindType);
		AddResourceAccess(access, isOnlyDownLoad, isReadFileBackground);
	}

	//動画
	public void AddUsm(string fileName)
	{
		bool isOnlyDownLoad = isOnlyDownLoadSetting[APP_DEFINE.FILE.RESOURCE_TYPE.CRI_USM];
		AddResource(APP_DEFINE.FILE.RESOURCE_TYPE.CRI_USM, fileName, isOnlyDownLoad, true);
	}

	#endregion

	#region 各機能でアセットを読み込む際に、様々なパターンの画像/音楽などのファイル名を追加

	/// <summary>
	/// アイテム画像の追加
	/// </summary>
	/// <param name="itemType"></param>
	/// <param name="itemId"></param>
	/// <param name="dropType"></param>
	public void AddItemImage(int itemType = 0, int itemId = 0, APP_DEFINE.DROP_TYPE dropType = APP_DEFINE.DROP_TYPE.NONE)
	{
		// Returns without adding anything when neither an item type nor a drop type is given.
		if(itemType == 0 && dropType == APP_DEFINE.DROP_TYPE.NONE)
		{
			return;
		}

		APP_DEFINE.FILE.IMAGE_TYPE imageType = APP_DEFINE.FILE.IMAGE_TYPE.NONE;
		if(itemType != 0)
		{
			// A nonzero itemType overrides the dropType argument. Enum.ToObject accepts any int,
			// and a value with no matching case simply adds nothing.
			dropType = (APP_DEFINE.DROP_TYPE)Enum.ToObject(typeof(APP_DEFINE.DROP_TYPE), itemType);
		}
		string fileName = string.Empty;
		// Most cases only choose an image type. EVENT_ITEM takes the master data's imageUrl
		// instead, and unmatched types leave imageType NONE and fileName empty.
		switch (dropType)
		{
			case APP_DEFINE.DROP_TYPE.CHARA:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S;
				break;
			case APP_DEFINE.DROP_TYPE.SECRET_CHARA:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_ICON_S;
				break;
			case APP_DEFINE.DROP_TYPE.ITEM:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_S;
				break;
			case APP_DEFINE.DROP_TYPE.AROUSAL_ITEM:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_AROUSAL;
				break;
			case APP_DEFINE.DROP_TYPE.GACHA_PT:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GACHA_PT;
				break;
			case APP_DEFINE.DROP_TYPE.FREE_PAID_COIN:
				// FREE_PAID_COIN and PAID_COIN share the same icon.
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_MELODYSTAR;
				break;
			case APP_DEFINE.DROP_TYPE.PAID_COIN:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_MELODYSTAR;
				break;
			case APP_DEFINE.DROP_TYPE.GAME_COIN:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GAME_COIN;
				break;
			case APP_DEFINE.DROP_TYPE.GACHA_TICKET:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GACHA_TICKET;
				break;
			case APP_DEFINE.DROP_TYPE.EVENT_POINT:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_EVENT_POINT;
				break;
			case APP_DEFINE.DROP_TYPE.EVENT_CONSUME_POINT:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_EVENT_CONSUME_POINT;
				break;
			case APP_DEFINE.DROP_TYPE.SCOUT_POINT:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.SCOUT_POINT_ICON;
				break;
			case APP_DEFINE.DROP_TYPE.UR_OVERLIMIT_ITEM:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_UR_OVERLIMIT;
				break;
			case APP_DEFINE.DROP_TYPE.PINS:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.PINS_ICON;
				break;
			case APP_DEFINE.DROP_TYPE.CURE_ITEM:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_CURE;
				break;
			case APP_DEFINE.DROP_TYPE.STILL:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.STILL_ICON;
				break;

			case APP_DEFINE.DROP_TYPE.HALL_AVATAR:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.HALL_COSUTUME_ICON;
				break;

			case APP_DEFINE.DROP_TYPE.HALL_ORNAMENT:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_ITEM_ICON;
				break;

			case APP_DEFINE.DROP_TYPE.AVATAR_MOTION:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.HALL_MOTION;
				break;

			case APP_DEFINE.DROP_TYPE.EVENT_ITEM:
				// Reads the master eventItem entry by itemId without first checking that the id
				// exists.
				fileName = Cache.mst.eventItem[itemId].imageUrl;
				break;

			case APP_DEFINE.DROP_TYPE.HALL_COIN:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_HALL_COIN;
				break;

			case APP_DEFINE.DROP_TYPE.PUDDING_ITEM:
				imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_PUDDING;
				break;


		}
		//ファイル指定
		if (imageType != APP_DEFINE.FILE.IMAGE_TYPE.NONE)
		{
			// itemId fills the chosen pattern. EVENT_ITEM never reaches this, because its
			// imageType stays NONE.
			fileName = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[imageType], itemId);
		}
		//画像追加
		if (!string.IsNullOrEmpty(fileName))
		{
			// Only a non-empty name is registered, which covers the unmatched and
			// EVENT_ITEM-without-URL cases.
			AddImage(fileName);
		}
	}

	//キャラストーリー画像の追加
	public void AddCharaScenario(int charaStyleId)
	{
		// The argument fills the placeholder of the scenario chara pattern; AddCharaScenarioData
		// passes sceneEpisodeId values here.
		string fileName = string.Format(APP_DEFINE.FILE.FORMAT_SCENARIO_CHARA_NAME, charaStyleId);
		bool isOnlyDownLoad = isOnlyDownLoadSetting[APP_DEFINE.FILE.RESOURCE_TYPE.SCENARIO_CHARA];
		AddResource(APP_DEFINE.FILE.RESOURCE_TYPE.SCENARIO_CHARA, fileName, isOnlyDownLoad, true);
	}
	
	//JSONファイルの追加
	public void AddInfoJson(APP_DEFINE.FILE.RESOURCE_TYPE type, string fileName, int infoVersion, Action<ResourceAccess, byte[]> success, Action<Access> error)
	{
		// Sets errorAction for the whole downloader. From then on AccessErrorCallback sends every
		// failure, ACB ones included, to this action instead of the reboot path.
		this.errorAction = error;
		// Built without its own error callback; AddResourceAccess then attaches errorAction when
		// it is not null.
		ResourceAccess access = new InfoJsonAccess(type, fileName, infoVersion, success, null, false);
		// The type must be one of the table's keys, otherwise the Dictionary indexer throws
		// KeyNotFoundException.
		AddResourceAccess(access, isOnlyDownLoadSetting[type], true, errorAction);
	}
	
	//RunGameの設定ファイル追加
	public void AddRunGameConfig()
	{
		bool isOnlyDownLoad = isOnlyDownLoadSetting[APP_DEFINE.FILE.RESOURCE_TYPE.RUNGAME_CONFIG];
		// Registers two fixed RUNGAME_CONFIG files, the map and the config, each with the same
		// flags.
		AddResource(APP_DEFINE.FILE.RESOURCE_TYPE.RUNGAME_CONFIG, APP_DEFINE.FILE.RUN_GAME_MAP_NAME, isOnlyDownLoad, true);
		AddResource(APP_DEFINE.FILE.RESOURCE_TYPE.RUNGAME_CONFIG, APP_DEFINE.FILE.RUN_GAME_CONFIG_NAME, isOnlyDownLoad, true);
	}
	
	//起動に必要は画像、音楽を取得
	public void AddMustFiles()
	{
		foreach(var data in Cache.resource.fileMustList)
		{
			// Directories are stripped for the ACF, ACB and CPK accesses. The default case instead
			// passes the full data.fileName with isFullName set.
			string fileName = Path.GetFileName(data.fileName);
			// The lookup happens before the switch, so every resource type in the must list has to
			// be in the table, even types handled through AddAcb or AddCpk.
			bool isOnlyDownLoad = isOnlyDownLoadSetting[data.resourceType];
			switch(data.resourceType)
			{
			case APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACF:
				// ACF files are handled only here and use this class's error handler, with
				// background read at its default of true.
				ResourceAccess criAcfAccess = new CriAcfAccess(fileName, null, AccessErrorCallback);
				AddResourceAccess(criAcfAccess, isOnlyDownLoad);
				break;
			case APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACB:
				// Startup ACB and CPK files bind to MAIN_SCENE rather than the TEMP default used
				// elsewhere.
				AddAcb(fileName, AppCriAtom.BIND_TYPE.MAIN_SCENE);
				break;
			case APP_DEFINE.FILE.RESOURCE_TYPE.CRI_CPK:
				AddCpk(fileName, CriFileManager.BIND_TYPE.MAIN_SCENE);
				break;
			default:
				AddResource(data.resourceType, data.fileName, isOnlyDownLoad, true, true);
				break;
			}
		}
	}

	public void AddFileList(List<ResourceFileData> fileList, bool isPre = false)
	{
		foreach (var data in fileList)
		{
			// Skips files whose latest version FileManager already finds under TEMP_PATH.
			if (FileManager.Instance.HasLatestFile(APP_DEFINE.FILE.TEMP_PATH, data.fileName, false))
			{
				continue;
			}
			// Ignores isOnlyDownLoadSetting: always download-only, no background read, full-name
			// path.
			ResourceAccess access = AddResource(data.resourceType, data.fileName, true, false, true);
			// Applies to the returned object, which is not in accessList when AddResourceAccess
			// rejected it.
			access.IsMemoryCache = false;
			if (isPre)
			{
				// In pre mode a failure cancels only that access, through the captured loop
				// variable, instead of going through AccessErrorCallback.
				access.AccessErrorAction = (_accees) => { access.Cancel(true); };
			}
		}
	}

	#endregion


	#region プレ取得系

	/// <summary>
	/// バックグラウンド読み込み完了後に完了処理を実行
	/// </summary>
	public override void ExecuteCompleteAction()
	{
		// Delays the base completion until no registered ACF, ACB or CPK access is still reading.
		// Unity runs a started coroutine up to its first yield right away, so with nothing reading
		// the base completion runs inside this call.
		AppMgrs.scene.StartCoroutine(WaitForReadBackground(autoBindResourceTypes, () => base.ExecuteCompleteAction()));
	}

	//バックグラウンドでの読み込みが終わるまでブロック
	public IEnumerator WaitForReadBackground(APP_DEFINE.FILE.RESOURCE_TYPE[] resourceTypes, Action cb = null)
	{
		// Types are checked in array order and accesses in registration order. Types with no
		// registered access are skipped.
		foreach(var r in resourceTypes)
		{
			if(!resourceTypeList.ContainsKey(r))
			{
				continue;
			}
			
			foreach(var access in resourceTypeList[r])
			{
				// Polls once per frame with no timeout, so an access whose IsReading never clears
				// keeps the callback from running.
				while(access.IsReading){yield return null;}
			}
		}
		
		if(cb != null)
		{
			cb.Invoke();
		}
		yield break;
	}
	
	//バックグラウンドでの読み込み
	public static IEnumerator ReadFileBackground(ResourceDownLoad dl, APP_DEFINE.FILE.RESOURCE_TYPE resourceType)
	{
		// Static, so the downloader is passed in; it ends at once if no access of this type was
		// registered.
		if(!dl.resourceTypeList.ContainsKey(resourceType))
		{
			yield break;
		}
		
		foreach(ResourceAccess access in dl.resourceTypeList[resourceType])
		{
			// Files of one type are read one after another: each Read is waited out frame by frame
			// before the next starts.
			access.Read();
			while(access.IsReading){yield return null;}
		}
		yield break;
	}

	#endregion
	#region 画面ごとに必要な画像をまとめて登録（画面遷移ごとの細かい処理はScreenController等に記述）

	/// <summary>
	/// ホーム画面に必要なファイル
	/// </summary>
	public void AddHomeUseImage(AppData actionData)
	{
		//バナー関連
		AddInfoImage(APP_DEFINE.FILE.IMAGE_TYPE.BANNER_INFO);
		// Banner images from both topic and info lists may overlap; AddImage's duplicate check
		// absorbs repeats.
		AddInfoALLImage();
		
		//キャラストーリー画像
		AddCharaScenarioData();
		// Reward items come from the monthly login bonus when "yyyymm" is present, otherwise from
		// the cycle login bonus; the two are never combined.
		List<ItemApiData> itemApiDataList = new List<ItemApiData>();
		if(actionData.ContainsKey("yyyymm"))
		{
			//ログインボーナス画像
			IDictionary<int, MstLoginBonusData> list = Cache.mst.GetLoginBonus((string)actionData["yyyymm"]);
			foreach (var pair in list)
			{
				pair.Value.itemDataList.Foreach(itemApiDataList.Add);
			}
		}
		else if(actionData.ContainsKey("cycle_login_bonus_id"))
		{
			// The cycle id is cast straight from actionData, and its master entry supplies the
			// item group id that the next line filters on.
			int targetId = Cache.mst.cycleLoginBonus[(int)actionData["cycle_login_bonus_id"]].CycleLoginBonusItemId;
			Cache.mst.cycleLoginBonusItem.Values.Where(e => e.CycleLoginBonusItemId == targetId).Foreach(m => itemApiDataList.Add(m.ItemData));
		}

		foreach (var data in itemApiDataList)
		{
			APP_DEFINE.FILE.IMAGE_TYPE imageType = APP_DEFINE.FILE.IMAGE_TYPE.NONE;
			// Similar to the mapping in AddItemImage, but HOME_CUSTOM_BG and ASSIST_ITEM are added
			// here. Types such as EVENT_POINT, SCOUT_POINT or HALL_COIN add nothing.
			switch (data.dropType)
			{
				case APP_DEFINE.DROP_TYPE.CHARA:
					imageType = APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S; break;
				case APP_DEFINE.DROP_TYPE.SECRET_CHARA:
					imageType = APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_ICON_S;break;
				case APP_DEFINE.DROP_TYPE.ITEM:
					imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_S; break;
				case APP_DEFINE.DROP_TYPE.AROUSAL_ITEM:
					imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_AROUSAL; break;
				case APP_DEFINE.DROP_TYPE.GACHA_PT:
					imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GACHA_PT; break;
				case APP_DEFINE.DROP_TYPE.PAID_COIN:
				case APP_DEFINE.DROP_TYPE.FREE_PAID_COIN:
					imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_MELODYSTAR; break;
				case APP_DEFINE.DROP_TYPE.GAME_COIN:
					imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GAME_COIN; break;
				case APP_DEFINE.DROP_TYPE.GACHA_TICKET:
					imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GACHA_TICKET; break;
				case APP_DEFINE.DROP_TYPE.UR_OVERLIMIT_ITEM:
					imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_UR_OVERLIMIT; break;
				case APP_DEFINE.DROP_TYPE.PINS:
					imageType = APP_DEFINE.FILE.IMAGE_TYPE.PINS_ICON; break;
				case APP_DEFINE.DROP_TYPE.CURE_ITEM:
					imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_CURE; break;
				case APP_DEFINE.DROP_TYPE.STILL:
					imageType = APP_DEFINE.FILE.IMAGE_TYPE.STILL_ICON; break;
				case APP_DEFINE.DROP_TYPE.HOME_CUSTOM_BG:
					imageType = APP_DEFINE.FILE.IMAGE_TYPE.HOME_CUSTOM_BG_S; break;

				case APP_DEFINE.DROP_TYPE.HALL_AVATAR:
					imageType = APP_DEFINE.FILE.IMAGE_TYPE.HALL_COSUTUME_ICON; break;

				case APP_DEFINE.DROP_TYPE.HALL_ORNAMENT:
					imageType = APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_ITEM_ICON; break;
				case APP_DEFINE.DROP_TYPE.EVENT_ITEM:
					// Unlike AddItemImage, this checks that the event item exists before using its
					// imageUrl; imageType stays NONE, so the generic add below is skipped.
					if (Cache.mst.eventItem.ContainsKey(data.itemId))
					{
						AddImage(Cache.mst.eventItem[data.itemId].imageUrl);
					}
					break;

				case APP_DEFINE.DROP_TYPE.ASSIST_ITEM:
					imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_ASSIST_ON; break;
				case APP_DEFINE.DROP_TYPE.PUDDING_ITEM:
					imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_PUDDING; break;

			}

			if (imageType != APP_DEFINE.FILE.IMAGE_TYPE.NONE)
			{
				string fileName = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[imageType], data.itemId);
				AddImage(fileName);
			}
		}

		// ログインボーナス画像
		if (actionData.ContainsKey("sub_login_bonus_data"))
		{
			// Keys are string ids parsed to int for the master sub login bonus lookup.
			foreach(KeyValuePair<object, object> pair in actionData["sub_login_bonus_data"])
			{
				int abId = Cache.mst.subLoginBonus[int.Parse((string)pair.Key)].AssetsBundleId;
				// A key "7" whose AssetsBundleId is 1 adds only the bundle formatted with 1. With
				// AssetsBundleId 3, it adds the image formatted with 7 plus the bundle formatted
				// with 3.
				if (abId >= 2)
				{
					AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.SUB_LOGIN_BONUS], int.Parse((string)pair.Key)));
				}
				AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.SUB_LOGIN_BONUS, abId));
			}
		}
	}

	/// <summary>
	/// ユーザーが所持してるキャラリストを基に表示されるキャラ画像リストを登録
	/// </summary>
	/// <param name="userCharaData"></param>
	public void AddCharaCardImage(UserCharaData userCharaData)
	{
		int charaId = userCharaData.mstChara.charaId;
		int rare = userCharaData.mstChara.rareId;
		int attribute = userCharaData.mstChara.mainAttributeId;
		// With maxArousalCount 3, an arousalCount of 3 gives 1 and 2 gives 0.
		int arousalFlag = (userCharaData.mstCharaStyle.maxArousalCount != userCharaData.arousalCount) ? 0 : 1;	//覚醒が最大の場合は1

		AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.CARD.ConvertCharaImageType(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_M, userCharaData.isSecret)], charaId));
		// Rarity 4 and above gets no background image; the frame below is added for every rarity.
		if(rare < 4)
		{
			AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.CARD.ConvertCharaImageType(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_BG, userCharaData.isSecret)], rare, attribute));
		}
		// The frame pattern takes rarity and arousal flag, so a rarity-3 card at max arousal
		// formats with 3 and 1.
		AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.CARD.ConvertCharaImageType(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_FRAME, userCharaData.isSecret)], rare, arousalFlag));
	}

	/// <summary>
	/// ユーザーが持ってるキャラストリの画像を登録
	/// </summary>
	public void AddCharaScenarioData()
	{
		// Collects distinct sceneEpisodeId values across all of the user's charas so each episode
		// is requested once.
		List<int> list = new List<int>();

		foreach(var pair in Cache.user.chara)
		{
			int charaStyleId = pair.Value.mstCharaStyle.charaStyleId;
			foreach(var episode in Cache.mst.GetCharaEpisode(charaStyleId))
			{
				if(!list.Contains(episode.Value.sceneEpisodeId))
				{
					list.Add(episode.Value.sceneEpisodeId);
				}
			}
		}
		for(int i = 0;i < list.Count;i++)
		{
			AddCharaScenario(list[i]);
		}
	}

	/// <summary>
	/// 全キャラ画像を登録（ギャラリー用）
	/// </summary>
	public void AddAllChara(APP_DEFINE.FILE.IMAGE_TYPE imageType)
	{
		IDictionary<int, MstCharaData> list = Cache.mst.chara;
		foreach(var pair in list)
		{
			int charaId = pair.Value.charaId;
			AddImage(imageType, charaId);
		}
	}

    // ギャラリーで必要なキャラ画像を登録
    public void AddGalleryAllChara(APP_DEFINE.FILE.IMAGE_TYPE imageType, Dictionary<int, Dictionary<bool, GalleryCharaListController.CHARA_STATUS>> dropCharaList)
    {
        // Outer keys are chara ids, and the inner bool keys are passed as isSecret to
        // ConvertCharaImageType. For {12: {false: open, true: LOCK}}, only the non-secret image of
        // 12 is added.
        foreach (var pair in dropCharaList)
        {
            var cardDic = pair.Value;
            foreach (var card in cardDic)
            {
                if (card.Value == GalleryCharaListController.CHARA_STATUS.LOCK)
                {
                    continue;
                }
                AddImage(APP_DEFINE.CARD.ConvertCharaImageType(imageType, card.Key), pair.Key);
            }
        }
    }

	/// <summary>
	/// プロフィール背景取得
	/// </summary>
	public void AddProfileBackImage()
	{
		// Adds one profile background per master team, keyed by team_id.
		foreach (var pair in Cache.mst.team)
		{
			MstTeamData mstTeamData = pair.Value;
			AddImage(APP_DEFINE.FILE.IMAGE_TYPE.PROFILE_BACK, mstTeamData.team_id);
		}
	}

	/// <summary>
	/// キャラエンディング画像を取得
	/// </summary>
	public void AddCharaEndingImage(int charaProfileId)
	{
		AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ENDING], charaProfileId));
	}

	/// <summary>
	/// タイトル画像を取得
	/// </summary>
	public void AddTitleImage(int titleId)
	{
		List<string> list = new List<string>();
		// Each title id needs both its normal and its blurred image.
		list.Add(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.TITLE], titleId));
		list.Add(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.TITLE_BLUR], titleId));
		foreach(string v in list)
		{
			AddImage(v);
		}

	}
	//index画像
	public void AddInfoImage(APP_DEFINE.FILE.IMAGE_TYPE imageType)
	{
		List<int> bannerIndexIdList = new List<int>();
		foreach (var pair in Cache.sysinfo.infoTopicData)
		{
			SysInfoData data = pair.Value;
			if (Cache.sysinfo.infoBanner.ContainsKey(data.infoId))
			{
				SysInfoBannerData bannerData = Cache.sysinfo.infoBanner[data.infoId];
				// Keeps topics that are open now and have infoType and bannerId above 0, then
				// collects the banner entry's bannerId without repeats.
				if (AppDateTime.IsWithIn(data.openDate, data.closeDate)
				    && data.infoType > 0 && data.bannerId > 0
				    )
				{
					if (bannerIndexIdList.Contains(bannerData.bannerId) == false)
						bannerIndexIdList.Add(bannerData.bannerId);
				}

			}
		}

		for (int i = 0; i < bannerIndexIdList.Count; i++)
		{
			// Each collected id fills the pattern of the image type passed in.
			AddImage(imageType, bannerIndexIdList[i]);
		}
	}
	//ALL画像
	public void AddInfoALLImage()
	{
		List<int> bannerAllIdList = new List<int>();
		foreach (var pair in Cache.sysinfo.infoData)
		{
			SysInfoData data = pair.Value;

			// Same open-window and positive-id filter as AddInfoImage, applied to every info entry
			// rather than only topics.
			if (AppDateTime.IsWithIn(data.openDate, data.closeDate)
				&& data.infoType > 0 && data.bannerId > 0
				)
			{
				if (bannerAllIdList.Contains(data.bannerId) == false)
				{
					AddImage(APP_DEFINE.FILE.IMAGE_TYPE.BANNER_INFO, data.bannerId);

					// Detail ids are strings parsed as invariant-culture floats and truncated, so
					// "3.0" gives 3 and "2.9" gives 2. A null or non-numeric string makes
					// float.Parse throw.
					int image1 = (int)float.Parse(data.detailImgId1, CultureInfo.InvariantCulture);
					int image2 = (int)float.Parse(data.detailImgId2, CultureInfo.InvariantCulture);
					int image3 = (int)float.Parse(data.detailImgId3, CultureInfo.InvariantCulture);
					// Detail ids of 0 or less mean no image.
					if (image1 > 0) AddImage(APP_DEFINE.FILE.IMAGE_TYPE.BANNER_DETAIL, image1);
					if (image2 > 0) AddImage(APP_DEFINE.FILE.IMAGE_TYPE.BANNER_DETAIL, image2);
					if (image3 > 0) AddImage(APP_DEFINE.FILE.IMAGE_TYPE.BANNER_DETAIL, image3);

				}
			}
		}
	}

	/// <summary>
	/// ハイライトアイテム画像
	/// </summary>
	public void AddArousalItemImage()
	{
		// Adds one image per master arousal item, with no check of what the user owns.
		foreach(var pair in Cache.mst.arousalItem)
		{
			MstArousalItemData data = pair.Value;
			AddImage(APP_DEFINE.FILE.IMAGE_TYPE.ITEM_AROUSAL, data.itemId);
		}
	}

	/// <summary>
	/// 限界突破アイテム画像
	/// </summary>
	public void AddOverlimitItemImage()
	{
		foreach (var pair in Cache.mst.overlimitItem)
		{
			MstOverLimitItemData data = pair.Value;
			AddImage(APP_DEFINE.FILE.IMAGE_TYPE.ITEM_UR_OVERLIMIT, data.itemId);
		}
	}
	/// <summary>
	/// ガチャトップの画像を取得
	/// </summary>
	/// <param name="gachaGroupId"></param>
	public void AddGachaGroupImage(int gachaGroupId)
	{
		AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_SCREEN_GROUP], gachaGroupId));
	}

	/// <summary>
	/// ガチャ演出画像
	/// </summary>
	public void AddGachaResultImage(MstCharaData charaData, bool isSecret)
	{
		int charaId = charaData.charaId;
		int teamId = charaData.teamId;
		int attribute = charaData.mainAttributeId;
		// With charaType 1 only BG_MAIN uses the attribute, the others format with 0, and a screen
		// title is added. For teamId 2 and attribute 3, BG_MAIN gets (2, 3) and BG_SUB gets (2,
		// 0).
		if (charaData.mstProfile.charaType == 1)
		{
			AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_BG_MAIN], teamId, attribute));
			AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_BG_SUB], teamId, 0));
			AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_ICON_MAIN], teamId, 0));
			AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_ICON_SUB], teamId, 0));
			AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_NAME_BG_MAIN], teamId, 0));
			AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_NAME_BG_SUB], teamId, 0));
			AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_SCREEN_TITLE], teamId));
		}
		else
		{
			AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_BG_MAIN], teamId, attribute));
			AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_BG_SUB], teamId, attribute));
			AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_ICON_MAIN], teamId, attribute));
			AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_ICON_SUB], teamId, attribute));
			AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_NAME_BG_MAIN], teamId, attribute));
			AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_NAME_BG_SUB], teamId, attribute));
		}
		// Both branches end with the chara's full, medium card and small icon images, each
		// converted for isSecret.
		AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.CARD.ConvertCharaImageType(APP_DEFINE.FILE.IMAGE_TYPE.CHARA, isSecret)], charaId));
		AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.CARD.ConvertCharaImageType(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_M, isSecret)], charaId));
		AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.CARD.ConvertCharaImageType(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S, isSecret)], charaId));

		// Adds every cue sheet the master data lists for this chara, each with the default TEMP
		// binding.
		Cache.mst.GetGachaAcbList(charaData).ForEach((fileName) => AddAcb(fileName));
	}

	/// <summary>
	/// イベントで必要な画像
	/// </summary>
	public void AddEventImage(int eventId, int cardId, List<APP_DEFINE.FILE.EVENT.IMAGE_TYPE> imageTypeList)
	{

		foreach(var type in imageTypeList)
		{
			// 画像取得
			// 汎用的に使えるもの
			string format = APP_DEFINE.FILE.EVENT.IMAGE_PATHS[type];
			// Each requested event image type has its path pattern filled with eventId.
			AddImage(string.Format(string.Format(format, eventId)));
		}
		//報酬欄画像
		if(Cache.mst.eventBingoItemList.ContainsKey(cardId))
		{
			IDictionary<int, MstEventBingoListData> list = Cache.mst.eventBingoItemList[cardId];
			foreach(KeyValuePair<int, MstEventBingoListData> pair in list)
			{
				MstEventBingoListData data = pair.Value;
				// Only chara rewards add images, card and music art, plain or secret; other reward
				// types add nothing here.
				switch(data.dropType)
				{
					case APP_DEFINE.DROP_TYPE.CHARA:
						AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA, data.itemId);
						AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_MUSIC, data.itemId);
						break;
					case APP_DEFINE.DROP_TYPE.SECRET_CHARA:
						AddImage(APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA, data.itemId);
						AddImage(APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_MUSIC, data.itemId);
						break;
				}
			}

		}
		
		if(Cache.mst.eventBingoCard.ContainsKey(eventId))
		{
			List<int> temp = new List<int>();
			IDictionary<int, MstEventBingoCardData> list = Cache.mst.eventBingoCard[eventId];
			
			foreach(KeyValuePair<int, MstEventBingoCardData> pair in list)
			{
				//地味に20個画像を読み込むので画像をソート順で判断
				int sortNum = pair.Value.sortNum;
				// One name-tag image per distinct sortNum: entries with sortNum 1, 1 and 2 add two
				// images, formatted with (eventId, 1) and (eventId, 2).
				if(temp.Contains(sortNum))
					continue;
				
				string fileName = string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.BINGO_BOARD_NAME_TAG], eventId, sortNum);
				AddImage(fileName);
				temp.Add(sortNum);
			}
		}

		foreach (var pair in Cache.mst.eventItem)
		{
			// Adds the image of every master event item that belongs to this event.
			if (pair.Value.eventId == eventId)
			{
				AddImage(pair.Value.imageUrl);
			}
		}

	}
	
	/// <summary>
	/// ADV音声
	/// </summary>
	/// <param name="sceneId"></param>
	public void AddAdvAcb(int sceneId)
	{
		string fileName = string.Format(APP_DEFINE.FILE.FORMAT_ACB_VOICE, sceneId);
		AddAcb(fileName);
	}

	/// <summary>
	/// キャラストーリー音声
	/// </summary>
	/// <param name="sceneId"></param>
	public void AddCharaStoryAcb(int sceneId)
	{
		string fileName = string.Format(APP_DEFINE.FILE.FORMAT_ACB_TV_VOICE, sceneId);
		AddAcb(fileName);
	}

	/// <summary>
	/// ADVキャラのCPK
	/// </summary>
	/// <param name="charaActorList"></param>
	public void AddAdvCpk(List<MstCharaActorData> charaActorList)
	{
		foreach (MstCharaActorData data in charaActorList)
		{
			AddAdvCpk(data);
		}
	}

	/// <summary>
	/// ADVキャラのCPK
	/// </summary>
	/// <param name="charaActor"></param>
	public void AddAdvCpk(MstCharaActorData charaActor)
	{
		// A null actor is ignored.
		if (charaActor == null)
			return;
		AddCharaActorCpk(charaActor.charaActorId);
	}

	/// <summary>
	/// ADVキャラのCPK
	/// </summary>
	/// <param name="charaActorId"></param>
	public void AddCharaActorCpk(int charaActorId)
	{
		// Actor id 0 is treated as no actor and adds nothing.
		if (charaActorId == 0)
			return;
		string fileName = string.Format(APP_DEFINE.FILE.FORMAT_CPK_CHARA_ACTOR, charaActorId);
		AddCpk(fileName);
	}
	
	/// <summary>
	/// ADV画像
	/// </summary>
	/// <param name="sceneDataDic"></param>
	public void AddAdvImage(IDictionary<int, MstSceneData> sceneDataDic)
	{
		foreach (var pair in sceneDataDic)
		{
			// Scenes whose image name is empty or "0" have no image to add.
			if (!string.IsNullOrEmpty(pair.Value.imageName) && pair.Value.imageName != "0")
			{
				AddImage(pair.Value.imageName);
			}
		}
	}

	#endregion
}
