/*
 * Loads prefabs from asset bundles through the shared access queue and hands them to callbacks.
 * LoadPrefab and LoadPrefabs both go through LoadBundle. LoadBundle raises a pending-load counter,
 * queues an AssetBundleAccess, and lowers the counter exactly once when that access finishes or
 * fails. LoadAsset then pulls each prefab out of the bundle and logs any that are missing.
 * IsProcessing and isProcess both read that counter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アセットバンドルからのプレハブ読み込み.
/// バンドルを AssetBundleAccess で取得(ダウンロード済みならファイルから)し、プレハブを取り出して渡す.
/// 読み込んだバンドルは Cache に保持される.
/// </summary>
public class AssetBundleManager
{
	/// <summary>
	/// インスタンス.
	/// </summary>
	public static readonly AssetBundleManager Instance = new AssetBundleManager();

	/// <summary>
	/// 読み込み中の数.
	/// </summary>
	private int processCount = 0;

	/// <summary>
	/// 読み込み中か.
	/// </summary>
	public bool IsProcessing
	{
		get { return 0 < processCount; }
	}

	/// <summary>
	/// 読み込み中か.
	/// </summary>
	public bool isProcess
	{
		get { return IsProcessing; }
	}

	/// <summary>
	/// The constructor is private, so Instance is the only instance and processCount counts loads
	/// from every caller.
	/// </summary>
	private AssetBundleManager() { }

	/// <summary>
	/// バンドルからプレハブを読み込む.
	/// </summary>
	/// <param name="eventId">バンドル名(イベントのバンドルは APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog で得る).</param>
	/// <param name="prefabName">プレハブ名.</param>
	/// <param name="onLoadAssetAction">読み込んだプレハブを受け取る(取り出せなければ null).</param>
	/// <param name="useWall">読み込み中にローダーを出すか.</param>
	/// <param name="loaderType">ローダーの種類.</param>
	/// <param name="errorAction">バンドル取得失敗時の処理.</param>
	public void LoadPrefab(string eventId, string prefabName, Action<GameObject> onLoadAssetAction, bool useWall = true, APP_DEFINE.ACCESS.LOADER_TYPE loaderType = APP_DEFINE.ACCESS.LOADER_TYPE.WALL, Action<Access> errorAction = null)
	{
		// eventId is used as the bundle name.
		LoadBundle(eventId, (AssetBundle bundle) =>
		{
			// prefab is null when the bundle is null or lacks prefabName; the callback still runs.
			GameObject prefab = LoadAsset(bundle, prefabName);
			if (onLoadAssetAction != null)
			{
				onLoadAssetAction(prefab);
			}
		}, useWall, loaderType, errorAction);
	}

	/// <summary>
	/// バンドルから複数のプレハブを読み込む.
	/// </summary>
	/// <param name="bundleName">バンドル名.</param>
	/// <param name="prefabNames">プレハブ名の一覧.</param>
	/// <param name="onLoadAssetAction">プレハブ名とプレハブの一覧を受け取る(取り出せたものだけ).</param>
	public void LoadPrefabs(string bundleName, string[] prefabNames, Action<Dictionary<string, GameObject>> onLoadAssetAction, bool useWall = true, APP_DEFINE.ACCESS.LOADER_TYPE loaderType = APP_DEFINE.ACCESS.LOADER_TYPE.WALL, Action<Access> errorAction = null)
	{
		LoadBundle(bundleName, (AssetBundle bundle) =>
		{
			Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
			foreach (string prefabName in prefabNames)
			{
				GameObject prefab = LoadAsset(bundle, prefabName);
				if (prefab != null)
				{
					// Missing prefabs are left out, so the dictionary may hold fewer entries than
					// prefabNames.
					prefabs[prefabName] = prefab;
				}
			}
			if (onLoadAssetAction != null)
			{
				onLoadAssetAction(prefabs);
			}
		}, useWall, loaderType, errorAction);
	}

	/// <summary>
	/// バンドルを取得する.
	/// </summary>
	private void LoadBundle(string bundleName, Action<AssetBundle> loadedAction, bool useWall, APP_DEFINE.ACCESS.LOADER_TYPE loaderType, Action<Access> errorAction)
	{
		++processCount;
		// isEnd makes end run its body once, so a load whose callbacks fire more than once still
		// lowers processCount by exactly one.
		bool isEnd = false;
		Action end = () =>
		{
			if (isEnd) return;
			isEnd = true;
			--processCount;
		};
		AssetBundleAccess access = new AssetBundleAccess(bundleName, (AssetBundleAccess _access, AssetBundle bundle) =>
		{
			// end runs before loadedAction, so inside the callback IsProcessing no longer counts
			// this load.
			end();
			loadedAction(bundle);
		}, (Access _access) =>
		{
			end();
		});
		if (errorAction != null)
		{
			// When errorAction is given, it replaces the access's error handler, so the wrapper
			// must call end itself.
			access.AccessErrorAction = (Access _access) =>
			{
				end();
				errorAction(_access);
			};
		}
		// With useWall false, no loader is shown, whatever loaderType says.
		AppMgrs.access.AccessSet(access, useWall ? loaderType : APP_DEFINE.ACCESS.LOADER_TYPE.None);
	}

	/// <summary>
	/// バンドルからプレハブを取り出す.
	/// </summary>
	private static GameObject LoadAsset(AssetBundle bundle, string prefabName)
	{
		// A null bundle returns null without logging.
		if (bundle == null) return null;
		GameObject prefab = bundle.LoadAsset<GameObject>(prefabName);
		if (prefab == null)
		{
			AppDebug.LogError(string.Format("[AssetBundle LoadError] prefab = {0}", prefabName), AppDebug.LogType.File);
		}
		return prefab;
	}
}
