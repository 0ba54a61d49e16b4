/*
 * Keeps the open dialogs in a linked list whose last entry is the current dialog. Static members
 * forward to the single instance that Awake stores. Showing pushes the open dialogs back in depth,
 * builds the new dialog from a given prefab or from the Path of T, and parents it under a camera
 * or target. It then registers HideCore as the dialog's hide handler and runs a coroutine that
 * prepares the dialog and then reveals it. Hiding asks the dialog to destroy itself; afterwards
 * the dialog is removed, the remaining depths are respaced and the shadow is turned off once the
 * list is empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Syrobex;

public class DialogManager : ContentsBehaviour
{
    /// <summary>
    /// Show, Hide, HideAll, Current and isProcessing read this without a null check, so they need a
    /// DialogManager to have run Awake first. DisplayCamera, DisplayShadow and IsShadow handle
    /// null.
    /// </summary>
    private static DialogManager instance;

    [SerializeField]
    [DisplayName("表示するカメラ")]
    private Camera displayCamera;

    [SerializeField]
    [DisplayName("エラー表示するカメラ")]
    private Camera displayErrorCamera;

    [SerializeField]
    [DisplayName("黒板")]
    private GameObject objShadow;

    [SerializeField]
    [DisplayName("親オブジェクト")]
    [Tooltip("カメラ以外の場所に生成したい場合に設定する")]
    private GameObject target;

    // DialogのDepthオフセット
    private const int DepthOffset = 100;

    public static UnityEngine.Camera DisplayCamera
    {
        get { return null == instance ? null : instance.displayCamera; }
    }

    /// <summary>
    /// 処理中準拠の取得
    /// </summary>
    public static DialogController Current
    {
        get
        {
            // The most recently shown dialog that is still in the list, or null when the list is
            // empty.
            return instance.historys.Count <= 0 ? null : instance.historys.Last.Value;
        }
    }

    /// <summary>
    /// Set by ShowCore and cleared at the end of ShowCoroutine; isProcessing reports whether it is
    /// non-null.
    /// </summary>
    private Coroutine doCoroutine;

    // LinkedList<DialogController>
    private LinkedList<DialogController> historys = new LinkedList<DialogController>();

    /// <summary>
    /// 処理待ち判定
    /// </summary>
    /// <returns></returns>
    public static bool isProcessing { get { return null != instance.doCoroutine; } }

    public override void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Dialog表示のショートカット
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T Show<T>(GameObject prefab, bool isError = false)
    {
        return instance.ShowCore<T>(prefab, isError);
    }
    public static T Show<T>(bool isError = false)
    {
        // Without a prefab, T needs a parameterless constructor and a readable Path property,
        // because ShowCore reads Path through reflection.
        return instance.ShowCore<T>(null, isError);
    }

    /// <summary>
    /// 非表示
    /// </summary>
    public static void Hide()
    {
        // On an empty list Current is null, and HideCore returns without doing anything.
        instance.HideCore();
    }

    /// <summary>
    /// すべて非表示
    /// </summary>
    public static void HideAll()
    {
        // Hides the top dialog and, once its destroy callback has run, calls HideAll again. The
        // recursion ends when Current is null, because HideCore then returns at once.
        instance.HideCore(Current, _ => { HideAll(); });
    }

    /// <summary>
    /// 影の表示
    /// </summary>
    public static void DisplayShadow(bool flag)
    {
        if (null != instance)
        {
            // objShadow must be assigned, since it is dereferenced directly.
            instance.objShadow.SetActive(flag);
        }
    }

    /// <summary>
    /// 現在影が表示されているか
    /// </summary>
    public static bool IsShadow
    {
        get
        {
            // activeInHierarchy is false if any parent is inactive, even when the shadow object
            // itself is active.
            return null != instance &&
                instance.objShadow.activeInHierarchy;
        }
    }

    protected virtual void Update()
    {
        // Unity reports the Android back key as Escape. Each release goes only to the top dialog,
        // and only while it is showing.
        if (UnityEngine.Input.GetKeyUp(KeyCode.Escape) && 0 < historys.Count)
        {
            var dialog = historys.Last.Value;
            if (null != dialog && dialog.IsShowing)
            {
                dialog.OnAndroidBackButton();
            }
        }
    }

    private T ShowCore<T>(GameObject prefab, bool isError = false)
    {
        objShadow.SafeActive(true);

        // Depthのコントロール
        var historyCount = historys.Count;
        var index = 0;
        foreach (var history in historys)
        {
            // Before the new dialog is added, every open one is pushed back. With 2 open, the
            // oldest gets SetDepth(200) and the newer one SetDepth(100). The new dialog is never
            // shifted, so it keeps its default depth.
            history.SetDepth(DepthOffset * (historyCount - index));
            index++;
        }

        // 表示カメラ
        var target = null != displayCamera ? displayCamera.transform : transform;
        // The local target hides the field, hence this.target. The parent is chosen in this order:
        // error camera (when isError), then the target field, then displayCamera, then this
        // object.
        if (null != this.target)
        {
            target = this.target.transform;
        }
        if (isError && null != displayErrorCamera)
        {
            target = displayErrorCamera.transform;
        }

        // 新規の作成
        DialogController dialog;
        if (null == prefab)
        {
            var type = typeof(T);
            var instance = Activator.CreateInstance(type);
            // The throwaway instance exists only to read Path. Because Path is virtual, a
            // subclass's override decides which prefab loads.
            var path = (string)type.InvokeMember("Path", System.Reflection.BindingFlags.GetProperty, null, instance, null);
            AppDebug.Log("Show Dialog Path : " + path);

            dialog = PrefabBehaviour.Load<DialogController>(new DisplayOption(path), target);
        }
        else
        {
            var dialogObject = ObjectManager.Instantiate(prefab);
            // The prefab's root object must carry a DialogController, because dialog is used
            // without a null check.
            dialog = dialogObject.GetComponent<DialogController>();
            dialog.Initialize(new DisplayOption(), target, null);
        }

        // Error用カメラの指定がある場合、カメラ指定を変更する
        if (isError && null != displayErrorCamera)
        {
            // Moves the dialog onto the error camera's layer so that camera renders it.
            dialog.gameObject.SetLayer(displayErrorCamera.gameObject.layer);
        }

        UtilComponent.SetActive(dialog, true);
        UtilComponent.SetActive(dialog, false);   // 必ずアニメーションするようにする。↑の処理で、非表示設定になっていても表示させているので。。

        // 非表示イベントを登録
        dialog.OnHideEvent = HideCore;

        // Adding at the end makes this dialog the new Current.
        historys.AddLast(dialog);
        doCoroutine = StartCoroutine(ShowCoroutine(dialog));

        // Returns null when T is not a component on the dialog's root object.
        return dialog.GetComponent<T>();
    }

    private System.Collections.IEnumerator ShowCoroutine(DialogController dialog)
    {
        // The first frame passes before preparation, so setters the caller chains on the returned
        // component run first.
        yield return null;

        var coroutineChecker = new CoroutineChecker();

        // Each phase is awaited by checking coroutineChecker.isDoing once per frame. The same
        // checker object is passed to both phases.
        StartCoroutine(PrepPrefab(dialog, coroutineChecker));
        while (coroutineChecker.isDoing)
        {
            yield return null;
        }
        StartCoroutine(AppearPrefab(dialog, coroutineChecker));
        while (coroutineChecker.isDoing)
        {
            yield return null;
        }

        // Clearing this makes isProcessing false again.
        doCoroutine = null;
    }

    private void HideCore()
    {
        // Hides Current; does nothing when the list is empty.
        HideCore(Current);
    }

    /// <summary>
    /// ShowCore assigns this overload to each dialog's OnHideEvent, because it matches the
    /// HideEvent signature. Dialogs not in the list are ignored.
    /// </summary>
    private void HideCore(DialogController ctrl)
    {
        if (null == ctrl) return;

        if (historys.Contains(ctrl))
        {
            // オブジェクトの破棄を登録
            ctrl.ViewWillDestroy(component =>
            {
                var dialog = component as DialogController;
                if (historys.Contains(dialog))
                {
                    historys.Remove(dialog);
                }

                var historyCount = historys.Count;
                int index = 1;
                foreach (var d in historys)
                {
                    // Respacing starts at index 1, so the top remaining dialog returns to its
                    // default depth. With 2 left, the older one gets SetDepth(100) and the top one
                    // SetDepth(0).
                    d.SetDepth(DepthOffset * (historyCount - index));
                    index++;
                }

                // The shadow is turned off only when no dialog is left.
                if (0 >= historys.Count) objShadow.SafeActive(false);
            });
        }
    }

    /// <summary>
    /// Same removal and respacing as the overload above. The callback then receives Current after
    /// the removal, which is the new top dialog rather than the one just hidden.
    /// </summary>
    private void HideCore(DialogController ctrl, Action<DialogController> callback)
    {
        if (null == ctrl) return;
        if (historys.Contains(ctrl))
        {
            // オブジェクトの破棄を登録
            ctrl.ViewWillDestroy(component =>
            {
                var dialog = component as DialogController;
                if (historys.Contains(dialog))
                {
                    historys.Remove(dialog);
                }

                var historyCount = historys.Count;
                int index = 1;
                foreach (var d in historys)
                {
                    d.SetDepth(DepthOffset * (historyCount - index));
                    index++;
                }

                if (0 >= historys.Count) objShadow.SafeActive(false);

                if (callback != null)
                {
                    // This is where HideAll continues to the next dialog.
                    callback(Current);
                }
            });
        }
    }
}
