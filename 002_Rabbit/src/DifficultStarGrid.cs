/*
 * Displays a count as stars on a fixed set of UISprite objects, either by swapping between an on
 * and an off sprite name or by tinting and scaling each sprite. Counts larger than the number of
 * sprites wrap into rounds: round n repaints the same sprites with activeColorList[n] and
 * starScaleList[n]. SetStar either paints everything at once or hands off to the SetStarIE
 * coroutine, which clears the stars, waits startAt, then reveals one star per animateInterval.
 */
using UnityEngine;
using System.Collections;

public class DifficultStarGrid : ContentsBehaviour
{
    public enum STAR_TYPE
    {
        SPRITE_NAME,
        COLOR,
    }

    public STAR_TYPE starType;
    public string spriteBase = "star";
    public string stringOn = "_01";
    public string stringOff = "_02";
    public Color[] activeColorList = new Color[]{ Color.white, Color.white };
    public Color unActiveColor = Color.black;
    public Vector3[] starScaleList = new Vector3[]{ Vector3.one, new Vector3 (1.2f, 1.2f, 1.2f) };
    /// <summary>
    /// Number of SetStar calls still painting. Overlapping animated calls each add one, so isAction
    /// stays true until all of them have finished.
    /// </summary>
    private int actionCnt = 0;

    public UISprite[] starObjects;
    public float animateInterval;
    public float startAt;

    public bool isAction {
        get {
            if (actionCnt <= 0) {
                return false;
            }
            return true;
        }
    }

    public void SetStar (int activeNum)
    {
        actionCnt++;

        // Scale is reset before either path, so stars left by a larger earlier value do not keep
        // an enlarged round scale.
        foreach (var star in starObjects) {
            star.transform.localScale = Vector3.one;
        }

        // Paints synchronously when there is no delay to animate. It also does so when the object
        // is inactive, since Unity cannot start a coroutine on an inactive GameObject.
        if ((animateInterval == 0 && startAt == 0) || !gameObject.activeInHierarchy) {
            // Example: 7 active with 5 sprites gives (6 / 5) + 1 = 2 rounds, and round 1 paints
            // sprites 0 and 1 active in the second color and sprites 2 to 4 off. With 0 active, -1
            // / 5 truncates to 0, so a single round paints every star off.
            int roundNum = ((activeNum - 1) / starObjects.Length) + 1;
            for (var currentRound = 0; currentRound < roundNum; currentRound++){
                for (int i = 0; i < starObjects.Length; i++) {
                    int index = (currentRound * starObjects.Length) + i;
                    bool isActive = index < activeNum;
                    switch (starType)
                    {
                    case STAR_TYPE.SPRITE_NAME:
                        SetSpriteName (starObjects [i], isActive);
                        break;
                    case STAR_TYPE.COLOR:
                        SetColor (starObjects [i], currentRound, isActive);
                        SetScale (starObjects [i], currentRound, isActive);
                        break;
                    }
                }
            }
            actionCnt--;
        } else {
            StartCoroutine (SetStarIE (activeNum));
        }
    }

    IEnumerator SetStarIE (int activeNum)
    {
        // 全て透明にしておく
        foreach (var star in starObjects) {
            switch (starType)
            {
            case STAR_TYPE.SPRITE_NAME:
                SetSpriteName (star, false);
                break;
            case STAR_TYPE.COLOR:
                SetColor (star, 0, false);
                break;
            }
        }

        yield return new WaitForSeconds (startAt);

        // This counts activeNum / length + 1, so 5 of 5 gives 2 rounds; the check below ends the
        // extra round at its first inactive star.
        int roundNum = (activeNum / starObjects.Length) + 1;
        for (var currentRound = 0; currentRound < roundNum; currentRound++){
            for (int i = 0; i < starObjects.Length; i++) {
                int index = (currentRound * starObjects.Length) + i;
                bool isActive = index < activeNum;
                // After the first round, the first inactive star ends the coroutine, so sprites
                // past it keep the previous round's look.
                if (currentRound > 0 && !isActive) {
                    actionCnt--;
                    yield break;
                }
                switch (starType)
                {
                case STAR_TYPE.SPRITE_NAME:
                    SetSpriteName (starObjects [i], isActive);
                    break;
                case STAR_TYPE.COLOR:
                    SetColor (starObjects [i], currentRound, isActive);
                    SetScale (starObjects [i], currentRound, isActive);
                    break;
                }
                yield return new WaitForSeconds (animateInterval);
            }

        }
        actionCnt--;
    }

    void SetSpriteName (UISprite sprite, bool isActive)
    {
        if (isActive) {
            UtilComponent.SetSprite (sprite, spriteBase + stringOn);
        } else {
            UtilComponent.SetSprite (sprite, spriteBase + stringOff);
        }
    }

    void SetColor (UISprite sprite, int round, bool isActive)
    {
        // Rounds past the end of the color list leave the sprite's color unchanged; SetScale
        // treats starScaleList the same way.
        if (activeColorList.Length <= round) {
            return;
        }
        
        if (isActive) {
            UtilComponent.SetWidgetColor (sprite, activeColorList [round]);
        } else {
            UtilComponent.SetWidgetColor (sprite, unActiveColor);
        }
    }

    void SetScale (UISprite sprite, int round, bool isActive)
    {
        if (starScaleList.Length <= round) {
            return;
        }
        if (isActive) {
            sprite.transform.localScale = starScaleList [round];
        } else {
            sprite.transform.localScale = Vector3.one;
        }
    }
}
