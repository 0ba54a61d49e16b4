/// <summary>
/// マネージャーの参照先.
/// シーンが SetSceneMonoManager で登録したシーンマネージャーと、その持つ各マネージャーを返す.
/// </summary>
public static class AppMgrs
{
	/// <summary>
	/// 登録中のシーンマネージャー.
	/// </summary>
	private static SceneMonoManager _scene = null;

	/// <summary>
	/// シーンマネージャーを登録する.
	/// </summary>
	public static void SetSceneMonoManager(SceneMonoManager sceneMonoManager)
	{
		_scene = sceneMonoManager;
	}

	/// <summary>
	/// シーンマネージャー.
	/// </summary>
	public static SceneMonoManager scene { get { return _scene; } }

	/// <summary>
	/// メインシーンのシーンマネージャー(メインシーン以外では null).
	/// </summary>
	public static MainSceneMonoManager sceneMain { get { return _scene as MainSceneMonoManager; } }

	/// <summary>
	/// ページマネージャー.
	/// </summary>
	public static PageMonoManager page { get { return _scene.pageMgr; } }

	/// <summary>
	/// モーダルマネージャー.
	/// </summary>
	public static ModalMonoManager modal { get { return _scene.modalMgr; } }

	/// <summary>
	/// 背景マネージャー.
	/// </summary>
	public static BackGroundMonoManager bg { get { return _scene.bgMgr; } }

	/// <summary>
	/// アクセスマネージャー.
	/// </summary>
	public static AccessMonoManager access { get { return _scene.accessMgr; } }

	/// <summary>
	/// オーディオマネージャー.
	/// </summary>
	public static AppAudioManager audio { get { return (_scene == null) ? null : _scene.audioMgr; } }

	/// <summary>
	/// CRI.
	/// </summary>
	public static AppCriAtom criAtom { get { return _scene.criAtom; } }

	/// <summary>
	/// CRI File.
	/// </summary>
	public static CriFileManager fileCri { get { return _scene.criFileMgr; } }

	/// <summary>
	/// 支払いマネージャー.
	/// </summary>
	public static PaidCoinManager purchase { get { return _scene.purchaseMgr; } }

	/// <summary>
	/// タッチマネージャー.
	/// </summary>
	public static ScreenTouchManager touch { get { return _scene.touchMgr; } }

	/// <summary>
	/// スレッドマネージャー.
	/// </summary>
	public static ThreadMonoManager thread { get { return _scene.threadMgr; } }

	/// <summary>
	/// 画面サイズ管理.
	/// </summary>
	public static AppScreenManager screen { get { return AppScreenManager.instance; } }

	/// <summary>
	/// アセットバンドル管理.
	/// </summary>
	public static AssetBundleManager assettBndle { get { return AssetBundleManager.Instance; } }

	/// <summary>
	/// アプリ管理.
	/// </summary>
	public static AppManager app { get { return AppManager.instance; } }
}
