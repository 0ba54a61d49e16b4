/*
 * Serves as a Unity component base for screen content. It keeps a busy counter and can combine
 * that counter with dialog, page-transition, network and asset-bundle activity into one busy
 * check. Four coroutines each drive a PrefabBehaviour through one lifecycle step and poll its
 * baseStatus until it leaves that step. Each of these coroutines brackets its work with Start and
 * End on a CoroutineChecker. The class also offers frame- or time-delayed callbacks and
 * instantiates asset-bundle prefabs under a parent without disturbing their local placement.
 */
using UnityEngine;
using System.Collections;

public class ContentsBehaviour : UtilComponent
{
    /// <summary>
    /// Holds the cached Transform, which is filled on the first read of tr.
    /// </summary>
    private Transform _tr;
    public Transform tr
    {
        get
        {
            if (_tr != null) return _tr;
            _tr = transform;
            return _tr;
        }
    }

    /// <summary>
    /// Counts the operations still running rather than acting as a flag, so two ProcessIncrement
    /// calls need two ProcessDecrement calls before isProcess turns false; ProcessReset clears
    /// every outstanding count at once.
    /// </summary>
    private int processCount = 0;

    public virtual bool isProcess
    {
        get { return 0 < processCount; }
    }

    /// <summary>
    /// 処理開始
    /// </summary>
    protected void ProcessIncrement()
    {
        processCount++;
    }

    /// <summary>
    /// 処理完了通知
    /// </summary>
    protected void ProcessDecrement()
    {
        --processCount;
    }

    /// <summary>
    /// 処理完了初期化
    /// </summary>
    protected void ProcessReset()
    {
        processCount = 0;
    }

    /// <summary>
    /// 処理中判定を行う
    /// </summary>
    /// <param name="checkModal">ダイアログなどのモーダルを見るか</param>
    /// <param name="checkScene">シーン遷移中を見るか</param>
    /// <param name="checkAccess">ネットワークアクセス中を見るか</param>
    /// <param name="checkAssetBundle">アセットバンドル(Resources.Load以外)のロード中を見るか</param>
    public bool IsProcess(bool checkModal = true, bool checkScene = true, bool checkAccess = true, bool checkAssetBundle = true)
    {
        // The component's own counter is checked first, then dialog, scene, network and asset
        // bundle in that order; each parameter turns off only its own check, and the first hit
        // returns true.
        if (isProcess) return true;

        if (checkModal && null != DialogManager.Current)
        {
            return true;
        }
        if (checkScene && AppMgrs.page.isProcess)
        {
            return true;
        }
        if (checkAccess && AppMgrs.access.isProcess)
        {
            return true;
        }
        if (checkAssetBundle && AppMgrs.assettBndle.IsProcessing)
        {
            return true;
        }
        return false;
    }

    public virtual void Awake() { }
    public virtual void OnDestroy() { }
    public virtual void OnEnable() { }
    public virtual void OnDisable() { }

    protected IEnumerator PrepPrefab(PrefabBehaviour ctrl, CoroutineChecker myCoroutineChecker)
    {
        // Every exit path calls End after Start, so the checker stays balanced even when the
        // prefab is skipped.
        myCoroutineChecker.Start();

        if (ctrl == null)
        {
            myCoroutineChecker.End();
            yield break;
        }
        // A prefab that has already appeared once (despleyed) is not prepared again.
        if (ctrl.despleyed)
        {
            myCoroutineChecker.End();
            yield break;
        }
        // The step is started with a null callback, and the loop below polls once per frame until
        // baseStatus leaves PREP; with the default ViewActionPrep the status changes at once, so
        // the loop only waits when a subclass completes later.
        CatchExceptionCoroutine((System.Action<PrefabBehaviour> cb) =>
            {
                ctrl.ViewPrep(cb);
            }, APP_DEFINE.ERROR.FE31001);
        while (ctrl.baseStatus == PrefabBehaviour.BASE_STATUS.PREP) yield return null;

        myCoroutineChecker.End();
    }

    protected IEnumerator InstantPrefab(PrefabBehaviour ctrl, CoroutineChecker myCoroutineChecker)
    {
        myCoroutineChecker.Start();

        if (ctrl == null)
        {
            myCoroutineChecker.End();
            yield break;
        }
        // The same once-only guard as in PrepPrefab applies here, so instantiation is skipped
        // after the first appearance.
        if (ctrl.despleyed)
        {
            myCoroutineChecker.End();
            yield break;
        }
        // The coroutine waits while baseStatus is INSTANT; the default ViewInstantiated moves the
        // status to READY.
        CatchExceptionCoroutine((System.Action<PrefabBehaviour> cb) =>
            {
                ctrl.ViewInstantiate(cb);
            }, APP_DEFINE.ERROR.FE31004);
        while (ctrl.baseStatus == PrefabBehaviour.BASE_STATUS.INSTANT) yield return null;

        myCoroutineChecker.End();
    }

    protected IEnumerator AppearPrefab(PrefabBehaviour ctrl, CoroutineChecker myCoroutineChecker)
    {
        myCoroutineChecker.Start();

        if (ctrl == null)
        {
            myCoroutineChecker.End();
            yield break;
        }
        // Unlike prep and instantiate, this step has no despleyed guard, so a prefab can be shown
        // again after it has disappeared.
        CatchExceptionCoroutine((System.Action<PrefabBehaviour> cb) =>
            {
                ctrl.ViewWillApper(cb);
            }, APP_DEFINE.ERROR.FE31002);
        while (ctrl.baseStatus == PrefabBehaviour.BASE_STATUS.APPER) yield return null;

        myCoroutineChecker.End();
    }

    protected IEnumerator DisappearPrefab(PrefabBehaviour ctrl, CoroutineChecker myCoroutineChecker)
    {
        myCoroutineChecker.Start();
        if (ctrl == null)
        {
            myCoroutineChecker.End();
            yield break;
        }
        // The coroutine waits while baseStatus stays DISAPPEAR, which ends when ViewDidDisappear
        // sets DID_DISAPPEARED.
        CatchExceptionCoroutine((System.Action<PrefabBehaviour> cb) =>
            {
                ctrl.ViewWillDisappear(cb);
            }, APP_DEFINE.ERROR.FE31003);
        while (ctrl.baseStatus == PrefabBehaviour.BASE_STATUS.DISAPPEAR) yield return null;

        myCoroutineChecker.End();
    }


    /// <summary>
    /// Runs synchronously despite its name: the step method is invoked with a null callback, and
    /// any exception is rethrown as AppException carrying the error code for that step.
    /// </summary>
    private void CatchExceptionCoroutine(System.Action<System.Action<PrefabBehaviour>> action, AppError error)
    {
        try
        {
            action.Invoke(null);
        }
        catch (System.Exception e)
        {
            throw new AppException(error, e);
        }

    }

    /// <summary>
    /// Example: with frame = 2 the coroutine yields twice and runs the action on the second frame
    /// after the call; with 0 or less the action runs inside StartCoroutine before this method
    /// returns.
    /// </summary>
    public void CallbackWaitForFrame(System.Action action, int frame = 1)
    {
        StartCoroutine(IeCallbackWaitForFrame(action, frame));
    }

    private IEnumerator IeCallbackWaitForFrame(System.Action action, int frame)
    {
        while (0 < frame)
        {
            --frame;
            yield return null;
        }
        action();
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so a zero Time.timeScale holds the callback back.
    /// </summary>
    public void CallbackWaitForSeconds(System.Action action, float seconds)
    {
        StartCoroutine(IeCallbackWaitForSeconds(action, seconds));
    }

    private IEnumerator IeCallbackWaitForSeconds(System.Action action, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }

    /// <summary>
    /// assetBndleから取得したprefabからインスタンスを生成する
    /// prefabの位置と大きさを保持クラスの位置と大きさで張り付ける
    /// </summary>
    protected void InstantiateAssetBundle(string fileName, string prefabName, Transform root, System.Action<GameObject> getInstanceAction, bool isKeepBundle = false, APP_DEFINE.ACCESS.LOADER_TYPE loaderType = APP_DEFINE.ACCESS.LOADER_TYPE.WALL)
    {
        // The instance is created in GetLoadPrefab once the asset-bundle manager hands back the
        // prefab.
        AppMgrs.assettBndle.LoadPrefab(fileName, prefabName, prefab => GetLoadPrefab(prefab, root, getInstanceAction), isKeepBundle, loaderType);
    }

    private void GetLoadPrefab(GameObject prefab, Transform root, System.Action<GameObject> getInstanceAction)
    {
        // A null prefab ends the load silently, and getInstanceAction is then not called.
        if (prefab == null) return;

        GameObject inst = (GameObject)Instantiate(prefab);
        // The prefab's own local scale and position are read before reparenting and written back
        // afterwards, because assigning transform.parent keeps the world transform and would
        // otherwise change the local values.
        Vector3 scale = inst.transform.localScale;
        Vector3 pos = inst.transform.localPosition;
        if (root == null)
        {
            root = transform;
        }
        inst.transform.parent = root;
        inst.transform.localScale = scale;
        inst.transform.localPosition = pos;
        ContentsBehaviour.SetActive(inst, true);

        if (getInstanceAction != null)
        {
            getInstanceAction(inst);
        }
    }
}
