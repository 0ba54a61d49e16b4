/*
 * Tracks touches by finger id, giving each one a pooled ScreenTouchComponent marker driven by its
 * own coroutine, and derives a pinch rate from the two markers when exactly two fingers are down.
 * Update starts a TouchRoutine on Began and unregisters the finger on Ended, which ends that
 * routine's loop. Pinch holds the state shared with a ScreenPinchComponent: savePinchRate is the
 * accepted scale, and it survives between pinches. Markers return to the pool 0.7 s after their
 * touch ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenTouchManager : ContentsBehaviour
{
    public Camera                                   tapTargetCamera;
    public DragDetector                             dragDetector;
    public IDictionary<int, ScreenTouchComponent>   screenTouchList     = new Dictionary<int, ScreenTouchComponent>();
    private LinkedList<ScreenTouchComponent>        screenTapPool       = new LinkedList<ScreenTouchComponent>();
    public Pinch                                    pinch               = new Pinch();

    public void Update()
    {
        bool isActiveSelf = false;

        isActiveSelf = false;
        if(Input.touchCount > 0)
        {
            if(isActiveSelf)return;
            foreach (Touch touch in Input.touches)
            {
                if(touch.phase == TouchPhase.Began)
                {
                    StartCoroutine(TouchRoutine(touch.fingerId));
                }
                else
                {
                    if(touch.phase == TouchPhase.Ended)
                    {
                        RemoveScreenTouch(touch.fingerId);
                    }
                }
            }
        }
        else if(Input.touchCount == 0)
        {
            // With no fingers down, the pinch is reset every frame, which also reruns the target's
            // CheckFit.
            pinch.Reset();
            if(!isActiveSelf)return;
            if(Input.GetMouseButtonDown(0))
            {
                StartCoroutine(TouchRoutine(0, true));
            }
            else if(Input.GetMouseButtonUp(0))
            {
                RemoveScreenTouch(0);
            }
        }
        PinchCheck();
    }

    private void PinchCheck()
    {
        // Distance is measured between the markers' world positions, so it is in world units; the
        // dictionary order only decides which marker is first.
        if(Input.touchCount == 2 && screenTouchList.Count == 2)
        {
            Vector3 position1 = Vector3.zero;
            Vector3 position2 = Vector3.zero;
            int count = 1;
            foreach(var pair in screenTouchList)
            {
                if(count == 1)
                {
                    position1 = pair.Value.transform.position;
                }
                if(count == 2)
                {
                    position2 = pair.Value.transform.position;
                }
                count++;
            }
            float currentDistance = Vector3.Distance(position1, position2);
            // A startDistance of 0 marks a new pinch, so its first frame stores the distance and
            // takes the saved rate as the baseline. For example, saved 1.2, start 2 and now 3 give
            // 1.2 × 3 / 2 = 1.8.
            if(pinch.startDistance == 0)
            {
                pinch.startDistance = currentDistance;
                pinch.currentPinchRate = pinch.savePinchRate;
            }
            pinch.pinchRate = pinch.currentPinchRate * (currentDistance / pinch.startDistance);
            // A rate outside the limits is still stored in pinchRate but not saved, so
            // savePinchRate keeps the last accepted value. The limits are the target's pinchMin
            // and pinchMax, or minRate and maxRate when no target is set, all exclusive.
            if(pinch.targetScreenPinchComponent == null)
            {
                if(pinch.minRate < pinch.pinchRate && pinch.pinchRate < pinch.maxRate)
                {
                    pinch.savePinchRate = pinch.pinchRate;
                }
            }
            else
            {
                if(pinch.targetScreenPinchComponent.pinchMin < pinch.pinchRate && pinch.pinchRate < pinch.targetScreenPinchComponent.pinchMax)
                {
                    pinch.savePinchRate = pinch.pinchRate;
                }
            }
            pinch.pinchFlg = true;
        }
        else
        {
            pinch.Reset();
        }
    }

    private IEnumerator TouchRoutine(int index, bool isMouse = false)
    {
		// A finger that is already tracked keeps its running routine, so a second Began for it
		// starts nothing.
		if(screenTouchList.ContainsKey(index))yield break;

        var screenTouch = GetScreenTap();
        screenTouchList.Add(index, screenTouch);

        screenTouch.TouchStart();
        Vector2 startPos    = GetCurrentPosition(index, isMouse);
        Vector2 currentPos  = Vector3.zero;
        
        // タッチあり
        int count = 0;
        while(screenTouchList.ContainsKey(index))
        {
			currentPos = GetCurrentPosition(index, isMouse);
			// A zero position ends tracking, just like the finger's removal from screenTouchList.
			if(currentPos == Vector2.zero)break;

			// Beyond minDragDistance the marker is switched to drag on every frame; otherwise the
			// tap wave is shown once, on the second pass.
			if(Vector3.Distance(currentPos, startPos) > dragDetector.minDragDistance)
            {
                screenTouch.DragStart();
            }
            else if(count.Equals(1))
            {
                screenTouch.TapStart();
            }
            screenTouch.UpdatePosition(currentPos);
            yield return null;
            
            count++;
        }
		RemoveScreenTouch(index);

        screenTouch.TouchEnd();
        // The marker stays active for 0.7 s after TouchEnd before it is deactivated and pooled.
        yield return new WaitForSeconds(0.7f);
        PoolScreenTouch(screenTouch);
    }

    private Vector2 GetCurrentPosition(int index, bool isMouse)
    {
        Vector2 result = Vector2.zero;
        if(isMouse)
        {
            result = Input.mousePosition;
        }
        else
        {
			result = Gesture.GetTouch(index).position;
        }
        return result;
    }

    private void RemoveScreenTouch(int index)
    {
        if(screenTouchList.ContainsKey(index))
        {
            screenTouchList.Remove(index);
        }
    }

    /// <summary>
    /// Takes the oldest pooled marker, or loads a new one under the tap camera and initialises it
    /// with that camera; in both cases the marker is activated.
    /// </summary>
    private ScreenTouchComponent GetScreenTap()
    {
        ScreenTouchComponent result = null;
        if(screenTapPool.Count > 0)
        {
            result = screenTapPool.First.Value;
            screenTapPool.RemoveFirst();
        }
        else
        {
            result = PrefabBehaviour.Load<ScreenTouchComponent>(PREFAB_PATH.PARTS.TAP.TAP_VIEW, tapTargetCamera.transform, "tap");
            result.Init(tapTargetCamera);
        }
        result.SetActive(true);
        return result;
    }

    private void PoolScreenTouch(ScreenTouchComponent screenTouch)
    {
        screenTapPool.AddLast(screenTouch);
        screenTouch.SetActive(false);
    }

    /// <summary>
    /// The rate limits minRate, maxRate and fitRate are fixed at 0.001, 10 and 0.2.
    /// </summary>
    public class Pinch
    {
        public bool     pinchFlg;
        public float    pinchRate;
        public float    startDistance;
        public float    currentPinchRate;
        public float    savePinchRate;
        public float    fitHeightRate;
        public float    fitWidthRate;
        public ScreenPinchComponent targetScreenPinchComponent;
        
        public readonly float minRate  = 0.001f;
        public readonly float maxRate  = 10.0f;
        public readonly float fitRate  = 0.2f;
        public Pinch()
        {
            pinchFlg     	= false;
            pinchRate   	= 0;
            startDistance 	= 0;
            currentPinchRate= 1f;
            savePinchRate	= 1;
            fitHeightRate	= 0f;
            fitWidthRate	= 0f;
        }

        /// <summary>
        /// Ends the current gesture but keeps savePinchRate and the fit rates; the target's
        /// CheckFit runs on every call, not only after a pinch.
        /// </summary>
        public void Reset()
        {
            if(pinchFlg)
            {
                pinchFlg = false;
                pinchRate = 0;
                startDistance = 0;
            }
            if(targetScreenPinchComponent != null)
            {
                targetScreenPinchComponent.CheckFit();
            }
        }

        /// <summary>
        /// Restores the constructor defaults and drops the target component.
        /// </summary>
        public void AllReset()
        {
            pinchFlg     	= false;
            pinchRate   	= 0;
            startDistance 	= 0;
            currentPinchRate= 1f;
            savePinchRate	= 1;
            fitHeightRate	= 0f;
            fitWidthRate	= 0f;
            targetScreenPinchComponent   = null;
        }
    }
}
