/*
 * Keeps the UIRoot's manual reference size and fit axis matched to AppScreenManager, in Awake and
 * again every frame. Each pass refreshes the manager's size, then writes to the UIRoot only when
 * the int-truncated width or height differs.
 */
using UnityEngine;

[RequireComponent(typeof(UIRoot))]
public class AppScreenScaler : MonoBehaviour
{
    [SerializeField]
    UIRoot uiRoot = null;


    private void Awake()
    {
        this.ResizeFit();
    }

    private void Update()
    {
        this.ResizeFit();
    }

    private void ResizeFit()
    {
        AppScreenManager instance = AppScreenManager.instance;

        instance.UpdateSize();

        // サイズ変更検出
        bool isSizeChanged = false;
        isSizeChanged |= !this.uiRoot.manualWidth.Equals((int)instance.ManualSize.x);
        isSizeChanged |= !this.uiRoot.manualHeight.Equals((int)instance.ManualSize.y);
        if (false == isSizeChanged)
        {
            return;
        }

        // スケーリング変更
        this.uiRoot.fitWidth = instance.IsFitWidth;
        // Exactly one fit axis is enabled: width when the manager reports IsFitWidth, otherwise
        // height.
        this.uiRoot.fitHeight = !instance.IsFitWidth;
        this.uiRoot.manualWidth = (int)instance.ManualSize.x;
        this.uiRoot.manualHeight = (int)instance.ManualSize.y;
    }
}
