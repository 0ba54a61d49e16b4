/*
 * Groups accesses and access keepers into one AccessComponent per loader type, each created on
 * first request and parented to loaderRoot or, failing that, tr. Update advances every component
 * once per frame, and isProcess stays true while any component is busy. A keeper is executed
 * before it is registered, and a ResourceDownLoad has its Commit run to completion first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アクセスマネージャー.
/// アクセス(Access)とアクセスキーパー(AccessKeeper)をローダーの種類ごとに受け付け、毎フレーム進める.
/// アクセスは Execute → IsDoing が false になるまで待つ → End の順に処理する.
/// </summary>
public class AccessMonoManager : ContentsBehaviour
{
	/// <summary>
	/// ローダーを置く親(未設定ならこのオブジェクト).
	/// </summary>
	[SerializeField]
	private Transform loaderRoot;

	/// <summary>
	/// ローダーの種類ごとのアクセス管理.
	/// </summary>
	private Dictionary<APP_DEFINE.ACCESS.LOADER_TYPE, AccessComponent> components = new Dictionary<APP_DEFINE.ACCESS.LOADER_TYPE, AccessComponent>();

	/// <summary>
	/// 実行中のアクセスがあるか.
	/// </summary>
	public override bool isProcess
	{
		get
		{
			foreach (AccessComponent component in components.Values)
			{
				if (component.isProcess) return true;
			}
			return false;
		}
	}

	/// <summary>
	/// アクセスを登録する.
	/// </summary>
	/// <param name="access">アクセス.</param>
	/// <param name="loaderType">ローダーの種類.</param>
	public void AccessSet(Access access, APP_DEFINE.ACCESS.LOADER_TYPE loaderType = APP_DEFINE.ACCESS.LOADER_TYPE.Normal)
	{
		if (access == null) return;
		GetAccessComponent(loaderType).Add(access);
	}

	/// <summary>
	/// アクセスキーパーを登録する.
	/// ResourceDownLoad は集めたアクセスを Commit してから実行する.
	/// </summary>
	/// <param name="keeper">アクセスキーパー.</param>
	/// <param name="loaderType">ローダーの種類.</param>
	public void AccessKeeperSet(AccessKeeper keeper, APP_DEFINE.ACCESS.LOADER_TYPE loaderType = APP_DEFINE.ACCESS.LOADER_TYPE.Download)
	{
		if (keeper == null) return;
		ResourceDownLoad resourceDownLoad = keeper as ResourceDownLoad;
		if (resourceDownLoad != null)
		{
			// Commit's enumerator is drained in a tight loop without yielding to the frame, so all
			// of Commit finishes within this call, before Execute.
			IEnumerator commit = resourceDownLoad.Commit();
			while (commit.MoveNext()) { }
		}
		keeper.Execute();
		GetAccessComponent(loaderType).Add(keeper);
	}

	/// <summary>
	/// ローダーの種類のアクセス管理を取得する.
	/// </summary>
	public AccessComponent GetAccessComponent(APP_DEFINE.ACCESS.LOADER_TYPE loaderType)
	{
		AccessComponent component;
		if (!components.TryGetValue(loaderType, out component))
		{
			// The component is created once per type and reused, so later changes to loaderRoot do
			// not move existing loaders.
			component = new AccessComponent(loaderType, (loaderRoot != null) ? loaderRoot : tr);
			components.Add(loaderType, component);
		}
		return component;
	}

	/// <summary>
	/// ローダーの種類のアクセスを全てキャンセルする.
	/// </summary>
	public void Cancel(APP_DEFINE.ACCESS.LOADER_TYPE loaderType)
	{
		// Asking for a type that was never used creates an empty component, so this, ShowLoader
		// and HideLoader never find a missing entry.
		GetAccessComponent(loaderType).Cancel();
	}

	/// <summary>
	/// 全てのアクセスをキャンセルし、ローダーを消す.
	/// </summary>
	public void CancelAll()
	{
		// Iterating over a copy keeps the loop valid if Clear causes a new component to be added,
		// which would make the dictionary enumerator throw.
		foreach (AccessComponent component in new List<AccessComponent>(components.Values))
		{
			component.Clear();
		}
	}

	/// <summary>
	/// ローダーを表示する.
	/// </summary>
	public void ShowLoader(APP_DEFINE.ACCESS.LOADER_TYPE loaderType)
	{
		GetAccessComponent(loaderType).ShowLoader();
	}

	/// <summary>
	/// ShowLoader で表示したローダーを消す.
	/// </summary>
	public void HideLoader(APP_DEFINE.ACCESS.LOADER_TYPE loaderType)
	{
		GetAccessComponent(loaderType).HideLoader();
	}

	/// <summary>
	/// WWWの読み込み完了を待って処理を行う.
	/// </summary>
	public void Load(WWW www, Action endAction)
	{
		StartCoroutine(LoadCoroutine(www, endAction));
	}

	private IEnumerator LoadCoroutine(WWW www, Action endAction)
	{
		// Polls once per frame; endAction may be null and then nothing runs on completion.
		while (!www.isDone)
		{
			yield return null;
		}
		if (endAction != null)
		{
			endAction();
		}
	}

	/// <summary>
	/// 登録されたアクセスを進める.
	/// </summary>
	public void Update()
	{
		// A copy again, so callbacks run by Update may request new loader types without breaking
		// this loop.
		foreach (AccessComponent component in new List<AccessComponent>(components.Values))
		{
			component.Update();
		}
	}
}
