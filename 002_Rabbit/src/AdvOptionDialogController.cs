/*
 * Story-mode option dialog that edits the BGM volume, the voice volume and a five-step text speed,
 * all stored in Cache.kvsOption. When it appears, it copies the cached values into the sliders and
 * the typewriter sample and lights the speed switch whose speed matches the cached one. Choosing a
 * switch writes the new speed to the cache at once. The slider save handlers write to the cache
 * and to the live audio source, so the change is heard immediately.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;


/// <summary>
/// ストーリーフローのオプション
/// </summary>
public class AdvOptionDialogController : BaseDialogController
{
    public UISlider slidBgmVolume = null;
    public UILabel lblBgmVolime = null;
    public UISlider slidVoiceVolume = null;
    public UILabel lblVoiceVolume = null;

    public UILabel lblSlow = null;
    public UILabel lblFast = null;

    public TypewriterEffect typeTextSample = null;
    public UILabel lblTypeTextSample = null;
    public List<SpriteSwitchingComponent> spswTextSwitchList = new List<SpriteSwitchingComponent>();
    /// <summary>
    /// Maps a 1-based switch number to APP_DEFINE.STORY.TEXT_SPEED. Switch n lights
    /// spswTextSwitchList[n-1] and uses TEXT_SPEED[n-1], so the list needs at least five entries.
    /// </summary>
    private IDictionary<int, int> textSpeedDic = new Dictionary<int, int>
    {
        { 1, APP_DEFINE.STORY.TEXT_SPEED[0] },
        { 2, APP_DEFINE.STORY.TEXT_SPEED[1] },
        { 3, APP_DEFINE.STORY.TEXT_SPEED[2] },
        { 4, APP_DEFINE.STORY.TEXT_SPEED[3] },
        { 5, APP_DEFINE.STORY.TEXT_SPEED[4] },
    };
    public override string Path
    {
        get
        {
            return "Prefabs/Dialog/ADV/AdvOptionDialog";
        }
    }

    protected override void ViewActionPrep()
    {
        UtilComponent.SetLabel(lblBgmVolime, MST_MESSAGE.OPTION.SET_BGM_VOLUME);
        UtilComponent.SetLabel(lblVoiceVolume, MST_MESSAGE.OPTION.SET_VOICE_VOLUME);
        UtilComponent.SetLabel(lblSlow, MST_MESSAGE.OPTION.TEXT_SPEED_SLOW);
        UtilComponent.SetLabel(lblFast, MST_MESSAGE.OPTION.TEXT_SPEED_FAST);
        base.ViewActionPrep();
    }
    protected override void ViewActionWillApper()
    {
        base.ViewActionWillApper();
        slidBgmVolume.value = Cache.kvsOption.bgmVolume;
        slidVoiceVolume.value = Cache.kvsOption.voiceVolume;
        typeTextSample.charsPerSecond = Cache.kvsOption.textSpeedVolume;

        // If the cached speed matches no entry, no switch is lit. Each match calls
        // TextSwitchChenge, which also writes the same speed back to the cache.
        foreach (KeyValuePair<int, int> KeyValue in textSpeedDic)
        {
            if (KeyValue.Value == Cache.kvsOption.textSpeedVolume)
            {
                TextSwitchChenge(KeyValue.Key);
            }
        }

        UtilComponent.SetLabel(lblTypeTextSample, MST_MESSAGE.OPTION.SAMPLE_TEXT);
        lblTypeTextSample.pivot = UIWidget.Pivot.Left;
    }

    /// <summary>
    /// buttonName must parse as an integer key from 1 to 5. Non-numeric text makes int.Parse throw,
    /// and a number outside 1 to 5 fails at the list or dictionary lookup.
    /// </summary>
    public void SelectSwitch(string buttonName)
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT);
        TextSwitchChenge(int.Parse(buttonName));
    }

    /// <summary>
    /// Every switch is turned off first, so exactly one stays lit. For example, switchNumber 3
    /// lights list index 2 and sets both the cache and the sample speed to TEXT_SPEED[2].
    /// </summary>
    private void TextSwitchChenge(int switchNumber)
    {
        foreach(SpriteSwitchingComponent spsw in spswTextSwitchList)
        {
            spsw.SetViewSpriteImage(false);
        }
        spswTextSwitchList[switchNumber-1].SetViewSpriteImage(true);

        Cache.kvsOption.textSpeedVolume = textSpeedDic[switchNumber];
        typeTextSample.charsPerSecond = textSpeedDic[switchNumber];
    }

    public void PreViewTextSpeed()
    {
        // The sample text is assigned after a 0.2 second delay rather than immediately.
        CallbackWaitForSeconds(() =>
        {
            typeTextSample.myText = MST_MESSAGE.OPTION.SAMPLE_TEXT;
        }, 0.2f);
    }

    /// <summary>
    /// Writing BaseVolume on the BGM source applies the slider value at once, while the cache keeps
    /// it for later.
    /// </summary>
    public void SaveBgm()
    {
        Cache.kvsOption.bgmVolume = slidBgmVolume.value;
        AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.BGM).BaseVolume=slidBgmVolume.value;
    }

    public void SaveVoice()
    {
        Cache.kvsOption.voiceVolume = slidVoiceVolume.value;
        AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.VOICE).BaseVolume = slidVoiceVolume.value;
    }
}
