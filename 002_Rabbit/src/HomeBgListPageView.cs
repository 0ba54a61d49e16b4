/*
 * One page of the background picker's grid. The list fills it through Add until CanAdd reports
 * that the page is full.
 */
using UnityEngine;

public class HomeBgListPageView : BaseDataView
{
  [SerializeField]
  private UIGrid innerContainer;
  [SerializeField]
  private UIWidget widget;

  private int BgCount { get; set; }

  internal bool CenterOnDisp { get; set; }

  internal bool CanAdd()
  {
    int maxPerLine = this.innerContainer.maxPerLine;
    // Columns are the number of cells that fit across the widget. For example, a width of 600 with
    // cellWidth 200 gives 3 columns, and with maxPerLine 2 that allows 6 items.
    int columnCount = Mathf.RoundToInt(this.widget.localSize.x / this.innerContainer.cellWidth);
    int capacity = maxPerLine * columnCount;
    return this.BgCount < capacity;
  }

  internal void Add(HomeBgListItemView item)
  {
    this.innerContainer.AddChild(item.transform);
    item.transform.localScale = Vector3.one;
    item.transform.localPosition = Vector3.zero;
    // Capacity is checked against BgCount, which only Add raises, rather than against the grid's
    // child list.
    this.innerContainer.Reposition();
    ++this.BgCount;
  }
}
