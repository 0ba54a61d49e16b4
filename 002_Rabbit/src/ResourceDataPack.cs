/*
 * Loads the resource_file table of the resource database once and sorts its rows into lookup
 * structures used for downloads. A lazily created singleton holds the result. Every list property
 * and lookup first calls InitResourceFile, so the first access runs the query and later ones reuse
 * the stored collections. Reset drops the singleton, so the next access builds a fresh pack and
 * reads the table again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;


public class ResourceDataPack
{
	private static ResourceDataPack _instance;
	private IDictionary<string, ResourceFileData> _resourceFileData;	// リソースファイル情報.
	private List<ResourceFileData> _fileAll;		// 全件.
	private List<ResourceFileData> _fileTutorial;	// チュートリアルで必要になるものを抽出.
	private List<ResourceFileData> _fileNormal;		// チュートリアル以外で必要になるものを抽出.
	private List<ResourceFileData> _fileMustList;	// 必須DL対象を抽出.
	/// <summary>
	/// Keyed by resource type; values are distinct file names with directories stripped. Two
	/// must-download rows whose paths end in the same name under one type appear once here but
	/// twice in _fileMustList.
	/// </summary>
	private IDictionary<APP_DEFINE.FILE.RESOURCE_TYPE, List<string>> _fileMust;	// 必須DL対象を抽出.

	// 独自.
	public ResourceDataPack()
	{ }

	public ResourceSqlite db { get { return ResourceSqlite.Instance; } }

	public static ResourceDataPack instance
	{
		get
		{
			if (_instance != null) { return _instance; }
			_instance = new ResourceDataPack();
			return _instance;
		}
	}
	public static void Reset() { _instance = null; }

	public IEnumerator Init()
	{
	    // Init spreads the load across frames, yielding on WaitForFPS both before and after the
	    // table is read.
	    yield return AppMgrs.scene.StartCoroutine(UtilComponent.WaitForFPS(0, 5));

        // リソースファイル情報を初期化.
        InitResourceFile();
        yield return AppMgrs.scene.StartCoroutine(UtilComponent.WaitForFPS(0, 5));

        yield return null;
	}

	#region ResourceFile
	public List<ResourceFileData> fileAllList { get { InitResourceFile(); return _fileAll; } }
	public List<ResourceFileData> fileTutorialList { get { InitResourceFile(); return _fileTutorial; } } //チュートリアル用
	public List<ResourceFileData> fileNormalList { get { InitResourceFile(); return _fileNormal; } } //ゲーム通常プレイ用
	public List<ResourceFileData> fileMustList { get { InitResourceFile(); return _fileMustList; } }
	public IDictionary<APP_DEFINE.FILE.RESOURCE_TYPE, List<string>> fileMust { get { InitResourceFile(); return _fileMust; } }

	/// <summary>リソースファイル情報を初期化.</summary>
	public void InitResourceFile()
	{
		// Every collection is created before the query. If the table returns null the lists stay
		// empty, and because the map is no longer null the load is not retried until Reset.
		if (_resourceFileData != null) { return; }

		_resourceFileData = new Dictionary<string, ResourceFileData>();
		_fileAll = new List<ResourceFileData>();
		_fileTutorial = new List<ResourceFileData>();
		_fileNormal = new List<ResourceFileData>();
		_fileMustList = new List<ResourceFileData>();
		_fileMust = new Dictionary<APP_DEFINE.FILE.RESOURCE_TYPE, List<string>>();

		AppData data = db.GetAllRecords("resource_file");
		if (data == null) { return; }
		foreach (KeyValuePair<object, object> pair in data)
		{
			ResourceFileData resource = new ResourceFileData(pair.Value as AppData);
			_resourceFileData.Add((string)pair.Key, resource);
			// Rows whose file name contains "iOS" (case-sensitive) are left out of the full list
			// but still kept in the key lookup and the other lists.
			if (!resource.fileName.Contains("iOS"))
				_fileAll.Add (resource);
			// Must-download rows go only to the must collections. Other rows are split by download
			// point, and a point of 0 puts them in neither the tutorial nor the normal list.
			if (resource.isDLMust)
			{
				if (!_fileMust.ContainsKey(resource.resourceType))
				{ _fileMust.Add(resource.resourceType, new List<string>()); }
				string filename = System.IO.Path.GetFileName(resource.fileName);
				if (!_fileMust[resource.resourceType].Contains(filename))
				{ _fileMust[resource.resourceType].Add(filename); }
				_fileMustList.Add(resource);
			}
			else if (!resource.dlPoint.Equals(0))
			{
				// A point at or below LAST_STEP_ID sends the file to the tutorial list; any higher
				// point sends it to the normal list.
				if (resource.dlPoint <= APP_DEFINE.TUTORIAL.LAST_STEP_ID) //ステップ終了ポイント以下であれば
				{
					_fileTutorial.Add(resource);
				}
				else
				{
					_fileNormal.Add(resource);
				}
			}
		}
	}

	public ResourceFileData GetResourceFileOne(string fileName)
	{
		InitResourceFile();
		// Looks up by the row key of resource_file and returns null for an unknown key.
		if (_resourceFileData.ContainsKey(fileName))
		{
			return _resourceFileData[fileName];
		}
		return null;
	}

	// アセットバンドルのmd5Valueを取得.
	public string GetResourceFileMd5Value(string fileName)
	{
		ResourceFileData data = GetResourceFileOne(fileName);
		// Null when no row has this key.
		if (data == null) { return null; }
		return data.md5Value;
	}
	#endregion

}
