/*
 * Moves a sprite along a simulated path each frame until its time runs out or it is hit, then
 * passes itself to endCallback. ReserveInitBullet stores the callback, side and maximum height
 * that the short InitBullet overload forwards, so it is called first. InitBullet then sets the
 * start position, speed and lifetime by marker type, and UpdateApearance advances it once per
 * frame. The path is kept in virtualPosition, whose z is a height offset pulled by gravity and
 * added to y only when written to the transform.
 */
using UnityEngine;
public class OtoFlickBullet2 : MonoBehaviour
{
    public UISprite mySprite;
    public string flickSpriteName;
    public string normalSpriteName;
    protected System.Action<OtoFlickBullet2> endCallback;
    private bool isActive;
    private float baseMoveTime = 3.0f;
    private float moveTime = 3.0f;
    private float baseGravity = 550.0f;
    private float moveSpeed = 20.0f;
    private float maxPosY = 300;
    private float dispScale = 1.0f;
    private Transform _transform;
    public Vector2 initVector;
    private Vector3 virtualPosition;
    private float gravity;
    /// <summary>
    /// Set only in ReserveInitBullet; until then it is 0, so GetNowScale returns 1 at every height.
    /// </summary>
    private float reciproclaMaxPos;       //最大高さの逆数
    private float startPosY;
    public enum MARKER_TYPE : int
    {
        NORMAL,// TAP,HOLD,BEAT,GROW・・・弾の速度の向きにフリックする
        FLICK, // 弾の速度と逆の向きでフリックする。
    }
    private bool isLeft;
    private OtoGameRunner runner;
    private MARKER_TYPE markerType;

    // Use this for initialization
    void Awake()
    {
        this._transform = transform;
    }

    public void ReserveInitBullet(System.Action<OtoFlickBullet2> endCallback, float maxHeight, bool isLeft)
    {
        this.endCallback = endCallback;
        this.isLeft = isLeft;
        this.maxPosY = maxHeight;
        reciproclaMaxPos = 1 / maxPosY;
    }

    public void InitBullet(MARKER_TYPE markerType, string spriteName, Vector2 initVec, int nowTime, int endTime)
    {
        InitBullet(this.endCallback, markerType, spriteName, maxPosY, isLeft, initVec, nowTime, endTime);
    }

    public void InitBullet(System.Action<OtoFlickBullet2> endCallback, MARKER_TYPE markerType, string spriteName, float maxHeight, bool isLeft, Vector2 initVec, int nowTime, int endTime)
    {
        this.initVector = initVec;
        this.markerType = markerType;
        this.virtualPosition = this.transform.localPosition;
        // Height at which the display scale is 1; GetNowScale measures from here.
        this.startPosY = virtualPosition.y;
        this.dispScale = 1;
        this.runner = OtoGameRunner.Instance;

        this.isActive = true;
        if (mySprite)
        {
            mySprite.spriteName = spriteName;
        }
        switch (this.markerType)
        {
            case MARKER_TYPE.FLICK:
                //フリック系ターゲットのとき
                this.gravity = 0;
                this.moveTime = baseMoveTime;
                break;
            case MARKER_TYPE.NORMAL:
                this.gravity = this.baseGravity;
                //初速の計算
                this.initVector *= 0.5f;
                this.moveTime = baseMoveTime * 0.5f;
                this.virtualPosition.z = 20.0f;
                break;
        }
    }

    public void UpdateApearance(int time)
    {
        if (isActive && runner.State != runner.StatePaused)
        {
            moveTime -= Time.deltaTime;

            if (moveTime > 0)
            {
                // Reverses x only while moving outward past an edge, so an object still beyond the
                // edge after the flip is not flipped back on the next frame.
                if (this._transform.position.x > runner.rightEnd.position.x)
                {
                    if (this.initVector.x > 0)
                    {
                        this.initVector.x *= -1;
                    }
                }
                else if (this._transform.position.x < runner.leftEnd.position.x)
                {
                    if (this.initVector.x < 0)
                    {
                        this.initVector.x *= -1;
                    }
                }

                // Scale comes from the current y before the move and also multiplies the step, so
                // motion slows as it rises; with maxPosY 300 and start y 0, y 150 gives 0.5 and y
                // 300 gives 0.
                dispScale = GetNowScale(virtualPosition.y);
                virtualPosition.x += initVector.x * Time.deltaTime * moveSpeed * dispScale;
                virtualPosition.y += initVector.y * Time.deltaTime * moveSpeed * dispScale;
                virtualPosition.z -= Time.deltaTime * gravity;

                this.transform.localPosition = ChangeRialPosition(virtualPosition);
                this.transform.localScale = new Vector3(dispScale, dispScale);

            }
            else
            {
                // Clearing isActive makes later updates skip, so expiry calls endCallback once.
                this.moveTime = 0;
                this.isActive = false;
                this.endCallback(this);
            }
        }
    }

    private float GetNowScale(float nowPosY)
    {
        return (-reciproclaMaxPos * ((nowPosY) - startPosY) + 1.0f);
    }

    private Vector3 ChangeRialPosition(Vector3 virtualPos)
    {
        Vector3 newPos = virtualPos;
        newPos.y += virtualPos.z;
        return newPos;
    }

    /// <summary>
    /// There is no isActive check here, so each call invokes endCallback, even after expiry.
    /// </summary>
    public void HitTarget()
    {
        this.moveTime = 0;
        this.isActive = false;
        endCallback(this);
    }
}
