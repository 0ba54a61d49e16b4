/*
 * Debug panel where three sliders set the red, blue and green soul values kept in static fields of
 * DebugTestPlayGame, each shown as a number beside its slider. Start loads the stored values into
 * the sliders and labels, and each slider-change handler writes the scaled slider value back and
 * refreshes its label.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DebugPlayForParamator : MonoBehaviour
{
    //遅延復旧用
    private const float delayRate = 0.5f;

    public GameObject modal;

    /// <summary>
    /// A slider value of 1 stands for 20000, so a stored value of 5000 shows as slider position
    /// 0.25.
    /// </summary>
    private const float maxSoul = 20000f;

    public UISlider redSoul;
    public UISlider blueSoul;
    public UISlider greenoul;

    public UILabel labelSliderRedValue;
    public UILabel labelSliderBlueValue;
    public UILabel labelSliderGreenValue;

    private void Start()
    {
        this.redSoul.value = DebugTestPlayGame.testRedSoul / maxSoul;
        this.blueSoul.value = DebugTestPlayGame.testBlueSoul / maxSoul;
        this.greenoul.value = DebugTestPlayGame.testGreenSoul / maxSoul;

        this.labelSliderRedValue.text = DebugTestPlayGame.testRedSoul.ToString();
        this.labelSliderBlueValue.text = DebugTestPlayGame.testBlueSoul.ToString();
        this.labelSliderGreenValue.text = DebugTestPlayGame.testGreenSoul.ToString();
    }

    public void OnPushActive()
    {
        this.modal.SetActive(true);
    }

    public void OnRedSliderChange()
    {

        // The cast truncates: slider 0.33333 gives 6666.6, which is stored as 6666.
        DebugTestPlayGame.testRedSoul = (int)(redSoul.value * maxSoul);
        this.labelSliderRedValue.text = DebugTestPlayGame.testRedSoul.ToString();
    }

    public void OnBlueSliderChange()
    {

        DebugTestPlayGame.testBlueSoul = (int)(blueSoul.value * maxSoul);
        this.labelSliderBlueValue.text = DebugTestPlayGame.testBlueSoul.ToString();
    }

    public void OnGreenSliderChange()
    {

        DebugTestPlayGame.testGreenSoul = (int)(greenoul.value * maxSoul);
        this.labelSliderGreenValue.text = DebugTestPlayGame.testGreenSoul.ToString();
    }

    public void OnPushOK()
    {
        this.modal.SetActive(false);
    }


}
