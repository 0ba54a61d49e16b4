/*
 * A single tab in a tab menu, wrapping an NGUI UIToggle. SetData stores the tab's position and a
 * callback. OnTabButton runs that callback with the position when the toggle is on, then restacks
 * the labels. The width, height and depth properties let a parent menu resize the tab and order
 * its widgets. The depth properties require a UIToggledObjects component on this object.
 */
using System;
using UnityEngine;

/// <summary>
/// タブメニューで使われるタブボタンクラス.
/// </summary>
public class TabButton : ContentsBehaviour
{
    /// <summary> ボタンに使われるスクリプト </summary>
    [SerializeField]
    private UIToggle toggle;
    /// <summary> ラベル一覧 </summary>
    [SerializeField]
    private UILabel[] labels;
    /// <summary> タブの要素位置 </summary>
    private int _index;
    /// <summary> タブが押下されたときに実行するメソッド </summary>
    private Action<int> doAction;
    /// <summary> 開始したかどうか </summary>
    private bool _isStart = false;
    /// <summary> ウィジェット一覧 </summary>
    private UIWidget[] _widgets;

    /// <summary>On/Off状態.</summary>
    public bool value
    {
        get
        {
            // With no toggle assigned, the tab reads as off, and writes to value are dropped.
            return (null != toggle) ? toggle.value : false;
        }
        set
        {
            if (null != toggle)
            {
                toggle.value = value;
            }
        }
    }
    /// <summary>幅.</summary>
    public int width
    {
        set
        {
            // Child widgets, including inactive ones, are collected lazily and reused. A refetch
            // happens only while the cache is null or empty.
            if (null == _widgets || 0 == _widgets.Length)
            {
                _widgets = transform.GetComponentsInChildren<UIWidget>(true);
            }
            foreach (UIWidget widget in _widgets)
            {
                // Labels are skipped so that text keeps its own size while backgrounds stretch.
                if (widget is UILabel)
                {
                    continue;
                }
                widget.width = value;
            }
        }
    }
    /// <summary>高さ.</summary>
    public int height
    {
        set
        {
            if (null == _widgets || 0 == _widgets.Length)
            {
                _widgets = transform.GetComponentsInChildren<UIWidget>(true);
            }
            foreach (UIWidget widget in _widgets)
            {
                if (widget is UILabel)
                {
                    continue;
                }
                widget.height = value;
            }
        }
    }
    /// <summary>有効時の表示順番.</summary>
    public int enableDepth
    {
        get
        {
            // The result is the highest depth among widgets in the activate set. It is
            // int.MinValue when none of them has a UIWidget.
            int depth = int.MinValue;
            UIToggledObjects toggleObject = transform.GetComponent<UIToggledObjects>();
            foreach (GameObject target in toggleObject.activate)
            {
                UIWidget widget = target.GetComponent<UIWidget>();
                if (null != widget && depth < widget.depth)
                {
                    depth = widget.depth;
                }
            }

            return depth;
        }

        set
        {
            // Every widget in the activate set gets the same depth.
            UIToggledObjects toggleObject = transform.GetComponent<UIToggledObjects>();
            foreach (GameObject target in toggleObject.activate)
            {
                UIWidget widget = target.GetComponent<UIWidget>();
                if (null != widget)
                {
                    widget.depth = value;
                }
            }
        }
    }
    /// <summary>無効時の表示順番.</summary>
    public int disableDepth
    {
        get
        {
            // This mirrors enableDepth but reads the deactivate set.
            int depth = int.MinValue;
            UIToggledObjects toggleObject = transform.GetComponent<UIToggledObjects>();
            foreach (GameObject target in toggleObject.deactivate)
            {
                UIWidget widget = target.GetComponent<UIWidget>();
                if (null != widget && depth < widget.depth)
                {
                    depth = widget.depth;
                }
            }

            return depth;
        }

        set
        {
            UIToggledObjects toggleObject = transform.GetComponent<UIToggledObjects>();
            foreach (GameObject target in toggleObject.deactivate)
            {
                UIWidget widget = target.GetComponent<UIWidget>();
                if (null != widget)
                {
                    widget.depth = value;
                }
            }
        }
    }

    private void Start()
    {
        // Until Start runs, OnTabButton does nothing, so toggle events during setup neither fire
        // the callback nor restack the labels.
        _isStart = true;
    }

    /// <summary>
    /// データの設定.
    /// </summary>
    /// <param name="index">タブの要素位置</param>
    /// <param name="name">名前</param>
    /// <param name="callback">押下時に実行するコールバック</param>
    public void SetData(int index, string name, Action<int> callback)
    {
        // The index passed here is what the callback later receives on press.
        _index = index;
        doAction = callback;

        // ラベル一覧取得
        if (null == labels)
        {
            labels = transform.GetComponentsInChildren<UILabel>();
        }

        foreach (UILabel label in labels)
        {
            label.SetLabel(name);
        }
    }

    /// <summary>
    /// タブボタンが押されたときに実行されるメソッド.
    /// </summary>
    public void OnTabButton()
    {
        if (!_isStart)
        {
            return;
        }

        // The callback fires only while the toggle is on, so turning a tab off does not report it.
        if (toggle.value && null != doAction)
        {
            doAction(_index);
        }

        // Labels are restacked on every press after Start, whether the toggle is on or off.
        SetLabelDepth();
    }

    /// <summary>
    /// ラベルの表示順設定.
    /// </summary>
    public void SetLabelDepth()
    {
        if (null == labels)
        {
            return;
        }
        foreach (UILabel label in labels)
        {
            if (null != label)
            {
                // Each label sits one above the topmost widget of the current state. For example,
                // an activate set at depth 10 puts the labels at 11.
                if (toggle.value)
                {
                    label.depth = enableDepth + 1;
                }
                else
                {
                    label.depth = disableDepth + 1;
                }
            }
        }
    }
}
