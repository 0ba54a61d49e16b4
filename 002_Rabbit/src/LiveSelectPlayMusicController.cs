/*
 * Plays the short preview music of the selected song: ChangeBGM fades the current music out and,
 * from the fade-out callback, plays the reserved file and fades it in. isActive gates that
 * callback, so StopMusic during a fade-out cancels the new music.
 */
using UnityEngine;

public class LiveSelectPlayMusicController : MonoBehaviour
{
    bool isActive = false;
    string reserveMusicFileName = string.Empty;
    public MstMusicData playingMusic { get; private set; }

    void Awake()
    {
        AppMgrs.audio.SetMusicVolume(Cache.kvsOption.bgmVolume);
    }

    /// <summary>
    /// BGM再生
    /// </summary>
    public void ChangeBGM(MstMusicData mstMusicData)
    {
        // No song, or a song with no short file name, stops the music instead.
        if (mstMusicData == null || string.IsNullOrEmpty(mstMusicData.GetShortMp3FileName()))
        {
            StopMusic();
        }
        else if (playingMusic != mstMusicData)
        {
            // The same MstMusicData object that is already playing does nothing, so reselecting
            // does not restart it.
            isActive = true;
            playingMusic = mstMusicData;
            reserveMusicFileName = mstMusicData.GetShortMp3FileName();
            // ボリュームの初期化とフェードアウトの制御を別々に
            // リセットするとフェードアウトが終了してなくてもボリュームを変えてしまう
            AppMgrs.audio.FadeOutMusic(0.5f, 0.0f, EndFadeOutBgm);
        }
    }

    /// <summary>
    /// BGMが止まったら次の曲の再生開始
    /// </summary>
    void EndFadeOutBgm()
    {
        PlayNewMusic();
    }

    /// <summary>
    /// 楽曲変更時にBGM始まっていない問題の対処(AppAudioSource.csのEnableをうまく呼べない場所に
    /// </summary>
    void PlayNewMusic()
    {
        if (isActive == false)
            return;

        // Also skipped when this object is inactive or the music source is missing; the reserved
        // file is then not played.
        if (gameObject.activeInHierarchy == false)
            return;

        if (AppMgrs.audio == null || AppMgrs.audio.GetSource<AppAudioSource>(AUDIO_TYPE.MUSIC) == null)
            return;

        AppDebug.Log("========PlayNewMusic=========");
        AppMgrs.audio.PlayMusic(reserveMusicFileName);
        AppMgrs.audio.FadeInMusic(0.5f);
    }

    /// <summary>
    /// BGM停止
    /// </summary>
    public void StopMusic()
    {
        AppDebug.Log("===========StopMusic============");
        isActive = false;
        //再生楽曲の消去はフェードアウト後にする
        if (AppMgrs.audio == null)
            return;
        // playingMusic is kept, so ChangeBGM with the same data after a stop plays nothing until
        // Clear runs.
        AppMgrs.audio.InitVolume();
        AppMgrs.audio.StopMusic();
    }

    public void Clear()
    {
        playingMusic = null;
    }

    /// <summary>
    /// 楽曲をフェードアウトするのみで、InitVolumeを呼ばない。
    /// </summary>
    public void FadeOutMusic(float fadeTime = 0.5f)
    {
        // Unlike StopMusic, this leaves the volume and isActive alone, and it clears playingMusic
        // once the fade ends.
        AppMgrs.audio.FadeOutMusic(fadeTime, 0, Clear);
    }
}
