/*
 * Plays a full-combo or perfect-combo banner for a stage result and reports back through
 * callbacks. InitResult picks sprites, text and color, then fires the animator trigger.
 * EmitMidAction forwards to the mid callback, and Update finishes once the animator reaches
 * endState. A result without a full combo finishes at once.
 */
using UnityEngine;
using System;

public class OtoDispResult : MonoBehaviour
{
    Action midCallback;
    Action CallBack;

    public UISprite[] mySprites;
    public string[] fullSpriteNames;
    public string[] perfectSpriteNames;
    public UILabel[] labels;

    public Animator myAnimator;
    public UIWidget[] colorWidgets;

    public Color fullComboColor = Color.cyan;
    public Color perfectComboColor = Color.yellow;

    public string startTrigger = "start";
    public string endState = "End";

    public void InitResult(OtoStageResult result, Action midCallback, Action callback)
    {
        this.midCallback = midCallback;
        CallBack = callback;

        var isFullcombo = result.IsFullCombo; 
        var isPerfectCombo = result.IsPerfectCombo;

        if (isFullcombo)
        {
            string msg = string.Empty;
            Color color = Color.white;
            // check isPerfect
            if (isPerfectCombo)
            {
                SetSpriteName(perfectSpriteNames);
                msg = "PERFECT COMBO";
                color = perfectComboColor;
            }
            else
            {
                SetSpriteName(fullSpriteNames);
                msg = "FULL COMBO";
                color = fullComboColor;
            }

            foreach (var label in labels) label.text = msg;
            foreach (var widget in colorWidgets) widget.color = color;
            myAnimator.SetTrigger(startTrigger);
        }
        else
        {
            EndAction();
        }
    }

    /// <summary>
    /// Names are assigned in order, so sprites beyond the name count keep their current sprite;
    /// MakePixelPerfect resizes each to its new sprite.
    /// </summary>
    void SetSpriteName(string[] spriteNames)
    {
        int index = 0;
        foreach (var sprite in mySprites)
        {
            if (spriteNames.Length > index)
            {
                sprite.spriteName = spriteNames[index];
                sprite.MakePixelPerfect();
                index++;
            }
        }
    }

    void Update()
    {
        if (myAnimator.GetCurrentAnimatorStateInfo(0).IsName(endState))
        {
            EndAction();
        }
    }

    public void EmitMidAction()
    {
        AppDebug.Log("EmitMidAction:" + (midCallback != null));
        if (midCallback != null)
        {
            midCallback();
        }
    }

    void EndAction()
    {
        // The end callback is invoked without a null check. Deactivating the object stops Update,
        // so it fires once per showing.
        CallBack();
        gameObject.SetActive(false);
    }
}
