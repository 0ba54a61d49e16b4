/*
 * Lays out a row or column of TabButtons inside an NGUI grid. SetData shows one button per data
 * entry and hides the rest. It then calls AdjustSize to split maxSize evenly across the shown tabs
 * and assign draw depths. The public Enable, Disable and UpdateTabButton methods switch a tab's
 * toggle by position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// カテゴリメニューなどのタブメニューのスクリプト.
/// </summary>
public class TabMenu : ContentsBehaviour
{
    [SerializeField, DisplayName("表示最大サイズ"), Tooltip("指定された値に収まるように表示調整される")]
    public int maxSize;

    [SerializeField, DisplayName("要素の位置調整"), Tooltip("指定された値分、位置が変動する")]
    private int adjustSize;

    [SerializeField, DisplayName("有効時の表示順番")]
    private int enableDepth;

    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private TabButton[] buttons;

    [ContextMenu("Adjust Size")]
    private void AdjustSize()
    {
        if (null == grid)
        {
            grid = GetComponentInChildren<UIGrid>();
        }

        if (null == grid)
        {
            return;
        }

        int max = 0;
        // A button is counted if grid.hideInactive is set or the button is active in the
        // hierarchy.
        for (int i = 0; i < buttons.Length; i++)
        {
            if (grid.hideInactive || buttons[i].gameObject.activeInHierarchy)
            {
                max++;
            }
        }

        AdjustSize(max, enableDepth);
    }

    /// <summary>
    /// 大きさ調整.
    /// </summary>
    /// <param name="max">表示している個数</param>
    /// <param name="depth">アクティブ時の表示順</param>
    private void AdjustSize(int max, int depth)
    {
        if (0 >= max)
        {
            return;
        }

        // Worked example: with maxSize 600 and 3 tabs, cell is 200. An adjustSize of 10 gives a
        // grid step of 190 and a button size of 200 + 10*2 = 220, so neighbouring tabs overlap by
        // 30.
        float cell = (float)maxSize / max;
        if (UIGrid.Arrangement.Horizontal == grid.arrangement)
        {
            grid.cellWidth = cell - adjustSize;
        }
        else if (UIGrid.Arrangement.Vertical == grid.arrangement)
        {
            grid.cellHeight = cell - adjustSize;
        }

        int size = Mathf.RoundToInt(cell);
        for (int i = 0; i < max; i++)
        {
            if (null != buttons[i])
            {
                // grid.cell のサイズ調整を行うと背景画像の大きさが変わらなくなってしまうので、overrideのサイズから算出する.
                if (UIGrid.Arrangement.Horizontal == grid.arrangement)
                {
                    buttons[i].width = size + (adjustSize * (max - 1));
                }
                else if (UIGrid.Arrangement.Vertical == grid.arrangement)
                {
                    buttons[i].height = size + (adjustSize * (max - 1));
                }
                // With depth 10, buttons 0, 1 and 2 get inactive depths 8, 7 and 6. Earlier tabs
                // draw above later ones, and every inactive tab stays below the active depth.
                buttons[i].enableDepth = depth;
                buttons[i].disableDepth = depth - 2 - i;
                buttons[i].SetLabelDepth();
            }
        }

        // Reposition is called last so the grid lays out with the new cell size.
        grid.Reposition();
    }

    public struct TabData
    {
        public int index;
        public int id;
        public string name;

        public TabData(int _index, int _id, string _name)
        {
            this.index = _index;
            this.id = _id;
            this.name = _name;
        }
    }

    public void SetData(List<TabData> dataList, Action<int> callback)
    {
        int length = buttons.Length;
        for (int i = 0; i < length; i++)
        {
            if (i < dataList.Count)
            {
                buttons[i].SetActive(true);
                // Each button receives its list position i as the index reported by the callback,
                // not TabData.index.
                buttons[i].SetData(i, dataList[i].name, callback);
            }
            else
            {
                buttons[i].SetActive(false);
            }
        }

        // Sizing uses the data count, not the number of buttons.
        AdjustSize(dataList.Count, enableDepth);
    }

    public void EnableTabButton(int index)
    {
        UpdateTabButton(index, true);
    }

    public void DisableTabButton(int index)
    {
        UpdateTabButton(index, false);
    }

    public void UpdateTabButton(int index, bool isOn)
    {
        // An index outside the buttons array is ignored.
        if (0 > index || buttons.Length - 1 < index)
        {
            return;
        }

        buttons[index].value = isOn;
    }
}
