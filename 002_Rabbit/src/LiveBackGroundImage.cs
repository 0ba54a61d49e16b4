/*
 * Cross-fades the music-select background when the selected background id or difficulty changes.
 * The previous pair is loaded into musicImagePrev at full alpha, the new pair goes into musicImage
 * one frame later, and a coroutine then fades musicImagePrev out and frees its texture. state
 * stays FADING for the whole coroutine, and the last loaded pair is kept so that a repeated
 * request is ignored.
 */
using System.Collections;
using UnityEngine;

/* LiveHomePageのリザルトからの戻りなどで
 * 背景画像がフェードインする。
 */
public class LiveBackGroundImage : ContentsBehaviour
{
    public enum STATE
    {
        NONE,
        FADING,
    }

    public STATE state;

    int prevBackGroundId;
    int preDifficultyLabel;
    public GameImageView musicImage;
    public GameImageView musicImagePrev;

    /// <summary>
    /// Filled on the first read of prevImageAlpha; if musicImagePrev has no AnimatedAlpha it stays
    /// null and the lookup repeats on every read.
    /// </summary>
    AnimatedAlpha _prevImageAlpha;
    public AnimatedAlpha prevImageAlpha
    {
        get
        {
            if (_prevImageAlpha == null)
            {
                _prevImageAlpha = musicImagePrev.GetComponent<AnimatedAlpha>();
            }
            return _prevImageAlpha;
        }
    }

    public void InitFadeImage()
    {
        state = STATE.NONE;
        if (prevImageAlpha != null)
        {
            prevImageAlpha.alpha = 1.0f;
        }
    }

    public void ChangeBackGroundImage(int background_id, int difficulty_label)
    {
        // The same id and label as the last load reload nothing and start no fade.
        if (background_id == prevBackGroundId && difficulty_label == preDifficultyLabel) return;

        if (musicImage != null)
        {
            if (musicImagePrev != null)
            {
                // Hidden first, so when no earlier id was recorded (0) the previous image stays
                // invisible and the new image shows without a fade.
                prevImageAlpha.alpha = 0.0f;
                // ここで前のイメージをセットする
                if (prevBackGroundId != 0)
                {
                    // 前回NULLでない場合だけ差し替え
                    musicImagePrev.LoadMusicSceneImage(prevBackGroundId, preDifficultyLabel);
                    prevImageAlpha.alpha = 1.0f;
                }
                state = STATE.FADING;
                StartCoroutine(FadeOutPrevImage(background_id, difficulty_label));
            }
            else
            {
                musicImage.LoadMusicSceneImage(background_id, difficulty_label);
                prevBackGroundId = background_id;
                preDifficultyLabel = difficulty_label;
            }
        }
    }

    IEnumerator FadeOutPrevImage(int backGroundId, int difficultyLabel)
    {
        var startAlpha = musicImagePrev.texture.color.a;
        startAlpha = 1f;
        prevImageAlpha.alpha = startAlpha;
        yield return null;

        float speed = 3f;
        float alpha = 1.0f;
        musicImage.LoadMusicSceneImage(backGroundId, difficultyLabel);
        prevBackGroundId = backGroundId;
        preDifficultyLabel = difficultyLabel;

        while (true)
        {
            if (alpha <= 0.0f) break;
            prevImageAlpha.alpha = alpha;
            // At speed 3 alpha drops by about 3 per second, so the fade from 1 to 0 takes about a
            // third of a second, roughly 20 frames at 60 fps.
            alpha = alpha - Time.deltaTime * speed;
            yield return null;
        }

        prevImageAlpha.alpha = 0.0f;
        yield return null;
        //前のアセットをアンロード
        Destroy(musicImagePrev.texture.mainTexture);
        musicImagePrev.texture.mainTexture = null;

        state = STATE.NONE;
    }
}
