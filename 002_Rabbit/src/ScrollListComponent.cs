/*
 * Manages a horizontally scrolled list whose items are added one by one and then laid out,
 * tracking which item is centred to drive page points and edge signs. AddObject parents items and
 * records the first and last ones, and AddEnd asks the grid to reposition and registers a page
 * point. Every checkIntervalTime seconds Update reads the target from objectSelectTarget, finds
 * its index and updates the point marker and the left, right and read-end signs. OnNext and OnBack
 * centre the neighbour of that index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollListComponent : ContentsBehaviour {
    public GameObject leftSignObject;
    public GameObject rightSignObject;
    public GameObject readendObject;
    public GameObject unreadendObject;
    public Transform parentRoot;
    public UIGrid uiGrid;
    public SpeedGrid speedGrid;
    public UICenterOnChild centerOnChild;
    public ObjectSelectTarget objectSelectTarget;
    public ScrollPointComponent scrollPoint;
	
	private GameObject leftestObject;
    private GameObject rightestObject;
    private float stopTime;
    private int idxActiveObject;
    private List<GameObject> objectList;
    private bool isViewPrep = false;
    
    public GameObject centerObject { get; private set; }
    public float checkIntervalTime = 0.2f;
    
    /// <summary>
    /// Reparenting would alter the local transform values, so they are saved first and restored
    /// afterwards.
    /// </summary>
    public void AddObject(GameObject obj) {
		if (obj == null) {
			return;
		}
        var objPos = obj.transform.localPosition;
        var objScale = obj.transform.localScale;
        obj.transform.parent = parentRoot;
        obj.transform.localPosition = objPos;
        obj.transform.localScale = objScale;
  	  	// The prefix is the child count after reparenting in three digits, so the third child
  	  	// named Item becomes 003Item.
  	  	obj.name = string.Format("{0:D3}", parentRoot.childCount) + obj.name;
        // The first object added is the leftmost and the latest one the rightmost.
        if (leftestObject == null) {
            leftestObject = obj;
        }
        rightestObject = obj;
        if (objectList == null) {
            objectList = new List<GameObject>();
        }
        objectList.Add(obj);
	}
    
    public void AddEnd() {
        UtilComponent.SetActive(readendObject, false);
        // Only one grid is asked to reposition, with uiGrid taking precedence over speedGrid.
        if (uiGrid) {
            uiGrid.repositionNow = true;
        }else if (speedGrid){
            speedGrid.reposition = true;
        }
        if (scrollPoint != null) {
            // The index passed is the number of children beyond the existing page points.
            int idx = parentRoot.childCount - scrollPoint.points.Length;
            scrollPoint.AddSwitchingPoint(idx);
        }
    }
    
    public void SetViewPrep(bool isViewPrep) {
        this.isViewPrep = isViewPrep;
    }

	public void Update() {
        UpdateCenterItem();
	}

    public void OnNext() {
        if (centerOnChild == null) {
            return;
        }
        // idxActiveObject comes from the last UpdateCenterItem check, so a step only reaches an
        // item that exists in the list.
        if (idxActiveObject + 1 < objectList.Count) {
            centerOnChild.CenterOn(objectList[idxActiveObject + 1].transform);
        }
    }
    
    public void OnBack() {
        if (centerOnChild == null) {
            return;
        }
        if (idxActiveObject - 1 >= 0) {
            centerOnChild.CenterOn(objectList[idxActiveObject - 1].transform);
        }
    }
    
    private void UpdateCenterItem() {
        // Accumulates frame time and checks at most once per checkIntervalTime seconds.
        stopTime += Time.deltaTime;
        if (stopTime < checkIntervalTime) return;
        stopTime = 0;
        var targetObject = objectSelectTarget.targetObject;
        if (targetObject != null && targetObject != centerObject) {
            for (var i = 0 ; i < objectList.Count ; i++) {
                if (targetObject == objectList[i]) {
                    idxActiveObject = i;
                    if (scrollPoint) scrollPoint.SwitchingPoint(i);
                }
            }
            // The left sign is hidden on the first item, the right sign on the last, and the
            // read-end object is shown only on the last.
            UpdateSignObject(leftestObject == targetObject, rightestObject == targetObject);
        }
    }
    private void UpdateSignObject(bool isLeftestNow, bool isRightestNow) {
        // Signs are updated only after SetViewPrep(true).
        if (!isViewPrep) return;
        UtilComponent.SetActive(leftSignObject, !isLeftestNow);
        UtilComponent.SetActive(rightSignObject, !isRightestNow);
        UtilComponent.SetActive(readendObject, isRightestNow);
    }
}
