/*
 * Slides groups of UI objects in from, or out to, the four screen edges, and switches a further
 * group on or off, giving each object its own start time. A show or hide call first records or
 * restores each edge list's resting positions. It then builds a list of timed entries, sorts it by
 * start time and switches to the moving state. Update starts due entries one per frame, adding a
 * fresh TweenPosition for a move or calling SetActive for a toggle. After the last entry has run
 * or its tween has finished, EndTweenObject places every scheduled object at its end position and
 * calls the callback given to the show or hide call.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectTransitioner : MonoBehaviour
{
  [Header("RIGHT")]
  public List<GameObject> rightObjects = new List<GameObject>();
  /// <summary>
  /// Start time in seconds of the first active object in this list; each later active object starts
  /// delayRight seconds after the one before it.
  /// </summary>
  public float firstDelayRight = 0;
  public float delayRight = 0.1f;
  /// <summary>
  /// Resting localPositions, one per object in list order, recorded on the first show or hide call.
  /// A null list or a count mismatch makes the next call record them again instead of restoring
  /// them.
  /// </summary>
  private List<Vector3> rightBasePositions = null;
  [Header("LEFT")]
  public List<GameObject> leftObjects = new List<GameObject>();
  /// <summary>
  /// With the default first delays the groups start in the order right (0), left (0.15), top
  /// (0.25), activate (0.3), bottom (0.35), because all entries are merged and sorted by start
  /// time.
  /// </summary>
  public float firstDelayLeft = 0.15f;
  public float delayLeft = 0.1f;
  private List<Vector3> leftBasePositions = null;
  [Header("TOP")]
  public List<GameObject> topObjects = new List<GameObject>();
  public float firstDelayTop = 0.25f;
  public float delayTop = 0.1f;
  private List<Vector3> topBasePositions = null;
  [Header("BOTTOM")]
  public List<GameObject> bottomObjects = new List<GameObject>();
  public float firstDelayBottom = 0.35f;
  public float delayBottom = 0.1f;
  private List<Vector3> bottomBasePositions = null;
  [Header("UNACTIVE")]
  public List<GameObject> activateObjects = new List<GameObject>();
  public float firstDelayActivate = 0.3f;
  public float delayActivate = 0.05f;

  [Header("COMMON")]
  public bool reverceWhenHide = false;
  public bool reverceWhenApear = false;

  public AnimationCurve animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
  /// <summary>
  /// Fixed length in seconds of each slide; no inspector field or setter changes it.
  /// </summary>
  private float duration = 0.3f;
  /// <summary>
  /// Distance each object travels: x for the right and left lists, y for the top and bottom lists.
  /// </summary>
  private Vector2 moveBase = new Vector2(APP_DEFINE.SCREEN.CONTENT_MAX.x, APP_DEFINE.SCREEN.CONTENT_MAX.y);

  /// <summary>
  /// MOVE only while entries are still waiting to start; tweens already started keep playing after
  /// the state returns to NONE.
  /// </summary>
  private STATE state;
  /// <summary>
  /// Schedule built by the last show or hide call, sorted by apearTime; EndTweenObject walks it to
  /// place the objects.
  /// </summary>
  private List<TransitionObject> tranObjects;
  /// <summary>
  /// Seconds since the schedule started, summed from Time.deltaTime; nowIndex is the next entry to
  /// start.
  /// </summary>
  private float nowTime;
  private int nowIndex;

  /// <summary>
  /// Called when the current transition ends; a new show or hide call replaces it.
  /// </summary>
  private System.Action CallBack = null;

  private enum STATE
  {
    NONE,
    MOVE,
  }

  void Awake()
  {
    this.state = STATE.NONE;
  }

  void Update()
  {
    switch (this.state)
    {
      case STATE.MOVE:
      this.UpdateTransition();
      break;
    }
  }

  /// <summary>
  /// Shows the objects: each slides from its offset position to its resting position, and activate
  /// objects are switched off now and switched on at their time.
  /// </summary>
  public void SetMoveActive(System.Action callback = null)
  {
    this.CallBack = callback;

    // Restoring the recorded positions first means a show started while objects are offset or
    // mid-slide still ends at the same resting layout.
    this.SetFirstPositions(this.rightObjects, ref this.rightBasePositions);
    this.SetFirstPositions(this.leftObjects, ref this.leftBasePositions);
    this.SetFirstPositions(this.topObjects, ref this.topBasePositions);
    this.SetFirstPositions(this.bottomObjects, ref this.bottomBasePositions);
    this.MakeTransitionItem(true);
  }

  /// <summary>
  /// Hides the objects: each slides from its resting position out by moveBase, in reverse list
  /// order. Activate objects are switched on now and switched off at their time.
  /// </summary>
  public void SetMoveUnActive(System.Action callback = null)
  {
    this.CallBack = callback;

    this.SetFirstPositions(this.rightObjects, ref this.rightBasePositions);
    this.SetFirstPositions(this.leftObjects, ref this.leftBasePositions);
    this.SetFirstPositions(this.topObjects, ref this.topBasePositions);
    this.SetFirstPositions(this.bottomObjects, ref this.bottomBasePositions);
    this.MakeTransitionItem(false);
  }

  /// <summary>
  /// Replaces every list with a new empty one and forgets the resting positions, so nothing moves
  /// until the lists are filled again.
  /// </summary>
  public void ResetMoveActive()
  {
    this.leftObjects = new List<GameObject>();
    this.rightObjects = new List<GameObject>();
    this.topObjects = new List<GameObject>();
    this.bottomObjects = new List<GameObject>();

    this.leftBasePositions = null;
    this.rightBasePositions = null;
    this.topBasePositions = null;
    this.bottomBasePositions = null;
  }

  /// <summary>
  /// Keeps the lists but forgets the resting positions, so the next show or hide records the
  /// objects' current positions as their resting ones.
  /// </summary>
  public void ResetMovePosition()
  {
    this.leftBasePositions = null;
    this.rightBasePositions = null;
    this.topBasePositions = null;
    this.bottomBasePositions = null;
  }

  /// <summary>
  /// Only copies the value; it takes effect on the next show or hide call, because offsets are
  /// computed when the schedule is built.
  /// </summary>
  public void SetMoveBase(ref Vector2 moveBase)
  {
    this.moveBase = moveBase;
  }

  /// <summary>
  /// On first use, or when the list's size has changed, records the current localPositions;
  /// otherwise it puts each object back at its recorded position. A list whose content changed but
  /// whose size did not is restored to the old positions by index.
  /// </summary>
  private void SetFirstPositions(List<GameObject> objects, ref List<Vector3> basePositions)
  {
    if ((basePositions == null)||(basePositions.Count != objects.Count))
    {
      basePositions = new List<Vector3>();
      for (int i = 0; i < objects.Count; i++)
      {
        basePositions.Add(objects[i].transform.localPosition);
      }
    }
    else
    {
      // base_positionsが設定済みであればそちらに戻す
      for (int i = 0; i < objects.Count; i++)
      {
        objects[i].transform.localPosition = basePositions[i];
      }
    }
  }

  private void MakeTransitionItem(bool is_apear)
  {
    // Sign applied to every offset: -1 mirrors all four directions for this call.
    int looseRevers = 1;
    if ((!is_apear)&&this.reverceWhenHide)
      looseRevers = -1;
    else if ((is_apear)&&this.reverceWhenApear)
      looseRevers = -1;

    // Tweens from the previous schedule may still be running; detaching EndTweenObject stops them
    // from ending the new transition or calling the new callback.
    if (this.tranObjects != null)
    {
      foreach (TransitionObject old_obj in this.tranObjects)
      {
        TweenPosition old_tw = old_obj.tranObj.GetComponent<TweenPosition>();
        if (old_tw != null)
          EventDelegate.Remove(old_tw.onFinished, this.EndTweenObject);
      }
    }
    this.tranObjects = new List<TransitionObject>();
    this.SetToTransition(new Vector2(this.moveBase.x * looseRevers, 0), is_apear, this.firstDelayRight, this.delayRight, this.rightObjects);
    this.SetToTransition(new Vector2(-this.moveBase.x * looseRevers, 0), is_apear, this.firstDelayLeft, this.delayLeft, this.leftObjects);
    this.SetToTransition(new Vector2(0, this.moveBase.y * looseRevers), is_apear, this.firstDelayTop, this.delayTop, this.topObjects);
    this.SetToTransition(new Vector2(0, -this.moveBase.y * looseRevers), is_apear, this.firstDelayBottom, this.delayBottom, this.bottomObjects);
    // Activate entries go into the same list so that they are ordered by time together with the
    // moves.
    this.SetToActivate(is_apear, this.firstDelayActivate, this.delayActivate, this.activateObjects);
    // Orders by start time in hundredths of a second, truncated. For example, 0.25 against 0.3
    // gives -5, but 0.301 against 0.3 gives (int)0.1 = 0, so times less than 0.01 s apart compare
    // as equal.
    tranObjects.Sort((TransitionObject x, TransitionObject y) =>
      {
        return (int)((float)(x.apearTime * 100f) - (float)(y.apearTime * 100f));
      });

    // With nothing scheduled (all lists empty, or every sliding object inactive), the end handling
    // and callback run at once, inside this call.
    if (tranObjects.Count == 0)
    {
      this.EndTweenObject();
    }
    else
    {
      this.nowTime = 0f;
      this.nowIndex = 0;
      this.state = STATE.MOVE;
    }
  }

  /// <summary>
  /// 更新.
  /// </summary>
  private void UpdateTransition()
  {
    // Only one entry starts per frame, so entries with equal or already passed start times start
    // on consecutive frames rather than together.
    this.nowTime += Time.deltaTime;
    if (this.nowIndex < this.tranObjects.Count)
    {
      TransitionObject obj = this.tranObjects[this.nowIndex];
      if (obj.apearTime <= this.nowTime)
      {
        this.TrantitionItem(obj);
        ++this.nowIndex;
      }
    }
    else
    {
      // 終了したので終わる
      this.state = STATE.NONE;
    }
  }

  private void TrantitionItem(TransitionObject tran)
  {
    // True only for the last entry in the schedule; only that entry arranges for EndTweenObject to
    // run.
    bool isEnd = ((int)nowIndex + 1) >= this.tranObjects.Count;

    switch (tran.tranType)
    {
      case TransitionObject.TRANSITON_TYPE.ACTIVATE:
      tran.tranObj.gameObject.SetActive(tran.isApear);
      if (isEnd == true)
      {
        // A final toggle has no tween of its own, so the end waits on the nearest earlier move's
        // tween. If that tween is disabled, or no move precedes it, the end runs immediately.
        TweenPosition last_tw = null;
        for (int i = this.nowIndex - 1; i >= 0 && last_tw == null; --i)
        {
          if (this.tranObjects[i].tranType == TransitionObject.TRANSITON_TYPE.MOVE)
            last_tw = this.tranObjects[i].tranObj.GetComponent<TweenPosition>();
        }
        if (last_tw != null && last_tw.enabled)
          EventDelegate.Set(last_tw.onFinished, this.EndTweenObject);
        else
          this.EndTweenObject();
      }
      break;

      case TransitionObject.TRANSITON_TYPE.MOVE:
      // 古いTWEENを削除
      TweenPosition destroy_tw = tran.tranObj.GetComponent<TweenPosition>();
      if (destroy_tw != null)
      {
        // Destroy takes effect at the end of the frame; the new TweenPosition is added alongside
        // it and configured below.
        GameObject.Destroy(destroy_tw);
      }
      TweenPosition tw = tran.tranObj.AddComponent<TweenPosition>();
      tw.animationCurve = this.animationCurve;
      tw.duration = this.duration;
      tw.from = tran.moveFrom;
      tw.to = tran.moveTo;
      // For the last move, the end runs when its tween finishes, and the state drops to NONE here
      // so Update stops at once.
      if (isEnd == true)
      {
        EventDelegate.Set(tw.onFinished, this.EndTweenObject);
        this.state = STATE.NONE;
      }
      tw.PlayForward();
      break;

      // Any other entry type only ends the transition when it is the last one.
      default:
      if (isEnd == true)
      {
        this.EndTweenObject();
      }
      break;
    }
  }

  /// <summary>
  /// Removes the tween from each entry whose hasTweenPos is false, then sets every scheduled object
  /// to its moveTo. This lands sliding objects exactly on their target even if a tween was cut
  /// short.
  /// </summary>
  private void EndTweenObject()
  {
    foreach (TransitionObject tween_obj in this.tranObjects)
    {
      if (!tween_obj.hasTweenPos)
      {
        GameObject.Destroy(tween_obj.tranObj.GetComponent<TweenPosition>());
      }
      // For toggle entries moveTo equals the position at scheduling time, so those objects stay
      // where they were.
      tween_obj.tranObj.transform.localPosition = tween_obj.moveTo;
    }
    if (this.CallBack != null)
      this.CallBack();
  }

  /// <summary>
  /// 動きをTransitionObjとして格納.
  /// </summary>
  /// <param name="add_pos">モブが後ろに下がるために何足して前のにするか.</param>
  /// <param name="is_apear">Is apear.</param>
  /// <param name="first_time">First time.</param>
  /// <param name="delay">Delay.</param>
  /// <param name="objects">Objects.</param>
  private void SetToTransition(Vector2 add_pos, bool is_apear, float first_time, float delay, List<GameObject> objects)
  {
    if (this.tranObjects == null)
    {
      this.tranObjects = new List<TransitionObject>();
    }

    // Active objects start at first_time, first_time + delay, and so on. With first_time 0.15 and
    // delay 0.1, three active objects start at 0.15, 0.25 and 0.35; an inactive object is skipped
    // without using up a step.
    float delay_time = first_time;

    if (is_apear)
    {
      for (int i = 0; i < objects.Count; ++i)
      {
        var item = objects[i];
        if (item.activeInHierarchy == true)
        {
          this.SetToTransitionOne(add_pos, is_apear, delay_time, item);
          delay_time += delay;
        }
      }
    }
    else
    {
      // Hiding walks the list from the end, so the last object leaves first.
      for (int i = objects.Count - 1; i >= 0; --i)
      {
        var item = objects[i];
        if (item.activeInHierarchy == true)
        {
          this.SetToTransitionOne(add_pos, is_apear, delay_time, item);
          delay_time += delay;
        }
      }
    }
  }

  private void SetToTransitionOne(Vector2 add_pos, bool is_apear, float delayTime, GameObject tran_obj)
  {
    // The offset position is the current position plus add_pos, with z kept. For example, a
    // right-list object at (100, 0) with moveBase.x 800 gets (900, 0).
    Vector3 base_pos = tran_obj.transform.localPosition;
    base_pos.x += add_pos.x;
    base_pos.y += add_pos.y;
    TransitionObject tran;
    TransitionObject.TRANSITON_TYPE moveType = TransitionObject.TRANSITON_TYPE.MOVE;
    if (is_apear)
    {
      tran = new TransitionObject(moveType, is_apear, base_pos, tran_obj.transform.localPosition, delayTime, tran_obj);
      // The object is moved to its offset start now, so it waits there until its tween starts.
      tran_obj.transform.localPosition = base_pos;
    }
    else
    {
      // Hiding tweens from the current position to the offset; the object stays where it is until
      // its tween starts.
      tran = new TransitionObject(moveType, is_apear, tran_obj.transform.localPosition, base_pos, delayTime, tran_obj);
    }
    this.tranObjects.Add(tran);
  }

  /// <summary> 移動を伴わずアクティブを変更させる用. </summary>
  /// <param name="is_apear">Is apear.</param>
  /// <param name="first_time">First time.</param>
  /// <param name="delay">Delay.</param>
  /// <param name="objects">Objects.</param>
  private void SetToActivate(bool is_apear, float first_time, float delay, List<GameObject> objects)
  {
    if (this.tranObjects == null)
    {
      this.tranObjects = new List<TransitionObject>();
    }

    float delay_time = first_time;

    for (int i = 0; i < objects.Count; i++)
    {
      var item = objects[i];
      TransitionObject tran;
      TransitionObject.TRANSITON_TYPE tran_type = TransitionObject.TRANSITON_TYPE.ACTIVATE;
      Vector3 base_pos = item.transform.localPosition;
      // Each object is set to the opposite state now, so it stays hidden when showing, or visible
      // when hiding, until its time comes.
      item.transform.gameObject.SetActive(!is_apear);
      tran = new TransitionObject(tran_type, is_apear, base_pos, base_pos, delay_time, item);
      this.tranObjects.Add(tran);
      delay_time += delay;
    }
  }
}
