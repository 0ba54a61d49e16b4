using System;
using System.Collections.Generic;

/// <summary>
/// 複数のアクセスを順に実行し、全て終わったら完了処理を行う.
/// AccessMonoManager.AccessKeeperSet で登録し、マネージャーが IsDoing を毎フレーム呼んで進める.
/// </summary>
public abstract class AccessKeeper
{
	/// <summary>
	/// 完了時の処理.
	/// </summary>
	protected Action<AccessKeeper> finishAction;

	/// <summary>
	/// エラー時の処理.
	/// </summary>
	protected Action<Access> errorAction;

	/// <summary>
	/// 実行するアクセスの一覧.
	/// </summary>
	private List<Access> accessList = new List<Access>();

	/// <summary>
	/// 実行中のアクセスの位置.
	/// </summary>
	private int currentIndex = 0;

	/// <summary>
	/// 実行中のアクセスを開始済みか.
	/// </summary>
	private bool isCurrentStarted = false;

	/// <summary>
	/// 実行中のアクセスがローカルにあったか.
	/// </summary>
	private bool isCurrentLocal = false;

	/// <summary>
	/// 実行開始済みか.
	/// </summary>
	private bool isExecuted = false;

	/// <summary>
	/// ローダーの種類.
	/// 各アクセスにも設定する.
	/// </summary>
	public APP_DEFINE.ACCESS.LOADER_TYPE LoaderType { get; set; }

	/// <summary>
	/// 全て完了したか.
	/// </summary>
	public bool IsFinished { get; private set; }

	/// <summary>
	/// キャンセルされたか.
	/// </summary>
	public bool IsCancel { get; private set; }

	/// <summary>
	/// アクセスの数.
	/// </summary>
	public int TotalCount
	{
		get { return accessList.Count; }
	}

	/// <summary>
	/// 完了したアクセスの数.
	/// </summary>
	public int CompleteCount
	{
		get { return currentIndex; }
	}

	/// <summary>
	/// 実行中のアクセスの進捗(0-1).
	/// </summary>
	public float CurrentProgress
	{
		get
		{
			if (!isCurrentStarted || currentIndex >= accessList.Count) return 0f;
			return accessList[currentIndex].GetProgress();
		}
	}

	/// <summary>
	/// 全体の進捗(0-1).
	/// </summary>
	public float TotalProgress
	{
		get
		{
			if (TotalCount == 0) return 1f;
			return (CompleteCount + CurrentProgress) / TotalCount;
		}
	}

	protected AccessKeeper(Action<AccessKeeper> finishAction, Action<Access> errorAction)
	{
		this.finishAction = finishAction;
		this.errorAction = errorAction;
	}

	/// <summary>
	/// アクセスを追加する.
	/// </summary>
	protected void AddAccess(Access access)
	{
		accessList.Add(access);
	}

	/// <summary>
	/// 実行を開始する.
	/// </summary>
	public void Execute()
	{
		isExecuted = true;
	}

	/// <summary>
	/// 処理を進め、継続中なら true を返す.
	/// アクセスはひとつずつ実行する. エラーのアクセスは再試行かキャンセルされるまで待つ.
	/// ローカルにあったアクセスは、LoadNow なら読み込み(Read)も行う.
	/// 全て終わったら完了処理を一度だけ行う.
	/// </summary>
	public bool IsDoing()
	{
		if (IsCancel || IsFinished) return false;
		if (!isExecuted) return true;

		while (currentIndex < accessList.Count)
		{
			Access access = accessList[currentIndex];
			if (!isCurrentStarted)
			{
				isCurrentStarted = true;
				access.LoaderType = LoaderType;
				isCurrentLocal = access.ExistsInLocal();
				access.Execute();
			}

			if (access.IsDoing()) return true;

			access.End();
			// 終了処理の中でキャンセルされた.
			if (IsCancel) return false;

			// 再試行かキャンセルを待つ.
			if (access.AccessStatus == Access.Status.Errror) return true;

			if (access.AccessStatus == Access.Status.Success && isCurrentLocal && access.LoadNow)
			{
				access.Read();
			}
			++currentIndex;
			isCurrentStarted = false;
		}

		IsFinished = true;
		ExecuteCompleteAction();
		return false;
	}

	/// <summary>
	/// キャンセルする.
	/// 残りのアクセスはキャンセル状態にするだけで、終了時の処理は行わない.
	/// </summary>
	public void Cancel()
	{
		if (IsCancel || IsFinished) return;
		IsCancel = true;
		for (int i = currentIndex; i < accessList.Count; ++i)
		{
			accessList[i].LoaderType = LoaderType;
			accessList[i].Cancel(false);
		}
	}

	/// <summary>
	/// 完了時の処理を実行する.
	/// </summary>
	public virtual void ExecuteCompleteAction()
	{
		if (finishAction != null)
		{
			finishAction(this);
		}
	}
}
