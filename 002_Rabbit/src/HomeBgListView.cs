/*
 * Horizontal pager that holds the background picker's pages and drives its left and right arrows.
 * Add parents each page under the grid and counts it, and ForceScrollToCenter then jumps straight
 * to the page flagged CenterOnDisp. Every frame, the index of the page reported by the
 * center-on-child component decides which arrows are shown. The arrow handlers move one page at a
 * time by asking that component to center on a neighbouring page.
 */
using UnityEngine;

public class HomeBgListView : BaseDataView
{
  [SerializeField]
  private UIScrollView scrollView;
  [SerializeField]
  private UIGrid innerContainer;
  [SerializeField]
  private UICenterOnChild centerOnChild;
  [SerializeField]
  private GameObject leftButton;
  [SerializeField]
  private GameObject rightButton;

  private int PageNum { get; set; }

  internal void Add(HomeBgListPageView page)
  {
    page.transform.parent = this.innerContainer.transform;
    page.transform.localScale = Vector3.one;
    page.transform.localPosition = Vector3.zero;
    ++this.PageNum;
  }

  internal void ForceScrollToCenter()
  {
    // Reposition runs first so that grid indices reflect every page added so far.
    this.innerContainer.Reposition();
    foreach (Transform child in this.innerContainer.GetChildList())
    {
      if (child.GetComponent<HomeBgListPageView>().CenterOnDisp)
      {
        int index = this.innerContainer.GetIndex(child);
        Vector2 clipOffset = this.scrollView.panel.clipOffset;
        // The clip offset and the scroll view position move by equal and opposite amounts, so the
        // page appears without an animated scroll. For example, index 2 with cellWidth 640 sets
        // clip x to 1280 and view x to -1280.
        clipOffset.x = this.innerContainer.cellWidth * index;
        this.scrollView.panel.clipOffset = clipOffset;
        Vector3 localPosition = this.scrollView.transform.localPosition;
        localPosition.x = -this.innerContainer.cellWidth * index;
        this.scrollView.transform.localPosition = localPosition;
        break;
      }
    }
  }

  private void Update()
  {
    // The arrows follow whichever page is currently centered, so they also update after a drag.
    int index = this.innerContainer.GetIndex(this.centerOnChild.centeredObject.transform);
    this.AutoActivateButtons(index);
  }

  public void OnTapLeftButton()
  {
    AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, (System.Action) null);
    int index = this.innerContainer.GetIndex(this.centerOnChild.centeredObject.transform);
    int prevIndex = index - 1;
    // There is no page before the first one, so the tap only plays the sound.
    if (prevIndex < 0)
      return;
    Transform child = this.innerContainer.GetChild(prevIndex);
    if (this.innerContainer.GetChild(prevIndex) == null)
      return;
    this.centerOnChild.CenterOn(child);
    this.AutoActivateButtons(prevIndex);
  }

  public void OnTapRightButton()
  {
    AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, (System.Action) null);
    int index = this.innerContainer.GetIndex(this.centerOnChild.centeredObject.transform);
    int nextIndex = index + 1;
    // Unlike the left handler, this one does not refresh the arrows itself and leaves that to
    // Update.
    Transform child = this.innerContainer.GetChild(nextIndex);
    if (this.innerContainer.GetChild(nextIndex) == null)
      return;
    this.centerOnChild.CenterOn(child);
  }

  private void AutoActivateButtons(int currentPageIndex)
  {
    bool showRightButton = true;
    bool showLeftButton = true;
    // With one page, index 0 is both first and last, so both arrows hide. With 3 pages, both
    // arrows show only on index 1.
    if (currentPageIndex == 0)
      showLeftButton = false;
    if (currentPageIndex == this.PageNum - 1)
      showRightButton = false;
    UtilComponent.SetActive(this.rightButton, showRightButton);
    UtilComponent.SetActive(this.leftButton, showLeftButton);
  }
}
