/*
 * Serves as the base for prefab-backed views that move through a lifecycle tracked by baseStatus.
 * Load instantiates a preloaded prefab, and Initialize parents it, resets its flags, leaves it
 * inactive and runs the Initialize and ViewDidLoad hooks. Each public step stores one callback for
 * its stage, sets the status and calls an overridable ViewAction hook; the default hook completes
 * at once, and the completion method advances the status and fires the stored callback. A subclass
 * can defer a step by overriding the hook and calling the completion method later, while the
 * ContentsBehaviour coroutines poll baseStatus to wait.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// プレハブシーンのベースクラス
/// </summary>
public class PrefabBehaviour : ContentsBehaviour
{
    /// <summary>
    /// プレハブ表示などの汎用処理
    /// </summary>
    public DisplayOption prefabDispOpt { get; private set; }

    /// <summary>
    /// プレハブの表示状況
    /// </summary>
    public BASE_STATUS baseStatus { get; protected set; }

    /// <summary>
    /// Turns false as soon as ViewWillDisappear starts, even though the object is still active.
    /// </summary>
    public bool IsShowing
    {
        get
        {
            return baseStatus == BASE_STATUS.DID_APPER;
        }
    }

    /// <summary>
    /// ViewInstantiated実行済み
    /// </summary>
    public bool isReady { get; protected set; }

    /// <summary>
    /// 初めてViewStartが実行された
    /// </summary>
    public bool despleyed { get; protected set; }

    /// <summary>
    /// プレハブのDestoryを行うか
    /// </summary>
    protected bool isDestory { get; set; }

    /// <summary>
    /// ViewDidDisappear実行後に非アクティブ化するか
    /// </summary>
    protected bool isAutoInActive { get; set; }

    /// <summary>
    /// Set after the appear callback has run; only Initialize clears it.
    /// </summary>
    public bool isDidAppeared { get; private set; }

    /// <summary>
    /// プレハブの表示変化時のコールバック引数
    /// </summary>
    private IDictionary<BASE_STATUS, System.Action<PrefabBehaviour>> callbackDic = new Dictionary<BASE_STATUS, System.Action<PrefabBehaviour>>();

    /// <summary>
    /// The parent is set before the local position, scale and rotation are zeroed, so the view sits
    /// at the parent's origin. A suffix renames it, e.g. "Icon" with "3" becomes "Icon_3". The
    /// subclass hooks run last, after the option link is made.
    /// </summary>
    public void Initialize(DisplayOption prefabDispOpt, Transform parentTr, string nameSufix)
    {
        despleyed = false;
        isReady = false;
        isDestory = false;
        isAutoInActive = true;
        this.prefabDispOpt = prefabDispOpt;
        gameObject.SetActive(false);
        isDidAppeared = false;
        this.tr.parent = parentTr;
        // scale調整
        this.tr.localPosition = Vector3.zero;
        this.tr.localScale = Vector3.one;
        this.tr.localRotation = Quaternion.identity;
        if (!string.IsNullOrEmpty(nameSufix))
        {
            this.tr.name = string.Format("{0}_{1}", this.name, nameSufix);
        }
        if (this.prefabDispOpt != null)
        {
            this.prefabDispOpt.SetBehaviour(this);
        }
        Initialize();
        ViewDidLoad();
    }

    public virtual void ViewDidLoad()
    {
    }
    public virtual void Initialize()
    {
    }

    /// <summary>
    /// The callback is stored before the status changes, so a hook that completes synchronously
    /// still finds it.
    /// </summary>
    public void ViewPrep(System.Action<PrefabBehaviour> cb = null)
    {
        CallbackAdd(BASE_STATUS.PREP, cb);
        baseStatus = BASE_STATUS.PREP;
        ViewActionPrep();
    }

    protected virtual void ViewActionPrep()
    {
        ViewPreped();
    }

    protected virtual void ViewPreped()
    {
        // Prep completion moves straight to INSTANT rather than READY, which is what ends the PREP
        // wait in PrepPrefab.
        baseStatus = BASE_STATUS.INSTANT;
        CallbackDone(BASE_STATUS.PREP);
    }

    public void ViewInstantiate(System.Action<PrefabBehaviour> cb = null)
    {
        CallbackAdd(BASE_STATUS.INSTANT, cb);
        baseStatus = BASE_STATUS.INSTANT;
        ViewActionInstantiate();
    }

    protected virtual void ViewActionInstantiate()
    {
        ViewInstantiated();
    }

    protected void ViewInstantiated()
    {
        baseStatus = BASE_STATUS.READY;
        isReady = true;
        CallbackDone(BASE_STATUS.INSTANT);
    }

    public virtual void ViewWillApper(System.Action<PrefabBehaviour> cb = null)
    {
        CallbackAdd(BASE_STATUS.APPER, cb);
        baseStatus = BASE_STATUS.APPER;
        // The object is activated before the hook runs, so the hook works on an active GameObject.
        gameObject.SetActive(true);
        ViewActionWillApper();
    }

    protected virtual void ViewActionWillApper()
    {
        ViewDidApper();
    }

    /// <summary>
    /// The appear callback fires before ViewActionDidApper, so isDidAppeared is still false inside
    /// that callback.
    /// </summary>
    protected void ViewDidApper()
    {
        baseStatus = BASE_STATUS.DID_APPER;
        despleyed = true;
        CallbackDone(BASE_STATUS.APPER);
        ViewActionDidApper();
    }

    protected virtual void ViewActionDidApper()
    {
        ViewDidAppeared();
    }

    protected void ViewDidAppeared()
    {
        isDidAppeared = true;
    }

    /// <summary>
    /// 表示エラー
    /// （リブートするのが嫌ならサブクラスで上書きしてください）
    /// </summary>
    public virtual void ViewErrorApper()
    {
        AppMgrs.app.Reboot();
    }

    public void ViewWillDestroy(System.Action<PrefabBehaviour> cb = null)
    {
        // The flag is set before disappearing starts, so ViewDidDisappear destroys the object
        // instead of deactivating it.
        isDestory = true;
        ViewWillDisappear(cb);
    }

    public void ViewWillDisappear(System.Action<PrefabBehaviour> cb = null)
    {
        CallbackAdd(BASE_STATUS.DISAPPEAR, cb);
        baseStatus = BASE_STATUS.DISAPPEAR;
        ViewActionWillDisappear();
    }
    protected virtual void ViewActionWillDisappear()
    {
        ViewDidDisappear();
    }

    public virtual void ViewDidDisappear()
    {
        baseStatus = BASE_STATUS.DID_DISAPPEARED;
        // Deactivation applies only when isAutoInActive is set and the view is not being
        // destroyed; the stage callback runs after either branch.
        if (isAutoInActive && !isDestory) gameObject.SetActive(false);
        if (isDestory) DestroyObj(gameObject);
        CallbackDone(BASE_STATUS.DISAPPEAR);
    }

    /// <summary>
    /// 画面遷移のアニメーションを開始する時に実行する処理があれば記述する
    /// </summary>
    public virtual void ViewActionWillTransition()
    {
    }

    private void CallbackAdd(BASE_STATUS status, System.Action<PrefabBehaviour> cb)
    {
        // Each stage holds one callback, so a second request for the same stage before completion
        // replaces the first, which then never fires; a null callback is stored the same way.
        if (callbackDic.ContainsKey(status)) callbackDic.Remove(status);
        callbackDic.Add(status, cb);
    }

    private void CallbackDone(BASE_STATUS status)
    {
        // The entry is removed after it is invoked, so a callback fires at most once per request.
        if (!callbackDic.ContainsKey(status)) return;
        if (callbackDic[status] != null) callbackDic[status](this);
        callbackDic.Remove(status);
    }

    protected T GetOption<T>() where T : DisplayOption
    {
        return DisplayOption.CastDisplayOption<T>(this.prefabDispOpt);
    }

    /// <summary>
    /// prefabファイルをロードし、本クラスでパラメータを初期化し、
    /// 任意のパレントに設定する
    /// </summary>
    public static T Load<T>(DisplayOption prefabDispOpt, Transform parentTr, string nameSufix = null) where T : PrefabBehaviour
    {
        GameObject go;

        try
        {
            // Any failure to fetch or instantiate the preloaded prefab is raised as AppException
            // FE12201.
            go = (GameObject)Instantiate(UtilComponent.GetPreLoadPrefab(prefabDispOpt.prefabPath));
        }
        catch (Exception e)
        {
            throw new AppException(APP_DEFINE.ERROR.FE12201, e);
        }

        // The cached prefab's name replaces the "(Clone)" name Unity gives instances, and
        // Initialize's suffix builds on it.
        go.name = Cache.preLoadPrefab[prefabDispOpt.prefabPath].name;

        T ctrl = go.GetComponent<T>();
        // Without a component of type T, null is returned and the instantiated object is left
        // uninitialised in the scene.
        if (ctrl != null)
        {
            ctrl.Initialize(prefabDispOpt, parentTr, nameSufix);
        }

        return ctrl;
    }

    public static T Load<T>(string prefabPath, Transform parentTr, string nameSufix = null) where T : PrefabBehaviour
    {
        return Load<T>(new DisplayOption(prefabPath), parentTr, nameSufix);
    }

    /// <summary>
    /// PrefabBehaviourの汎用キャスト
    /// </summary>
    public static T CastPrefabBehaviour<T>(PrefabBehaviour behaviour) where T : PrefabBehaviour
    {
        if (behaviour == null) return null;
        if (!(behaviour is T)) return null;

        return behaviour as T;
    }

    /// <summary>
    /// プレハブの表示状況
    /// </summary>
    public enum BASE_STATUS
    {
        /// <summary>
        /// Prepの実行待ち
        /// </summary>
        WAIT_PREP,
        /// <summary>
        /// 表示待機指示
        /// </summary>
        PREP,
        /// <summary>
        /// 表示待機指示後
        /// </summary>
        READY,
        /// <summary>
        /// インスタンス化開始
        /// </summary>
        INSTANT,
        /// <summary>
        /// ジョブ表示開始通知
        /// </summary>
        APPER,
        /// <summary>
        /// ジョブ表示開始通知後
        /// </summary>
        DID_APPER,
        /// <summary>
        /// ジョブ非表示開始通知
        /// </summary>
        DISAPPEAR,
        /// <summary>
        /// ジョブ非表示開始通知終了
        /// </summary>
        DID_DISAPPEARED,
        /// <summary>
        /// エラー状態
        /// </summary>
        ERROR
    }
}
