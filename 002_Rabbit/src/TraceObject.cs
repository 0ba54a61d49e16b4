/*
 * Makes an object follow a target with a delay by replaying recorded samples. Each TraceItemFactor
 * stores a time, a position and a scale. TraceItem records one every checkInterval of accumulated
 * frame time. At each recording it applies and drops the oldest sample once that sample is
 * waitTime old on the now clock.
 */
using UnityEngine;
using System.Collections.Generic;

[SerializeField]
public class TraceItemFactor
{
    public float    time;
    public Vector3  position;
    public Vector3  scale;

    public TraceItemFactor(float time, Vector3 position, Vector3 scale){
        this.time = time;
        this.position = position;
        this.scale = scale;
    }
}
public class TraceItem : MonoBehaviour
{
    public Transform        target;
    public float            waitTime = 1;
    public float            checkInterval = 0.1f;
    private float           interval;
    private float           now;
    private Vector3         targetPrePos;

    public bool             updateScale = true;
    public bool             stopTargetIsStoping;

    public int              itemCount;

    private LinkedList<TraceItemFactor> tracePositions;

    void Start()
    {
        tracePositions = new LinkedList<TraceItemFactor>();
        targetPrePos = Vector3.zero;
        now = 0;
    }

    void Update()
    {
        // With stopTargetIsStoping set, time accumulates only on frames where the target moved, so
        // a resting target adds no samples.
        if(!stopTargetIsStoping || target.position != targetPrePos)
        {
            interval += Time.deltaTime;
            targetPrePos = target.position;
        }

        if(interval >= checkInterval)
        {
            interval = 0;
            // now advances only by the recording frame's delta, so the lag counts samples; at a
            // steady 1/60 s frame and a waitTime of 1, about 60 samples queue up before the first
            // replay.
            now += Time.deltaTime;
            tracePositions.AddLast(new TraceItemFactor(now, target.position, target.localScale));

            if(tracePositions.Count > 0)
            {
                TraceItemFactor firstItem = tracePositions.First.Value;
                if(now >= (firstItem.time + waitTime))
                {
                    transform.position = firstItem.position;
                    if(updateScale)
                    {
                        transform.localScale = firstItem.scale;
                    }
                    tracePositions.RemoveFirst();
                }
            }
            itemCount = tracePositions.Count;

        }
    }
}
