/*
 * Fills one gacha result card from a UserCharaData and drives its Animator, choosing between a
 * regular layout under normalRoot and a separate first-UR layout under URRoot. SetGachaCharaData
 * must run first: it loads images, labels and rarity sprites, stores the effect type, the style
 * data and three callbacks, and fills a queue of voice cue names. StartEffect then shows the
 * matching root, fades the BGM and fires the show trigger. Animation events call back into the
 * public methods, which run the stored callbacks, play the queued voices one after another and
 * reset the card in LastProcess before handing control back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ガチャ結果を表示するView.
/// </summary>
public class GachaResultDataView : BaseDataView
{
    /// <summary>編集対象 : 変更をしようとしているGachaResultPanel.</summary>
    public UIPanel panel;
    /// <summary>アニメーション用Animator.</summary>
    public Animator animator;

    /// <summary>通常演出</summary>
    [Header("通常演出")]
    /// <summary>通常演出のRoot</summary>
    public Transform normalRoot;
    /// <summary>表示するキャラクターのテクスチャ</summary>
    public GameImageView charaImage;
    /// <summary>背景</summary>
    public GameImageView bgMain;
    /// <summary>背景(サブ)</summary>
    public GameImageView bgSub;
    /// <summary>背景(サブ)左</summary>
    public GameImageView bgSubScrollLeft;
    /// <summary>背景(サブ)右</summary>
    public GameImageView bgSubScrollRight;
    /// <summary>背景メイン画像</summary>
    public GameImageView iconMain;
    /// <summary>背景メインの下側に配置される背景のアイコン画像(右)</summary>
    public GameImageView rightIconSub;
    /// <summary>背景メインの下側に配置される背景のアイコン画像(左)</summary>
    public GameImageView leftIconSub;
    /// <summary>名前背景画像</summary>
    public GameImageView nameBgMain;
    /// <summary>名前背景画像(サブ)</summary>
    public GameImageView nameBgSub;
    /// <summary>レアリティ画像</summary>
    public UISprite spRarityIcon;
    /// <summary>レアリティ名画像</summary>
    public UISprite spRarityName;
    /// <summary>天井のテクスチャ</summary>
    public UITexture texTopLine;
    /// <summary>天井のテクスチャ(サブ)</summary>
    public UITexture texTopLineSub;
    /// <summary>天井のテクスチャ(影)</summary>
    public UISprite spTopLineSubShadow;
    /// <summary>左側の天井のテクスチャ</summary>
    public UITexture bgSubScrollLeftTexture;
    /// <summary>右側の天井のテクスチャ</summary>
    public UITexture bgSubScrollRightTexture;
    /// <summary>天井マテリアル</summary>
    public Material[] topLines;
    /// <summary>天井マテリアル(サブ)</summary>
    public Material[] topLineSubs;
    /// <summary>キャラクター名</summary>
    public UILabel lblName;
    /// <summary>追加演出用オブジェクト : SSR以上で表示.</summary>
    public GameObject addAction;
    /// <summary>追加エフェクト用オブジェクト</summary>
    public GameObject addEffect;

    /// <summary>ScrollObjectコンポーネント</summary>
    [SerializeField]
    private ScrollObject scrollObject;

    /// <summary>UR演出</summary>
    [Header("UR演出")]
    /// <summary>UR演出のRoot</summary>
    [SerializeField]
    private Transform URRoot;
    /// <summary>背景</summary>
    [SerializeField]
    private GameImageView URBackground;
    /// <summary>表示するキャラクター</summary>
    [SerializeField]
    private GameImageView URCharaImage;
    /// <summary>サイン画像</summary>
    [SerializeField]
    private GameImageView URSign;
    /// <summary>サイン画像(エフェクト)</summary>
    [SerializeField]
    private GameImageView URSignEffect;
    /// <summary>キャラクター名</summary>
    [SerializeField]
    private UILabel lblURName;
    /// <summary>星のオブジェクト</summary>
    [SerializeField]
    private GameObject[] starArray;
    /// <summary>BGMフェードアウト時間</summary>
    [SerializeField]
    private float bgmFadeOutTime;
    /// <summary>BGMフェードイン時間</summary>
    [SerializeField]
    private float bgmFadeInTime;

    /// <summary>キャラクタースタイル</summary>
    private MstCharaStyleData charaStyleData;
    /// <summary>演出タイプ</summary>
    private APP_DEFINE.GACHA.GACHA_EFFECT effectType;

    /// <summary>次のステータスを確認する処理</summary>
    private Action checkNextStatus;
    /// <summary>次のキャラクターを表示する処理</summary>
    private Action showNextCharactor;
    /// <summary>最後の処理</summary>
    private Action lastProcess;

    /// <summary>ガチャボイス演出</summary>
    [Header("ガチャボイス演出")]
    /// <summary>ボイス演出の再生間隔 単位：秒</summary>
    [SerializeField]
    private float intervalSeconds = 0.5f;
    /// <summary>演出で使用するボイスのキュー名</summary>
    private Queue<string> gachaVoiceCueNameQueue = new Queue<string>();
    /// <summary>再生中のガチャボイス演出</summary>
    private Coroutine gachaVoiceCoroutine;

    /// <summary>
    /// ガチャ結果のキャラクターを登録する.
    /// </summary>
    /// <param name="charaData">ガチャ結果のキャラクター.</param>
    /// <param name="effectType">演出タイプ.</param>
    /// <param name="checkNextStatus">次のステータスを確認する処理.</param>
    /// <param name="showNextCharactor">次のキャラクターを表示する処理.</param>
    /// <param name="lastProcess">最後の処理.</param>
    public void SetGachaCharaData(UserCharaData charaData, APP_DEFINE.GACHA.GACHA_EFFECT effectType, Action checkNextStatus, Action showNextCharactor, Action lastProcess)
    {
        // The style data is kept because StartEffect and ShowURMovie read its AnimationType and
        // charaStyleId after this method returns.
        this.charaStyleData = charaData.mstCharaStyle;

        // These callbacks are only stored here; they run later, when animation events call
        // CheckNextStatus, ShowNextCharactor and LastProcess.
        this.checkNextStatus = checkNextStatus;
        this.showNextCharactor = showNextCharactor;
        this.lastProcess = lastProcess;
        this.effectType = effectType;

        // isVoice follows the VOICE flag alone and is set before the cue list is looked up.
        animator.SetBool("isVoice", effectType.HasFlag(APP_DEFINE.GACHA.GACHA_EFFECT.VOICE));
        animator.SetBool("isSecret", charaData.isSecret);
        // Sets the flag for every card, so a reused view does not keep isMovie from an
        // earlier card.
        if (this.charaStyleData.AnimationType == 2)
        {
            animator.SetBool("isMovie", true);
        }
        else
        {
            animator.SetBool("isMovie", false);
        }
        this.gachaVoiceCueNameQueue.Clear();
        if (effectType.HasFlag(APP_DEFINE.GACHA.GACHA_EFFECT.VOICE))
        {
            // Cues come from master data for this character and are queued in list order, which is
            // the order PlayGachaVoiceCoroutine plays them.
            var voiceList = Cache.mst.GetGachaVoiceList(charaData.mstChara);
            foreach (var voice in voiceList)
            {
                // Appends to the queue, which was cleared above, so only this card's cues play.
                this.gachaVoiceCueNameQueue.Enqueue(voice.cueName);
            }
        }
        // With FIRST_UR only the UR widgets are loaded. The normal widgets, rarity sprites and
        // materials keep whatever an earlier card left, and StartEffect hides normalRoot in this
        // case.
        if (effectType.HasFlag(APP_DEFINE.GACHA.GACHA_EFFECT.FIRST_UR))
        {
            SetURCharaData(charaData);
        }
        else
        {
            this.charaImage.LoadCharaImage(charaData.charaId, charaData.isSecret);

            // ガチャ結果ごとに背景画像を取得
            if (charaData.mstProfile.charaType == 1)
            {
                // ゲストキャラクターの場合は属性の無い別の画像を使用する
                this.bgMain.LoadGachaResultImage(charaData.mstChara.teamId, charaData.mstChara.mainAttributeId);
                // For this character type only bgMain is given the attribute; the other images get
                // 0 as the attribute argument.
                this.bgSub.LoadGachaResultImage(charaData.mstChara.teamId, 0);
                this.iconMain.LoadGachaResultImage(charaData.mstChara.teamId, 0);
                this.nameBgMain.LoadGachaResultImage(charaData.mstChara.teamId, 0);
                this.nameBgSub.LoadGachaResultImage(charaData.mstChara.teamId, 0);

                // The side icons are optional; both have to be assigned, or neither is loaded.
                if (this.rightIconSub != null && this.leftIconSub != null)
                {
                    this.rightIconSub.LoadGachaResultImage(charaData.mstChara.teamId, 0);
                    this.leftIconSub.LoadGachaResultImage(charaData.mstChara.teamId, 0);
                }
            }
            else
            {
                this.bgMain.LoadGachaResultImage(charaData.mstChara.teamId, charaData.mstChara.mainAttributeId);
                this.bgSub.LoadGachaResultImage(charaData.mstChara.teamId, charaData.mstChara.mainAttributeId);
                this.iconMain.LoadGachaResultImage(charaData.mstChara.teamId, charaData.mstChara.mainAttributeId);
                this.nameBgMain.LoadGachaResultImage(charaData.mstChara.teamId, charaData.mstChara.mainAttributeId);
                this.nameBgSub.LoadGachaResultImage(charaData.mstChara.teamId, charaData.mstChara.mainAttributeId);

                if (this.rightIconSub != null && this.leftIconSub != null)
                {
                    this.rightIconSub.LoadGachaResultImage(charaData.mstChara.teamId, charaData.mstChara.mainAttributeId);
                    this.leftIconSub.LoadGachaResultImage(charaData.mstChara.teamId, charaData.mstChara.mainAttributeId);
                }
            }

            // キャラ名描画
            UtilComponent.SetLabel(this.lblName, string.Format("{0} {1}", charaData.mstProfile.familyName, charaData.mstProfile.firstName));

            // レアリティによって、表示/非表示するオブジェクトを切り替え
            var changeFlg = 0;
            // changeFlg is the index into topLines and topLineSubs: N 0, R 1, SR 2, SSR 3, UR 4. A
            // rareId that matches no case keeps 0 and leaves the rarity sprites and shadow as they
            // were.
            switch (charaData.mstChara.rareId)
            {
                case (int)APP_DEFINE.CARD.RARE.N: // N
                    UtilComponent.SetSprite(this.spTopLineSubShadow, APP_DEFINE.COLOR.NoneColor);
                    UtilComponent.SetSprite(this.spRarityIcon, "cr_rarity_icon_N");
                    UtilComponent.SetSprite(this.spRarityName, "cr_rarity_name_N");
                    changeFlg = 0;
                    break;
                case (int)APP_DEFINE.CARD.RARE.R: // R
                    UtilComponent.SetSprite(this.spTopLineSubShadow, APP_DEFINE.COLOR.Shadow);
                    UtilComponent.SetSprite(this.spRarityIcon, "cr_rarity_icon_R");
                    UtilComponent.SetSprite(this.spRarityName, "cr_rarity_name_R");
                    changeFlg = 1;
                    break;
                case (int)APP_DEFINE.CARD.RARE.SR: // SR
                    UtilComponent.SetSprite(this.spTopLineSubShadow, APP_DEFINE.COLOR.Shadow);
                    UtilComponent.SetSprite(this.spRarityIcon, "cr_rarity_icon_SR");
                    UtilComponent.SetSprite(this.spRarityName, "cr_rarity_name_SR");
                    changeFlg = 2;
                    break;
                case (int)APP_DEFINE.CARD.RARE.SSR: // SSR
                    UtilComponent.SetSprite(this.spTopLineSubShadow, APP_DEFINE.COLOR.Shadow);
                    UtilComponent.SetSprite(this.spRarityIcon, "cr_rarity_icon_SSR");
                    UtilComponent.SetSprite(this.spRarityName, "cr_rarity_name_SSR");
                    changeFlg = 3;
                    // addAction is switched on only for SSR and UR and is never switched off in
                    // this method; LastProcess hides it, so a reused view depends on that call
                    // running before the next card.
                    UtilComponent.SetActive(this.addAction, true);
                    break;
                case (int)APP_DEFINE.CARD.RARE.UR: // UR
                    UtilComponent.SetSprite(this.spTopLineSubShadow, APP_DEFINE.COLOR.Shadow);
                    UtilComponent.SetSprite(this.spRarityIcon, "cr_rarity_icon_UR");
                    UtilComponent.SetSprite(this.spRarityName, "cr_rarity_name_UR");
                    changeFlg = 4;
                    UtilComponent.SetActive(this.addAction, true);
                    break;
                default:
                    break;
            }

            // 画像代入
            if (this.topLines.Length > changeFlg)
            {
                // The Length check skips the assignment when the array is shorter than the index.
                // For example, with three materials an SSR (index 3) keeps the previous material.
                this.texTopLine.material = this.topLines[changeFlg];
            }
            if (this.topLineSubs.Length > changeFlg)
            {
                this.texTopLineSub.material = this.topLineSubs[changeFlg];
            }

            if (this.bgSubScrollLeftTexture != null)
            {
                // Both scroll strips reuse the texture read from bgSub right after the load call
                // above, so they show the same image as bgSub.
                this.bgSubScrollLeftTexture.mainTexture = this.bgSub.GetTexture();
            }

            if (this.bgSubScrollRightTexture != null)
            {
                this.bgSubScrollRightTexture.mainTexture = this.bgSub.GetTexture();
            }

            // addEffect is turned on for every rarity on this path and turned off again in
            // LastProcess.
            UtilComponent.SetActive(this.addEffect, true);
        }
    }

    /// <summary>
    /// Loads the first-UR layout: background, character, both signature images and the name, then
    /// shows at most one star.
    /// </summary>
    private void SetURCharaData(UserCharaData charaData)
    {
        this.URBackground.LoadImage(charaData.charaId);
        this.URCharaImage.LoadCharaImage(charaData.charaId, charaData.isSecret);
        this.URSign.LoadSingImage(charaData.mstProfile.charaProfileId);
        this.URSignEffect.LoadSingImage(charaData.mstProfile.charaProfileId);

        // キャラ名描画
        UtilComponent.SetLabel(this.lblURName, string.Format("{0} {1}", charaData.mstProfile.familyName, charaData.mstProfile.firstName));

        // 星のオブジェクトを一旦非表示に
        for (var i = 0; i < this.starArray.Length; i++)
        {
            // Every star is hidden first, so only the one chosen below stays visible when the view
            // is reused.
            UtilComponent.SetActive(this.starArray[i], false);
        }

        // 固定UR用
        switch (charaData.mstProfile.charaProfileId)
        {
            // Profile ids 1 to 10 map to stars 0 to 9, and ids 41 and 42 map to stars 10 and 11,
            // so starArray needs 12 entries for these ids. Any other id shows no star.
            case 1:
                UtilComponent.SetActive(this.starArray[0], true);
                break;
            case 2:
                UtilComponent.SetActive(this.starArray[1], true);
                break;
            case 3:
                UtilComponent.SetActive(this.starArray[2], true);
                break;
            case 4:
                UtilComponent.SetActive(this.starArray[3], true);
                break;
            case 5:
                UtilComponent.SetActive(this.starArray[4], true);
                break;
            case 6:
                UtilComponent.SetActive(this.starArray[5], true);
                break;
            case 7:
                UtilComponent.SetActive(this.starArray[6], true);
                break;
            case 8:
                UtilComponent.SetActive(this.starArray[7], true);
                break;
            case 9:
                UtilComponent.SetActive(this.starArray[8], true);
                break;
            case 10:
                UtilComponent.SetActive(this.starArray[9], true);
                break;
            case 41:
                UtilComponent.SetActive(this.starArray[10], true);
                break;
            case 42:
                UtilComponent.SetActive(this.starArray[11], true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 演出を開始する.
    /// </summary>
    public void StartEffect()
    {
        // Exactly one of the two roots is active, chosen by the FIRST_UR flag stored in
        // SetGachaCharaData.
        UtilComponent.SetActive(this.normalRoot, !effectType.HasFlag(APP_DEFINE.GACHA.GACHA_EFFECT.FIRST_UR));
        UtilComponent.SetActive(this.URRoot, effectType.HasFlag(APP_DEFINE.GACHA.GACHA_EFFECT.FIRST_UR));

        string animName;
        // Masking with LEFT selects "show2" whenever that bit is set, whatever other bits
        // effectType carries; otherwise "show" is used.
        switch (effectType & APP_DEFINE.GACHA.GACHA_EFFECT.LEFT)
        {
            case APP_DEFINE.GACHA.GACHA_EFFECT.LEFT:
                animName = "show2";
                break;
            default:
                animName = "show";
                break;
        }
        // For FIRST_UR the trigger chosen above is replaced by "showURMovie" or "showUR" and the
        // BGM fades out; every other card fades the BGM in.
        if (effectType.HasFlag(APP_DEFINE.GACHA.GACHA_EFFECT.FIRST_UR))
        {
            AppMgrs.audio.FadeOutBgm(this.bgmFadeOutTime);
            if (this.charaStyleData.AnimationType == 2)
            {
                animName = "showURMovie";
            }
            else
            {
                animName = "showUR";
            }
        }
        else
        {
            AppMgrs.audio.FadeInBgm(this.bgmFadeInTime);
        }

        // Only one trigger is set per call; the Animator's own transitions and events carry the
        // sequence on from here.
        animator.SetTrigger(animName);
    }

    /// <summary>
    /// 動画再生演出を開始する.
    /// </summary>
    public void ShowURMovie()
    {
        // When the movie ends, the dialog is hidden first, and then "endURMovie" lets the Animator
        // leave the movie state.
        DialogManager.Show<MoviePlayDialog>().SetEndMovieAction(() =>
        {
            DialogManager.Hide();
            this.animator.SetTrigger("endURMovie");
        }).SetData(
            string.Format(APP_DEFINE.FILE.FORMAT_USM_CHARA, charaStyleData.charaStyleId), // 動画のKEY
            MST_MESSAGE.PV_DOWNLOAD_WARNING, // ダウンロード中テキスト
            MST_MESSAGE.CHARA.SKIP_CHARA_ANIMATION, // スキップボタンのテキスト
            false, // アニメーション
            false, // ループ
            Color.white, // 画面の色
            0.5f // 再生時間の割合
        );
    }


    /// <summary>
    /// 全てのガチャボイス演出を再生する.
    /// </summary>
    private IEnumerator PlayGachaVoiceCoroutine()
    {
        // The voice source is fetched once and polled for each cue.
        AppCriAtomSource voiceSource = AppMgrs.audio.GetSource<AppCriAtomSource>(AUDIO_TYPE.VOICE);

        while (this.gachaVoiceCueNameQueue.Count > 0)
        {
            // ガチャボイス演出を再生する.
            AppMgrs.audio.PlayVoice(this.gachaVoiceCueNameQueue.Dequeue());

            // A newly requested cue sits in Prep before it plays. Waiting that out keeps the
            // IsPlaying loop below from ending at once, before the cue has started.
            while (voiceSource.Source.status == CriAtomSource.Status.Prep)
            {
                yield return null;
            }

            while (voiceSource.IsPlaying)
            {
                yield return null;
            }

            // 待機
            if (this.gachaVoiceCueNameQueue.Count > 0)
            {
                // The pause is inserted only between cues, not after the last one.
                yield return new WaitForSeconds(this.intervalSeconds);
            }
        }

        // This line runs only if the coroutine reaches its end; when LastProcess stops the
        // coroutine, this trigger is not set.
        this.animator.SetTrigger("endVoice");
    }

    /// <summary>
    /// Animationから呼ぶメソッド.
    /// 次のステータスを確認し、残りのキャラクター演出またはアンコモンへの遷移を実行する.
    /// </summary>
    public void CheckNextStatus()
    {
        // Throws NullReferenceException if an animation event fires before SetGachaCharaData has
        // stored a callback.
        this.checkNextStatus();
    }

    /// <summary>
    /// Animationから呼ぶメソッド.
    /// 次のキャラクターを表示する.
    /// </summary>
    public void ShowNextCharactor()
    {
        this.showNextCharactor();
    }

    /// <summary>
    /// Animationから呼ぶメソッド.
    /// 次の演出の待機無しにアンコモンへ進行できる状態になった時に実行。
    /// </summary>
    public void LastProcess()
    {
        // scrollObject is optional; when it is assigned, its position is reset for the next card.
        if (this.scrollObject != null)
        {
            // ScrollObjectの初期化
            this.scrollObject.InitPosition();
        }

        // ガチャボイス演出の再生を終了する
        if (this.gachaVoiceCoroutine != null)
        {
            // Stopping here cuts off the remaining cues so they do not carry over into the next
            // card. The reference is cleared so a later call does not try to stop the same
            // coroutine again.
            StopCoroutine(this.gachaVoiceCoroutine);
            this.gachaVoiceCoroutine = null;
        }

        // 追加演出オブジェクトは非表示に
        UtilComponent.SetActive(this.addAction, false);
        // The extra objects and both roots are hidden before the callback, so the next card starts
        // from a hidden state.
        UtilComponent.SetActive(this.addEffect, false);
        UtilComponent.SetActive(this.normalRoot, false);
        UtilComponent.SetActive(this.URRoot, false);

        // The callback runs last, after this view has been reset.
        this.lastProcess();
    }

    /// <summary>
    /// SEを鳴らす.
    /// </summary>
    /// <param name="seId">SEのID.</param>
    public void GachaPlaySE(APP_DEFINE.SE_ID seId)
    {
        AppMgrs.audio.PlaySe(seId);
    }

    /// <summary>
    /// Animationから呼ぶメソッド.
    /// ガチャボイス演出を再生する.
    /// </summary>
    public void GachaPlayVoice()
    {
        // ガチャボイス演出が設定されていない場合は再生しない
        if (this.gachaVoiceCueNameQueue.Count == 0)
        {
            // The queue is empty when the VOICE flag was not set or master data gave no cues, and
            // in that case no coroutine is started.
            return;
        }

        // キャラクターごとのボイス演出を再生する.
        this.gachaVoiceCoroutine = StartCoroutine(this.PlayGachaVoiceCoroutine());
    }

    /// <summary>
    /// BGMをフェードインする.
    /// </summary>
    public void FadeInBGM()
    {
        // Uses the same fade as the non-UR branch of StartEffect, with bgmFadeInTime.
        AppMgrs.audio.FadeInBgm(this.bgmFadeInTime);
    }
}
