/*
 * Queues Access and AccessKeeper objects for one loader type and shows or hides a loader view to
 * match. Accesses run one at a time from the head of accessList, and keepers also run one at a
 * time. Add starts the first access at once when the queue was empty. Update puts retried accesses
 * back, advances accesses through RunAccesses, advances keepers, and then refreshes the loader.
 * Items registered since the last Update sit in addedList and are not counted by isProcess.
 * Errored accesses wait in errorList until their status becomes active again or leaves Errror.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ローダーの種類ごとのアクセス管理.
/// 登録されたアクセスとアクセスキーパーを順に実行し、実行中はその種類のローダーを表示する.
/// </summary>
public class AccessComponent
{
	/// <summary>
	/// ローダーの種類.
	/// </summary>
	public APP_DEFINE.ACCESS.LOADER_TYPE loaderType { get; private set; }

	/// <summary>
	/// ローダーを置く親.
	/// </summary>
	private Transform loaderParent;

	/// <summary>
	/// 実行待ち・実行中のアクセス. 先頭から順に実行する.
	/// </summary>
	private List<Access> accessList = new List<Access>();

	/// <summary>
	/// 開始済みのアクセス.
	/// </summary>
	private List<Access> startedList = new List<Access>();

	/// <summary>
	/// エラーで終わり、再試行かキャンセルを待っているアクセス.
	/// </summary>
	private List<Access> errorList = new List<Access>();

	/// <summary>
	/// 実行待ち・実行中のアクセスキーパー. 先頭から順に実行する.
	/// </summary>
	private List<AccessKeeper> keeperList = new List<AccessKeeper>();

	/// <summary>
	/// 前の Update 以降に登録されたアクセス・アクセスキーパー. Update で進め始めるまでは実行中に数えない
	/// (通信やダウンロードを始めた直後の画面遷移を止めないため).
	/// </summary>
	private List<object> addedList = new List<object>();

	/// <summary>
	/// 表示中のローダー.
	/// </summary>
	private LoaderView loaderView;

	/// <summary>
	/// ShowLoader で表示を指示されているか.
	/// </summary>
	private bool isShowLoader;

	/// <summary>
	/// ローダーのプレハブが読み込めなかったか.
	/// </summary>
	private bool isNoLoaderPrefab;

	public AccessComponent(APP_DEFINE.ACCESS.LOADER_TYPE loaderType, Transform loaderParent)
	{
		this.loaderType = loaderType;
		this.loaderParent = loaderParent;
	}

	/// <summary>
	/// 実行中のアクセス・アクセスキーパーがあるか.
	/// 登録だけでまだ Update で始めていないアクセス(応答のたびにヘッダーが読む画像など)は数えない.
	/// </summary>
	public bool isProcess
	{
		// An item counts only after an Update has run since it was added, because Update clears
		// addedList first. For example, an access added this frame leaves isProcess false until
		// the next Update.
		get { return accessList.Exists(access => !addedList.Contains(access)) || keeperList.Exists(keeper => !addedList.Contains(keeper)); }
	}

	/// <summary>
	/// アクセスを登録する.
	/// </summary>
	public void Add(Access access)
	{
		// A duplicate add is ignored. A re-added access is taken out of errorList and startedList,
		// so RunAccesses executes it afresh.
		if (accessList.Contains(access)) return;
		access.LoaderType = loaderType;
		errorList.Remove(access);
		startedList.Remove(access);
		accessList.Add(access);
		addedList.Add(access);
		// 待ちがなければすぐ実行する(ローカルにあるファイルはその場で終わる).
		if (accessList.Count == 1) RunAccesses();
		UpdateLoader();
	}

	/// <summary>
	/// アクセスキーパーを登録する.
	/// </summary>
	public void Add(AccessKeeper keeper)
	{
		keeper.LoaderType = loaderType;
		keeperList.Add(keeper);
		addedList.Add(keeper);
		UpdateLoader();
	}

	/// <summary>
	/// 毎フレームの処理.
	/// </summary>
	public void Update()
	{
		addedList.Clear();
		// 再試行されたアクセスを戻し、キャンセルされたものは外す.
		for (int i = errorList.Count - 1; i >= 0; --i)
		{
			Access access = errorList[i];
			if (IsActive(access))
			{
				errorList.RemoveAt(i);
				// The retried access goes to the head so it runs before newer queued ones. It left
				// startedList when it ended, so RunAccesses executes it again.
				accessList.Insert(0, access);
			}
			else if (access.AccessStatus != Access.Status.Errror)
			{
				errorList.RemoveAt(i);
			}
		}

		RunAccesses();

		// 完了処理(IsDoing の中で呼ばれる)の時点では、そのキーパーは実行中に数えない.
		while (keeperList.Count > 0)
		{
			AccessKeeper keeper = keeperList[0];
			keeperList.RemoveAt(0);
			if (keeper.IsDoing())
			{
				keeperList.Insert(0, keeper);
				break;
			}
		}

		UpdateLoader();
	}

	/// <summary>
	/// 先頭から順にアクセスを進め、終わったものを外して終了処理をする.
	/// </summary>
	private void RunAccesses()
	{
		while (accessList.Count > 0)
		{
			Access access = accessList[0];
			// startedList makes sure Execute runs once per queueing, although IsDoing is polled
			// every frame.
			if (!startedList.Contains(access))
			{
				startedList.Add(access);
				// A cancelled access is not executed, but it still falls through to End below.
				if (access.AccessStatus != Access.Status.Cancel)
				{
					access.Execute();
				}
			}
			// A head that is still running blocks every later access, so accesses finish strictly
			// in order.
			if (access.IsDoing()) break;

			accessList.Remove(access);
			startedList.Remove(access);
			access.End();
			if (access.AccessStatus == Access.Status.Errror)
			{
				errorList.Add(access);
			}
		}
	}

	/// <summary>
	/// 実行中のアクセスがもうないか.
	/// </summary>
	public bool IsEnd()
	{
		foreach (Access access in accessList)
		{
			// Statuses are checked rather than list sizes, so finished items that have not yet
			// been removed do not count.
			if (IsActive(access)) return false;
		}
		foreach (AccessKeeper keeper in keeperList)
		{
			if (!keeper.IsCancel && !keeper.IsFinished) return false;
		}
		return true;
	}

	/// <summary>
	/// 終わったアクセスを外し、ローダーを更新する.
	/// </summary>
	public void EndAccess()
	{
		accessList.RemoveAll(access => !IsActive(access));
		startedList.RemoveAll(access => !accessList.Contains(access));
		errorList.RemoveAll(access => access.AccessStatus != Access.Status.Errror);
		keeperList.RemoveAll(keeper => keeper.IsCancel || keeper.IsFinished);
		UpdateLoader();
	}

	/// <summary>
	/// 全てキャンセルする.
	/// 終了時の処理は行わない.
	/// </summary>
	public void Cancel()
	{
		// Snapshots are taken and every list is emptied before any Cancel call runs, so the loops
		// iterate over copies.
		List<Access> accesses = new List<Access>(accessList);
		accesses.AddRange(errorList);
		List<AccessKeeper> keepers = new List<AccessKeeper>(keeperList);
		accessList.Clear();
		startedList.Clear();
		errorList.Clear();
		keeperList.Clear();
		addedList.Clear();

		foreach (Access access in accesses)
		{
			access.Cancel(false);
		}
		foreach (AccessKeeper keeper in keepers)
		{
			keeper.Cancel();
		}
		UpdateLoader();
	}

	/// <summary>
	/// ローダーを表示する.
	/// </summary>
	public void ShowLoader()
	{
		isShowLoader = true;
		UpdateLoader();
	}

	/// <summary>
	/// ShowLoader の表示指示を解除する.
	/// 実行中のアクセスがあれば表示は続ける.
	/// </summary>
	public void HideLoader()
	{
		isShowLoader = false;
		UpdateLoader();
	}

	/// <summary>
	/// 全て破棄する(シーン切り替え時).
	/// </summary>
	public void Clear()
	{
		// Cancel has already refreshed the loader. Clearing isShowLoader and refreshing again also
		// removes a loader that ShowLoader requested.
		Cancel();
		isShowLoader = false;
		UpdateLoader();
	}

	/// <summary>
	/// 実行中か.
	/// </summary>
	private static bool IsActive(Access access)
	{
		// Only these four statuses are active. Errror, Cancel and any other status are not.
		switch (access.AccessStatus)
		{
			case Access.Status.Standby:
			case Access.Status.Ready:
			case Access.Status.Executing:
			case Access.Status.Recieving:
				return true;
		}
		return false;
	}

	/// <summary>
	/// ローダーの表示を実行状態に合わせる.
	/// キーパーの実行中は、その進捗を表示する.
	/// </summary>
	private void UpdateLoader()
	{
		// Either reason keeps the loader shown. For example, after HideLoader the loader stays
		// while an access is running.
		bool isShow = isShowLoader || isProcess;
		if (isShow && loaderView == null)
		{
			// A missing path or parent sets no flag, so loading is tried again on the next
			// refresh.
			if (!PREFAB_PATH.LOADER.ContainsKey(loaderType) || loaderParent == null) return;
			// ローダーのプレハブがなくてもアクセスは続ける.
			if (isNoLoaderPrefab) return;
			if (UtilComponent.GetPreLoadPrefab(PREFAB_PATH.LOADER[loaderType]) == null)
			{
				isNoLoaderPrefab = true;
				return;
			}
			loaderView = PrefabBehaviour.Load<LoaderView>(PREFAB_PATH.LOADER[loaderType], loaderParent, loaderType.ToString());
			if (loaderView == null)
			{
				// LoaderView のないプレハブは一度だけ試す.
				isNoLoaderPrefab = true;
				return;
			}
			// The loader binds to the head keeper only when it is created.
			if (keeperList.Count > 0)
			{
				loaderView.Init(keeperList[0]);
			}
			else
			{
				loaderView.Init();
			}
			loaderView.ViewWillApper();
		}
		else if (!isShow && loaderView != null)
		{
			// The field is cleared before ViewWillDestroy, so a refresh reached from that call
			// sees no view.
			LoaderView view = loaderView;
			loaderView = null;
			view.ViewWillDestroy();
		}
	}
}
