/*
 * Builds one expandable FAQ row. Init records the collapsed background height and binds the title
 * button. Each title click then toggles three tweens together, so the answer text scales and moves
 * while the background height changes by the answer's height. Init must run before the first
 * click, because the click handler uses the stored height.
 */
using UnityEngine;
using System.Linq;

public class FaqDataView : BaseDataView
{
    [SerializeField]
    private UILabel title;
    [SerializeField]
    private UIWidget background;
    [SerializeField]
    private UILabel underText;
    [SerializeField]
    private TweenHeight tweenHeightBackground;
    [SerializeField]
    private TweenScale tweenScaleText;
    [SerializeField]
    private TweenPosition tweenPositionText;
    [SerializeField]
    private ButtonComponent buttonComponent;

    private int closedBackgroundHeight;

    public void Init(MstFaqData faqData) {
        this.closedBackgroundHeight = background.height;
        this.buttonComponent.BtnInit(this.OnClickTitle, ButtonComponent.Trigger.OnClick);
        UtilComponent.SetLabel(this.title, faqData.question);
        UtilComponent.SetLabel(this.underText, faqData.answer);
    }

    void OnClickTitle() {
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(this.underText.transform);
        this.tweenHeightBackground.to = this.closedBackgroundHeight;
        // The answer bounds are measured on every click, so the expanded height follows the
        // current answer text; e.g. a closed height of 80 and an answer 120 tall give a tween
        // between 200 and 80.
        this.tweenHeightBackground.from = (int)(this.closedBackgroundHeight + bounds.size.y);
        this.tweenScaleText.Toggle();
        this.tweenPositionText.Toggle();
        this.tweenHeightBackground.Toggle();
    }
}
