/*
 * Per-line touch target that turns raw touch positions into touch and drag signals for
 * OtoInputPort. Initialize must run first to set the line number and create the marker queue. Each
 * UpdateInput call picks the touch nearest the target and reports whether it lies inside the tap
 * radius. While a drag goes on, it reports the offset from a start point that moves up every 0.2
 * seconds. OnPerformed halts drag reports until the drag ends, and OnPress forwards button
 * presses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class OtoTargetMarker : OtoBehavior
{
    //【プロパティ】
    public int lineNumber { get; private set; }// ベースラインの番号
    public UISprite ButtonSprite;

    //【外部メンバ】
    Queue<OtoNoteMarker> markerQueue;

    //【内部メンバ】
    public float OuterRadius = 50.0f;//押した判定外周
    public float InnerRadius = 20.0f;//押した判定内周
    /// <summary>
    /// Both radii are compared against squared distances. Once a drag has started it survives out
    /// to 0.9 before it counts as released, which is wider than the 0.6 needed to start it.
    /// </summary>
    private float touchLength = 0.6f;//タップ判定距離
    private float dragLength = 0.9f;//ドラッグ判定距離　

    //判定触れているかどうか
    private bool isTouching = false;
    public GameObject touchingObject = null;

    //長押し状況か
    private bool isDragging = false;
    private float nowTime = 0;
    private float resetTime = 0.2f;

    //開始地点
    private Vector2 startPos = Vector2.zero;
    private Vector2 preTaped = Vector2.zero;
    private Vector2 dragDelta = Vector2.zero;

    //ターゲット上でエフェクトを出しているか
    private bool isPerforming = false;


    //初期化処理
    public void Initialize(int linenumber, OtoTimeline line)
    {
        this.lineNumber = linenumber;
        this.markerQueue = new Queue<OtoNoteMarker>();
    }

    // ターゲットにマーカーが沿えられるときに呼ばれる処理
    public void AddMarker(OtoNoteMarker marker)
    {
        if (!this.markerQueue.Contains(marker))
        {
            this.markerQueue.Enqueue(marker);
        }
    }

    public void UpdateInput(Vector2[] touchPositions)
    {
        var touchIndex = 0;
        var touchlength = float.MaxValue;
        // With an empty array, touchlength stays at float.MaxValue, so nothing counts as touching.
        for (var i = 0; i < touchPositions.Length; i++)
        {
            var spX = touchPositions[i].x - this.transform.position.x;
            var spY = touchPositions[i].y - this.transform.position.y;
            var touchDistance = (spX * spX) + (spY * spY);

            //最も近い
            if (touchlength > touchDistance)
            {
                touchlength = touchDistance;
                touchIndex = i;
            }

        }
        var isDraggingNow = this.isDragging;
        isTouching = touchlength < (touchLength * touchLength);

        if (isDraggingNow)//ドラッグ中だった場合
        {
            //離したか
            isDragging = (touchlength < (dragLength * dragLength)) ? true : false;

            nowTime += Time.deltaTime;

            // After each 0.2 s of continuous drag, the start point moves to the last recorded
            // touch, so the reported delta reflects only recent motion.
            if (nowTime >= resetTime)
            {
                nowTime = 0;
                startPos = preTaped;
            }
        }
        else
        {
            isDragging = isTouching;
            nowTime = 0;
            if (isTouching)
            {
                //ドラッグの開始
                startPos = touchPositions[touchIndex];
            }

        }

        //入力判定の更新
        OtoInputPort.Instance.SetTargetTouch(isTouching, lineNumber);

        //エフェクトが終了したとき
        if (!isDragging)
        {
            isPerforming = false;
        }

        //長押し判定
        if (isDragging && (!isPerforming))
        {
            //スライド差分を求める すでにタッチしているとき　
            if (isDraggingNow)
            {
                dragDelta = touchPositions[touchIndex] - startPos;
                OtoInputPort.Instance.SetTargetDrag(dragDelta, lineNumber);
            }

            //スライド差分を取る用
            preTaped = touchPositions[touchIndex];
        }

    }

    //エフェクトの実行状況を止める
    public void OnPerformed()
    {
        this.isDragging = false;
        this.isPerforming = true;
    }

    //表示の更新
    public void UpdateApearance(int time, int gimicLevel)
    {
    }

    /// <summary>
    /// When isDown is true the push state goes to OtoInputPort and the sprite turns grey; when
    /// false, the sprite goes back to white.
    /// </summary>
    private void OnPress(bool isDown)
    {
        OtoInputPort.Instance.SetTargetPush(isDown, lineNumber);

        if (this.ButtonSprite)
        {
            if (isDown)
            {
                ButtonSprite.color = Color.gray;
            }
            else
            {
                ButtonSprite.color = Color.white;
            }
        }
    }
}
