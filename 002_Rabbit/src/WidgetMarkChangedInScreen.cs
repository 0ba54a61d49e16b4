/*
 * Watches the object's world position against fixed bounds and calls MarkAsChanged on the required
 * UIWidget when the x or y coordinate crosses between inside and outside. Each axis keeps its last
 * inside/outside result, so the widget is marked only when that result flips.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// UISprite、UILabel、UIWidgetが画面内に入ったらマークを変更する
/// </summary>
[RequireComponent(typeof(UIWidget))]
public class WidgetMarkChangedInScreen : ContentsBehaviour
{
    public float screenLeft = -1.6f;    //左画面外と画面内の判定位置
    public float screenRight = 1.6f;    //右画面外と画面内の判定位置
    public float screenTop = 1.0f;      //上画面外と外画面内の判定位置
    public float screenBottom = -1.0f;  //下画面外と外外画面内の判定位置

    private UIWidget widget;            //UIWidget
    private float preX;                 //前フレームのX座標
    private float preY;                 //前フレームのY座標
    private bool wasInScreenX;          //X座標が画面内にあるかどうか
    private bool wasInScreenY;          //Y座標が画面内にあるかどうか

    //初期化
    public override void Awake()
    {
        base.Awake();

        this.widget = GetComponent<UIWidget>();
    }

    void Update ()
    {
        //画面内と画面外の判定
        if(preX != transform.position.x)
        {
            // The test runs only when x differs from preX. The stored result is updated either
            // way, so the next crossing is compared against it.
            bool b = isInScreenX();
            if(b != wasInScreenX)
            {
                this.widget.MarkAsChanged();
            }
            wasInScreenX = b;
        }
        //画面内と画面外の判定
        if(preY != transform.position.y)
        {
            bool b = isInScreenY();
            if(b != wasInScreenY)
            {
                this.widget.MarkAsChanged();
            }
            wasInScreenY = b;
        }
    }

    //X座標が画面内にあるかどうかを返す
    private bool isInScreenX()
    {
        float x = transform.position.x;
        // Both bounds are inclusive: with the defaults, x = 1.6 counts as inside and 1.61 counts
        // as outside.
        return screenLeft <= x && x <= screenRight;
    }

    //Y座標が画面内にあるかどうかを返す
    private bool isInScreenY()
    {
        float y = transform.position.y;
        return screenBottom <= y && y <= screenTop;
    }
}
