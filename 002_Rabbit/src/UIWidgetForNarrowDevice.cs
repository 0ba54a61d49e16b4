using UnityEngine;

/// <summary>
/// 画面が縦長端末特化の UIWidget.
/// basePositionWidgetと縦長端末 では UI の配置とサイズを変更する. 
/// </summary>
public class UIWidgetForNarrowDevice : UIWidget
{
    /// <summary> 通常端末での UI の位置とサイズを参照しているUIWidget </summary>
    [SerializeField]
    private UIWidget widget;
    /// <summary> 縦長とみなす上下と左右の値. 小さいほど縦長 </summary>

    [SerializeField]
    private float aspectThreshold = 2f / 3f;

    protected override void Awake()
    {
        base.Awake();
        // Only runs in play mode, so the editor keeps the base layout.
        if (Application.isPlaying == false) return;

        // 端末情報取得
        float screenAspect = (float)Screen.height / Screen.width;

        // 縦長端末かつ、PositionWidgetに Widget がアタッチされているなら縦長対応のパラメータに変更
        if (screenAspect < aspectThreshold || this.widget == null)
        {
            return;
        }

        // UIWidget.anchors(leftAnchor, rightAnchor, topAnchor, bottomAnchor) の値をコピー
        leftAnchor.Set(widget.leftAnchor.relative, widget.leftAnchor.absolute);
        rightAnchor.Set(widget.rightAnchor.relative, widget.rightAnchor.absolute);
        topAnchor.Set(widget.topAnchor.relative, widget.topAnchor.absolute);
        bottomAnchor.Set(widget.bottomAnchor.relative, widget.bottomAnchor.absolute);

        // Anchorを UIWidget に反映させる
        ResetAnchors();
        UpdateAnchors();
    }
}
