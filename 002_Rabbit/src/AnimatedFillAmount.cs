/*
 * Copies the serialized fillAmount onto a UISprite and/or UITexture on the same object each
 * LateUpdate, in edit mode too, so animations can drive either widget's fill.
 */
using UnityEngine;


[ExecuteInEditMode]
public class AnimatedFillAmount : MonoBehaviour {

    UISprite mSprite = null;
    UITexture mTexture = null;

    [Range(0.0f,1.0f)]
    public float fillAmount = 1.0f;

    void OnEnable()
    {
        mSprite = GetComponent<UISprite>();
        mTexture = GetComponent<UITexture>();
        // Applies the value at once rather than waiting for the next frame.
        LateUpdate();
    }

    void LateUpdate()
    {
        if (mSprite != null)
        {
            mSprite.fillAmount = fillAmount;
        }
        
        if (mTexture != null)
        {
            mTexture.fillAmount = fillAmount;
        }
    }
}
