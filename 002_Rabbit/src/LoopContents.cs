/*
 * Runs a looping carousel of content items whose visible member is tracked by contentActiveNo and
 * advanced by subclasses through MoveCount. Init stores the items, builds optional position
 * markers and places every item under a content point with SetParent; Next and Preb trigger a
 * move, and a subclass reports its end through Destructor, which shifts the active index with
 * UpdateActive and lays items out again. Setting isPlaying restarts the auto-change timer, so
 * CheckAutoChange, run as a coroutine when autoChangeMSec is positive, calls Next once that many
 * milliseconds pass without a drag or move. Drag and tap input arrive through Dragging,
 * DraggingEnd and ClickEvent.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq.Expressions;
using System.Collections.Generic;

public abstract class LoopContents : ContentsBehaviour {
    public GameObject[] contentPoints;
    /// <summary>
    /// Index into contentPoints of the slot that holds the active item; the other items are placed
    /// relative to it.
    /// </summary>
    public int actContPointIdx = 1;
    public int firstActiveIdx = 0;

    /// <summary>
    /// 自動ループの時間（ミリ秒）0以下で自動ループ無し
    /// </summary>
    public int autoChangeMSec = 0;
    
    /// <summary>
    /// TickCount value the auto-change interval is measured from.
    /// </summary>
    private int epoch;
  
    public bool isModalMode = false;

    public UIGrid posLayer;
    [SerializeField]private UIPanel _bannerArea;
    protected LoopContentInfo[] contentInfos;
    
    public int contentActiveNo {
        get { return _contentActiveNo; }
        protected set { _contentActiveNo = value; }
    }
    protected int _contentActiveNo = 0;
    
    public bool isPlaying {
        get { return _isPlaying; }
        protected set {
            _isPlaying = value;
            // Each start or end of a move restarts the auto-change interval, so Next is not called
            // again while a slide is running.
            ResetAutoChangeEpoch();
        }
    }
    protected bool _isPlaying;
    protected bool isCheckUpdate;
    protected bool isDragging;

    protected int direction;
    protected int prevDirection;
    protected UITweener tween;
    private bool _sameBannerFlg = false;
    public bool sameBannerFlg
    {
        get { return this._sameBannerFlg; }
        set { this._sameBannerFlg = value; }
    }

    void Update() {
        if (isCheckUpdate) {
            CheckActive();
        }
    }

    /// <summary>
    /// Subclasses decide here, each frame while isCheckUpdate is set, whether a move has gone far
    /// enough to commit.
    /// </summary>
    protected abstract void CheckActive();
    protected virtual void UpdateActive(int slideCount) {
        if (contentInfos.Length == 0) {
            return;
        }
        
        // Reduces slideCount to the remainder of its division by the item count, keeping its sign;
        // with 5 items a count of 7 becomes 2 and -7 becomes -2.
        slideCount -= slideCount / contentInfos.Length * contentInfos.Length;
      
        contentActiveNo += slideCount;
        // The remainder plus the old index can leave the range by at most one length, so a single
        // correction each way is enough; with 5 items, index 4 plus 2 gives 6, which becomes 1.
        if (contentActiveNo < 0) contentActiveNo += contentInfos.Length;
        if (contentActiveNo >= contentInfos.Length) contentActiveNo -= contentInfos.Length;
        SetParent(false);

        // The callback receives the new active index after the items have been re-parented.
        if (dragEndCb != null) dragEndCb(contentActiveNo);
    }

    private Action<int> dragEndCb;

    /// <summary>
    /// Must run before any move or click, since the other methods read contentInfos; firstActiveIdx
    /// becomes the initial active item.
    /// </summary>
    public void Init(LoopContentInfo[] contentInfos, GameObject posPrefab = null, Action<int> dragEndCb = null) {
        this.contentInfos = contentInfos;
        this.contentActiveNo = this.firstActiveIdx;
        this.dragEndCb = dragEndCb;
        
        SetPositionLayer(posPrefab);
        
        SetParent(false);
        if (autoChangeMSec > 0) {
            ResetAutoChangeEpoch();
            StartCoroutine(CheckAutoChange()); 
        }
    }
    
    private void ResetAutoChangeEpoch()
    {
        epoch = System.Environment.TickCount;
    }
    
    public IEnumerator CheckAutoChange() {
        while (true) {
            if (!isDragging) {
                // The subtraction gives the elapsed milliseconds since the last reset; Next is
                // then requested every frame until a move resets the epoch through isPlaying.
                int elapsed = System.Environment.TickCount - epoch;
                if (elapsed > autoChangeMSec) {
                    Next();
                }
            }
            yield return null;
        }
    }
    
    /// <summary>
    /// Assigns each item a parent slot from contentPoints and sets which items are active; reverse
    /// lays out the inactive item of a two-item loop on the side given by the previous move instead
    /// of the current one.
    /// </summary>
    protected void SetParent(bool reverse) {
        LoopContentInfo info;
        int len = contentInfos.Length;
        switch (len) {
            case 1:
                info = contentInfos[0];
                info.isActive = true;
                // A single item always sits in the active slot.
                info.parent = contentPoints[actContPointIdx];
                break;
            case 2:
                for (int i = 0 ; i < len ; i++) {
                    info = contentInfos[i];
                  
                    // With two items only the active one uses this offset; the other is moved next
                    // to the active slot on the side the move comes from, when that slot exists.
                    int newPointIdxNo =  i - contentActiveNo + actContPointIdx;
                    
                    if (i != contentActiveNo) {
                        if (reverse) {
                            if (prevDirection > 0 && actContPointIdx-1 >= 0) {
                                newPointIdxNo = actContPointIdx-1;
                            } else if (prevDirection < 0 && actContPointIdx+1 < contentPoints.Length) {
                                newPointIdxNo = actContPointIdx+1;
                            }
                        } else if (direction > 0 && actContPointIdx+1 < contentPoints.Length){
                            newPointIdxNo = actContPointIdx+1;
                        } else if (direction < 0 && actContPointIdx-1 >= 0) {
                            newPointIdxNo = actContPointIdx-1;
                        }
                    }
                    
                    // An index past the last content point leaves the item without a parent.
                    info.isActive = (i == contentActiveNo);
                    if (newPointIdxNo >= contentPoints.Length) {
                        info.parent = null;
                    } else {
                        info.parent = contentPoints[newPointIdxNo];
                    }
                }
                break;
            default:
                for (int i = 0 ; i < len ; i++) {
                    info = contentInfos[i];
                  
                    // Offsets each item from the active slot and wraps by the item count; with 5
                    // items, active 2 and actContPointIdx 1, item 0 gives -1 and wraps to slot 4,
                    // and item 2 lands in slot 1.
                    int newPointIdxNo =  i - contentActiveNo + actContPointIdx;
                    
                    if (newPointIdxNo < 0) {
                        newPointIdxNo += len;
                    }
                    else if(newPointIdxNo >= len) {
                        newPointIdxNo -= len;
                    }

                    // Index 1 and index 3 count as active together when item 1 is active, and
                    // likewise for 0 and 2; for active indices 2 and 3 the second test never
                    // holds.
                    if (len == 4 && sameBannerFlg)
                    {
                        // 4件表示かつ、表示するバナーが同じ場合は、０と２、１と３で表示する。
                        info.isActive = (i == contentActiveNo || i == (contentActiveNo + 2));
                    }
                    else
                    {
                        info.isActive = (i == contentActiveNo);
                    }
                    if (newPointIdxNo >= contentPoints.Length) {
                        info.parent = null;
                    } else {
                        info.parent = contentPoints[newPointIdxNo];
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Creates one position marker per item under posLayer and links it to the item; nothing is
    /// built when no prefab is given.
    /// </summary>
    private void SetPositionLayer(GameObject posPrefab) {
        if (posPrefab == null) return;
        int cnt = 0;
        BannerPosition beforeInstance3 = null;
        BannerPosition beforeInstance4 = null;
        foreach (var info in contentInfos) {
            cnt++;
            var posInstance = (GameObject)Instantiate(posPrefab);
            posInstance.transform.parent = posLayer.transform;
            posInstance.transform.localScale = posPrefab.transform.localScale;
            var bannerPos = posInstance.GetComponent<BannerPosition>();
            bannerPos.isActive = false;

            // With four items and sameBannerFlg, items 3 and 4 reuse the markers of items 1 and 2,
            // so paired items share one indicator, though four instances are still created.
            if (contentInfos.Length == 4 && sameBannerFlg)
            {
                if (cnt == 1)
                {
                    beforeInstance3 = bannerPos;
                }
                if (cnt == 2)
                {
                    beforeInstance4 = bannerPos;
                }
                if (cnt == 3)
                {
                    bannerPos = beforeInstance3;
                }
                if (cnt == 4)
                {
                    bannerPos = beforeInstance4;
                }
            }
            info.SetBannerPosition(bannerPos);
            bannerPos.ViewWillApper(null);
        }
        if (_bannerArea != null)
        {
            float width;
            var viewSize = _bannerArea.GetViewSize();
            width = viewSize.x;
            // When the markers would be wider than the banner area they are shrunk proportionally;
            // with cellWidth 40, 5 items and a 150 view width, the scale is 0.75 and cellWidth
            // becomes 30.
            var allWidth = posLayer.cellWidth * contentInfos.Length;
            if (allWidth > width) 
            {
                float scale = width / allWidth;
                posLayer.cellWidth = posLayer.cellWidth * scale;
                posLayer.GetChildList().ForEach(e => 
                {
                    Vector2 newSize = e.localScale;
                    newSize *= scale;
                    e.localScale = newSize;
                });
            }
        }
        posLayer.Reposition();
    }
    
    /// <summary>
    /// Passes a tap to the active item only when no move, drag or other process is running and,
    /// unless isModalMode is set, no dialog is open.
    /// </summary>
    public void ClickEvent() {
        if (this.isPlaying) return;
        if (this.isDragging) return;
        if (IsProcess(true, true, true, true)) return;
        if (!this.isModalMode && null != DialogManager.Current) return; 
        if (contentInfos.Length == 0) {
            return;
        }
        contentInfos[contentActiveNo].ClickEvent();
    }
    
    /// <summary>
    /// Base move only records the direction and marks the loop as playing; subclasses animate and
    /// later call Destructor.
    /// </summary>
    public virtual void MoveCount(int direction, int slideCount = 1) {
        this.direction = direction;
        isPlaying = true;
    }
    public void Next() { MoveCount(1, 1); }
    public void Preb() { MoveCount(-1, 1); }
    
    /// <summary>
    /// A single item cannot be dragged, so isDragging stays false and DraggingEnd ignores the
    /// gesture.
    /// </summary>
    public virtual void Dragging(float direction) {
        if (contentInfos.Length == 1) {
            isDragging = false;
            return;
        }
        isDragging = true;
    }

    public virtual void DraggingEnd(float direction) {
        if (!isDragging) return;
        // A positive drag shows the previous item and any other value, zero included, shows the
        // next one.
        if (direction > 0) Preb();
        else Next();
        this.ResetAutoChangeEpoch();
        isDragging = false;
    }
    
    /// <summary>
    /// Commits a finished move: the recorded direction, not the requested slide count, is the step
    /// given to UpdateActive, and it is kept as prevDirection for the next layout.
    /// </summary>
    public virtual void Destructor() {
        UpdateActive(this.direction);
        isPlaying = false;
        this.prevDirection = this.direction;
        this.direction = 0;
    }
}
