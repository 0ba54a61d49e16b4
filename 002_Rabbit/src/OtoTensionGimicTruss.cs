/*
 * Truss gimic that fades the main truss in over about one second after ApearItem1. It swaps front
 * and back sprites per attribute unless in rainbow mode, and flashes OtoChangeAlphas groups chosen
 * by level on each beat. nowTime accumulates in UpdateApearance and PerformBeat measures the beat
 * interval from it, so UpdateApearance must keep running for flash timings to track the beat.
 * PlayFeverAnim hides the object while a movie plays and otherwise sets rainbow mode from max
 * tension.
 */
using UnityEngine;

public class OtoTensionGimicTruss : OtoTensionGimicBase
{
    /// <summary>
    /// Set by ChangeGimicLevel; decides how many flash groups fire on each beat.
    /// </summary>
    private int nowLevel;

    public SpriteRenderer[] mainTussList;
    private float mainTrussAlpha = 0f;
    private bool appearMainTruss;

    /// <summary>
    /// The Lv groups flash on every beat; the Fv groups flash only in rainbow mode.
    /// </summary>
    public OtoChangeAlphas changeAlphasLv0;
    public OtoChangeAlphas changeAlphasLv1;
    public OtoChangeAlphas changeAlphasLv2;
    public OtoChangeAlphas changeAlphasLv3;
    public OtoChangeAlphas changeAlphasLv4;
    public OtoChangeAlphas changeAlphasLv5;

    public OtoChangeAlphas changeAlphasFv0;
    public OtoChangeAlphas changeAlphasFv1;
    public OtoChangeAlphas changeAlphasFv2;
    public OtoChangeAlphas changeAlphasFv3;
    public OtoChangeAlphas changeAlphasFv4;
    public OtoChangeAlphas changeAlphasFv5;

    public SpriteRenderer[] renderersFront;
    public SpriteRenderer[] renderersBack;
    public Sprite redTextureFront;
    public Sprite redTextureBack;
    public Sprite blueTextureFront;
    public Sprite blueTextureBack;
    public Sprite greenTextureFront;
    public Sprite greenTextureBack;
    
    private float nowTime = 0;
    private float prevBeatTime = 0;
    /// <summary>
    /// Time between the last two PerformBeat calls, measured on nowTime.
    /// </summary>
    private float beatInterval = 0;

    public bool isRainbow = false;
    public Color[] rainbowColors;
    private Color spcol;

    private bool feverFlashFrame = true;

    public override void ChangeAttribute(OtoAttribute.ATTRIB attribute)
    {
        base.ChangeAttribute(attribute);
        if(isRainbow)
        {
            return;
        }
        SetAttributeTexture(attribute);
    }

    protected override void Awake()
    {
        foreach (var item in mainTussList)
        {
            // Main truss sprites start fully transparent so the ApearItem1 fade begins from
            // nothing.
            spcol = item.color;
            spcol.a = 0;
            item.color = spcol;
        }

    }

    public override void ApearItem1()
    {
        mainTrussAlpha = 0f;
        appearMainTruss = true;
    }

    void SetAttributeTexture(OtoAttribute.ATTRIB attribute)
    {
        // Any other attribute leaves the sprites unchanged.
        switch (attribute)
        {
            case OtoAttribute.ATTRIB.RED:
                ChangeTexture(redTextureFront, renderersFront);
                ChangeTexture(redTextureBack, renderersBack);
                break;
            case OtoAttribute.ATTRIB.BLUE:
                ChangeTexture(blueTextureFront, renderersFront);
                ChangeTexture(blueTextureBack, renderersBack);
                break;
            case OtoAttribute.ATTRIB.GREEN:
                ChangeTexture(greenTextureFront, renderersFront);
                ChangeTexture(greenTextureBack, renderersBack);
                break;
        }
    }

    void ChangeTexture(Sprite _sprite, SpriteRenderer[] renderers)
    {
        for(int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i] == null)
            {
                continue;
            }
            renderers[i].sprite = _sprite;
        }
    }


    public override void PlayFeverAnim(bool isMaxTension, bool isPlayingMovie = true)
	{
        // The active state changes only when it differs: the object is hidden while a movie plays
        // and shown otherwise.
        if(gameObject.activeSelf == isPlayingMovie)
        {
            gameObject.SetActive(!isPlayingMovie);
        }
        if (!isPlayingMovie)
        {
            // Rainbow mode changes only when no movie is playing, so it keeps its value through a
            // movie.
            isRainbow = isMaxTension;
        }
    }
    public override void ChangeGimicLevel(int level, int _gimicLevelPrev)
    {
        base.ChangeGimicLevel(level, _gimicLevelPrev);
        nowLevel = level;
    }

    public override void PerformBeat(float intervalTime, float invInterval)
    {
        // Example: beats at nowTime 2.0 and 2.5 give beatInterval 0.5; the first beat measures
        // from 0.
        beatInterval = nowTime - prevBeatTime;
        prevBeatTime = nowTime;
        if (isRainbow)
        {
            // feverFlashFrame starts true and is flipped only in the else branch, so its value
            // decides whether rainbow groups flash on this beat.
            if (feverFlashFrame)
            {
                FlashRainbow(beatInterval);
            }
            else
            {
                feverFlashFrame = !feverFlashFrame;
            }
        }
        // Normal flashes run on every beat, including in rainbow mode.
        FlashNormal(beatInterval);
    }

    void FlashNormal(float beatInterval)
    {
        // Groups are cumulative. Level 0 flashes Lv0 and Lv1 at 0.5. Level 2 adds Lv3 at 0.5 and
        // Lv2 at 1.0, and raises Lv1 and Lv0 to 1.5, which FlashAlpha caps to 1. Level 4 adds Lv4
        // and Lv5 at 1.
        if (nowLevel >= 4)
        {
            float vol = 1f;
            FlashAlpha(beatInterval * 0.5f, vol, changeAlphasLv5);
        }
        if (nowLevel >= 3)
        {
            float vol = 1f;
            FlashAlpha(beatInterval * 0.5f, vol, changeAlphasLv4);
        }
        if (nowLevel >= 2)
        {
            // Example: level 2 gives 0.5, level 3 gives 1.0, and level 4 gives 1.5, which is
            // capped to 1.
            float vol = (nowLevel - 1) * 0.5f;
            FlashAlpha(beatInterval * 0.5f, vol, changeAlphasLv3);
        }
        if (nowLevel >= 1)
        {
            float vol = (nowLevel) * 0.5f;
            FlashAlpha(beatInterval * 0.5f, vol, changeAlphasLv2);
        }
        if (nowLevel >= 0)
        {
            float vol = (nowLevel + 1) * 0.5f;
            FlashAlpha(beatInterval * 0.5f, vol, changeAlphasLv1);
            FlashAlpha(beatInterval * 0.5f, vol, changeAlphasLv0);
        }
    }

    void FlashRainbow(float beatInterval)
    {

        float vol = 1f;
        if (nowLevel >= 4)
        {
            FlashAlpha(beatInterval * 0.5f, vol, changeAlphasFv5);
        }
        if (nowLevel >= 3)
        {
            FlashAlpha(beatInterval * 0.5f, vol, changeAlphasFv4);
        }
        if (nowLevel >= 2)
        {
            FlashAlpha(beatInterval * 0.5f, vol, changeAlphasFv3);
        }
        if (nowLevel >= 1)
        {
            FlashAlpha(beatInterval * 0.5f, vol, changeAlphasFv2);
        }
        if (nowLevel >= 0)
        {
            FlashAlpha(beatInterval * 0.5f, vol, changeAlphasFv1);
            FlashAlpha(beatInterval * 0.5f, vol, changeAlphasFv0);
        }
    }
    void FlashAlpha(float intervalTime, float light, OtoChangeAlphas changeAlphas)
    {
        // The flash interval is a quarter of the beat: callers pass half of it and this halves it
        // again, so a 0.5 s beat gives 0.125 s.
        changeAlphas.intervalTime = intervalTime * 0.5f;
        if (light > 1f)
        {
            light = 1f;
        }
        changeAlphas.SetFlash(light);
    }

    public override void UpdateApearance(int _gimicLevel)
    {
        base.UpdateApearance(_gimicLevel);
        nowTime += Time.deltaTime;

        if(appearMainTruss)
        {
            // Alpha rises by 1 per second, so the fade finishes and stops after about one second.
            mainTrussAlpha += Time.deltaTime;
            if(mainTrussAlpha >= 1)
            {
                mainTrussAlpha = 1;
                appearMainTruss = false;
            }
            foreach(var item in mainTussList)
            {
                spcol = item.color;
                spcol.a = mainTrussAlpha;
                item.color = spcol;
            }
        }
    }
}
