/*
 * Spreads a list of items downward from a shared point at the start, and shrinks every tracked
 * item while any one of them is pressed. AddTarget collects the children of a parent along with
 * their original scales and hooks press and release events on each child. StartAnimation then lets
 * Update move the items over startAnimeTime until the state becomes ACTIVE. The item list and the
 * scale list are matched by index, so they must stay in step.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageGroupListAnimator : ContentsBehaviour
{
  public StageGroupListAnimator.STATE nowState;
  public float height = 70f;
  public float startAnimeTime = 0.2f;
  public float scaleDownRate = 0.6f;
  private float nowTime;
  private List<Transform> targetItemList;
  private List<Vector3> targetBaseSize;

  public void AddTarget(Transform parent, bool isReset = true)
  {
    // With isReset false, new targets are appended, so children of several parents can be
    // combined. A first call always creates the lists.
    if (this.targetItemList == null || isReset)
    {
      this.targetItemList = new List<Transform>();
      this.targetBaseSize = new List<Vector3>();
    }
    foreach (Transform item in parent)
    {
      this.targetItemList.Add(item);
      this.targetBaseSize.Add(item.localScale);
      UIEventTrigger uiEventTrigger = item.GetComponent<UIEventTrigger>();
      if (uiEventTrigger == null)
        uiEventTrigger = item.gameObject.AddComponent<UIEventTrigger>();
      // Handlers are added rather than replaced, so adding the same item twice makes its press and
      // release fire twice.
      uiEventTrigger.onPress.Add(new EventDelegate(new EventDelegate.Callback(this.OnTargetPressed)));
      uiEventTrigger.onRelease.Add(new EventDelegate(new EventDelegate.Callback(this.OnTargetReleased)));
    }
  }

  private void OnTargetPressed()
  {
    for (int index = 0; index < this.targetItemList.Count; ++index)
      this.targetItemList[index].localScale = this.targetBaseSize[index] * this.scaleDownRate;
  }

  private void OnTargetReleased()
  {
    for (int index = 0; index < this.targetItemList.Count; ++index)
      this.targetItemList[index].localScale = this.targetBaseSize[index];
  }

  public void StartAnimation()
  {
    this.nowState = StageGroupListAnimator.STATE.START_ANIMATION;
    this.nowTime = 0.0f;
  }

  public void StartScroll() => this.nowState = StageGroupListAnimator.STATE.ACTIVE;

  public void Update()
  {
    switch (this.nowState)
    {
      case StageGroupListAnimator.STATE.START_ANIMATION:
        this.UpdateStartAnimation();
        break;
      case StageGroupListAnimator.STATE.ACTIVE:
        break;
    }
  }

  private void UpdateStartAnimation()
  {
    this.nowTime += Time.deltaTime;
    // A duration of zero or less finishes in one frame. Otherwise t runs from 0 to 1, so 0.05 s
    // elapsed with startAnimeTime 0.2 gives 0.25.
    float t = !(this.startAnimeTime > 0f) ? 1f : this.nowTime / this.startAnimeTime;
    if (t >= 1f)
    {
      t = 1f;
      this.nowState = StageGroupListAnimator.STATE.ACTIVE;
    }
    // Every item takes x and z from the first item, which must exist. Its y becomes index ×
    // -height × t, so with height 70 and t 1, item 3 sits at -210.
    Vector3 localPosition = this.targetItemList[0].localPosition;
    for (int index = 0; index < this.targetItemList.Count; ++index)
    {
      localPosition.y = index * -this.height * t;
      this.targetItemList[index].localPosition = localPosition;
    }
  }

  public enum STATE
  {
    NONE,
    START_ANIMATION,
    ACTIVE,
  }
}
