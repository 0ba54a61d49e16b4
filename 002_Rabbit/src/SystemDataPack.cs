using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class SystemDataPack
{
	private static SystemDataPack _instance;

	private IDictionary<int, SysInfoData> _infoData;           // お知らせ・キャンペーンデータ.
	private IDictionary<int, SysInfoData> _infoTopicData;        // トピック扱いのデータ一覧.
	private IDictionary<int, SysInfoBannerData> _infoBanner;   // バナー情報.
	private IDictionary<int, IDictionary<int, SysInfoData>> _infoDataWithInfoType;  // お知らせ・キャンペーンデータ type別.

	// 独自.
	public SystemDataPack()
	{
		ResetData();
	}

	public static SystemDataPack instance
	{
		get
		{
			if (_instance != null) { return _instance; }
			_instance = new SystemDataPack();
			return _instance;
		}
	}
	public static void Reset() { _instance = null; }

	private void ResetData()
	{
		_infoData = new Dictionary<int, SysInfoData>();
		_infoDataWithInfoType = new Dictionary<int, IDictionary<int, SysInfoData>>();
		_infoTopicData = new Dictionary<int, SysInfoData>();
		_infoBanner = new Dictionary<int, SysInfoBannerData>();
	}

	public void UpdateSysInfoData(AppData infoData)
	{
		if (infoData == null) { return; }

		if (infoData.ContainsKey("sys_info"))
		{
			ResetData();
			SetSysInfoData(infoData["sys_info"]);
		}

		if (infoData.ContainsKey("sys_info_banner"))
		{
			// sys_info が同時に来た場合は、そのお知らせから作ったバナーを残して追加する
			if (!infoData.ContainsKey("sys_info")) { _infoBanner = new Dictionary<int, SysInfoBannerData>(); }
			SetSysInfoBannerData(infoData["sys_info_banner"]);
		}
	}

	public void UpdateSysInfoData(ResourceAccess access, byte[] data, Action errorAction)
	{
		try
		{
			ResetData();
			AppData appData = MiniJsonData.Deserialize(System.Text.Encoding.UTF8.GetString(data));
			AppDataDump.DumpData(appData, null, AppDebug.LogType.Devlop);
			Cache.kvsLocal.InfoVersion = (int)appData["version"];
			SetSysInfoData(appData["data"]);
		}
		catch (Exception)
		{
			ResponseErrorInfo(access, errorAction);
		}
	}

	protected virtual void ResponseErrorInfo(Access access, Action errorAction)
	{
		AppMgrs.access.Cancel(APP_DEFINE.ACCESS.LOADER_TYPE.Clear);
		ResetData();
		if (errorAction != null)
		{
			errorAction();
		}
	}

	private void SetSysInfoData(AppData infoData)
	{
		foreach (KeyValuePair<object, object> pair in infoData)
		{
			SysInfoData data = new SysInfoData(pair.Value as AppData);

			int platform = 0;
#if UNITY_IOS
			platform = 1;
#elif UNITY_ANDROID
			platform = 2;
#endif
			// 端末の platform と osType が同一でない場合 お知らせ情報に登録しない
			if (data.osType != 0 && platform != data.osType) { continue; }

			int id = int.Parse((string)pair.Key);
			_infoData.Add(id, data);
		}
		_infoData = _infoData
			.OrderByDescending(data => data.Value.priority)
			.ThenByDescending(data => data.Value.updateDate)
			.ToDictionary(pair => pair.Key, pair => pair.Value);

		foreach (KeyValuePair<int, SysInfoData> pair in _infoData)
		{
			if (!_infoDataWithInfoType.ContainsKey(pair.Value.infoType)) { _infoDataWithInfoType.Add(pair.Value.infoType, new Dictionary<int, SysInfoData>()); }
			if (!pair.Value.IsBannerOnly)
			{
				_infoDataWithInfoType[pair.Value.infoType].Add(pair.Key, pair.Value);
				if (pair.Value.isTopic) { _infoTopicData.Add(pair.Key, pair.Value); }
			}
			if (pair.Value.bannerId != 0 && pair.Value.bannerId != 9999) { _infoBanner.Add(pair.Key, new SysInfoBannerData(pair.Value.appData)); }
		}

		_infoBanner = _infoBanner
			.OrderByDescending(data => data.Value.priority)
			.ToDictionary(pair => pair.Key, pair => pair.Value);
	}

	private void SetSysInfoBannerData(AppData infoData)
	{
		foreach (KeyValuePair<object, object> pair in infoData)
		{
			int id = int.Parse((string)pair.Key);
			_infoBanner[id] = new SysInfoBannerData((AppData)pair.Value);
		}
	}

	/// <summary>
	/// アプリ内で扱うお知らせ・キャンペーンデータ一覧を返す.
	/// </summary>
	public IDictionary<int, SysInfoData> infoData { get { return _infoData; } }

	public SysInfoData GetInfoData(int infoId)
	{
		return !infoData.ContainsKey(infoId) ? null : infoData[infoId];
	}

	/// <summary>
	/// アプリ内で扱うトピックデータ一覧を返す.
	/// </summary>
	public IDictionary<int, SysInfoData> infoTopicData { get { return _infoTopicData; } }

	/// <summary>
	/// リッチプレステ用バナーを返す.
	/// </summary>
	public IDictionary<int, SysInfoBannerData> infoBanner { get { return _infoBanner; } }
	/// <summary>
	/// 該当インフォメーションタイプのお知らせ・キャンペーンデータ一覧を返す.
	/// </summary>
	/// <param name="infoType">Info type.</param>
	public IDictionary<int, SysInfoData> GetInfoDataWithInfoType(int infoType)
	{
		if (_infoDataWithInfoType.ContainsKey(infoType)) { return _infoDataWithInfoType[infoType]; }
		return new Dictionary<int, SysInfoData>();
	}


}
