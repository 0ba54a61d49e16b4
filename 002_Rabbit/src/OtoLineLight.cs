/*
 * Fakes a moving light by stepping a container of light chips along local y by onceMoveLength
 * every intervalTime. Awake finds or creates the container. PlayWave rewinds it to zero and shows
 * it. Update keeps stepping until the position reaches maxPoint, then hides the container and
 * stops.
 */
using UnityEngine;

public class OtoLineLight : OtoBehavior {

    public float intervalTime = 0.05f;
    public float onceMoveLength = 75;
    public float maxPoint = 3500;
    public GameObject lightChipPrefab;
    Transform LightChipsParent;
    int nowCount;
    float nowTime;

    /// <summary>
    /// If a prefab is set, it is instantiated as a child with zero local rotation. Otherwise the
    /// first child is used, which requires at least one child to exist.
    /// </summary>
    protected override void Awake ()
    {
        base.Awake ();

        if (LightChipsParent == null)
        {
            if (lightChipPrefab != null)
            {
                LightChipsParent = InstantiateObjects (lightChipPrefab, transform).transform;
                LightChipsParent.localEulerAngles = Vector3.zero;
            }
            else 
            {
                LightChipsParent = transform.GetChild (0);
            }
        }
    }

    public void SetUnActive ()
    {
        LightChipsParent.gameObject.SetActive (false);
    }

    public void PlayWave ()
    {
        // Does nothing while the object is inactive in the hierarchy.
        if (gameObject.activeInHierarchy)
        {
            isActive = true;
            if (LightChipsParent != null)
            {
                LightChipsParent.gameObject.SetActive(true);        
            }
            nowCount = 0;    
            nowTime = 0;
        }
    }

    void Update ()
    {
        if (isActive) {
            nowTime += Time.deltaTime;
            // The leftover time is dropped on reset, so each step takes at least intervalTime.
            // With the defaults, step 47 reaches 3525, which is at least 3500, so the container
            // hides after about 2.4 s.
            if (nowTime > intervalTime) {

                //発光チップ、疑似的に移動。
                Vector3 chipPos = Vector3.zero;
                chipPos.y = nowCount * onceMoveLength;
                LightChipsParent.localPosition = chipPos;

                if (chipPos.y >= maxPoint) {
                    LightChipsParent.gameObject.SetActive(false);
                    isActive = false; 
                }
                nowCount ++;
                nowTime = 0;
            }
        }
    }
}
