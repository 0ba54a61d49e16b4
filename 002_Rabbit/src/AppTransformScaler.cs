/*
 * Rescales this Transform when the screen size changes. Awake records the starting localScale, and
 * each frame compares Screen.width/height with the last size handled before recomputing.
 */
using UnityEngine;


/// <summary>
/// Transform用スクリーンスケーラ.
/// </summary> 
public class AppTransformScaler : MonoBehaviour
{
    Vector3 baseScale;


    /// <summary>
    /// Starts at zero, so the first ResizeFit goes ahead unless the screen reports 0x0.
    /// </summary>
    Vector2 currentSize;


    void Awake()
    {
        this.baseScale = this.transform.localScale;
        this.ResizeFit();
    }

    void Update()
    {
        this.ResizeFit();
    }

    void ResizeFit()
    {
        Vector2 screenSize = new Vector2(Screen.width, Screen.height);

        // 画面サイズが変わっていない場合はスキップ
        if (this.currentSize.x == screenSize.x && this.currentSize.y == screenSize.y) return;

        AppScreenManager instance = AppScreenManager.instance;
        instance.UpdateSize();

        Vector3 rate = instance.GetScaleSize(this.baseScale, false, true);

        // 縦で合わすので、縦の倍率で
        float scaleValue = 1.0f / rate.y;

        // Dividing by the vertical rate shrinks the object as that rate grows: a rate.y of 2 gives
        // half the base scale.
        this.transform.localScale = this.baseScale * scaleValue;

        this.currentSize = screenSize;
    }
}
