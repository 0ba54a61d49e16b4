/*
 * Shows details of a gacha group's pickup characters in a looping carousel, with one card view per
 * passed character id and a detail panel for the centred card. A button cycles the shown rarity of
 * the same character style. SetData stores the id list, the start index and the group id, and
 * ViewActionPrep builds the cards and the loop. Every carousel change or switch-button press goes
 * through UpdateDetail, which resolves centerCharaId to the character of the same style at
 * currentRareId and then computes nextRareId. The switch button is hidden and shown again by a
 * coroutine guarded by the animating flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ガシャピックアップキャラ詳細ダイアログ
/// </summary>
public class GachaPickUpCharaDetailDialog : BaseDialogController
{
    /// <summary>
    /// キャラ切り替え用の矢印
    /// </summary>
    [SerializeField]
    GameObject[] arrows;
    /// <summary>
    /// 詳細部分のデータビュー
    /// </summary>
    [SerializeField]
    GachaPickUpCharaDetailDataView detailDataview;

    /// <summary>
    /// 別レアリティを表示するボタン
    /// </summary>
    [SerializeField]
    GameObject switchRareButton;
    /// <summary>
    /// switchRareButtonのスプライト
    /// </summary>
    [SerializeField]
    UISprite switchRareButtonSprite;
    /// <summary>
    /// switchRareButtonのアニメーター
    /// </summary>
    [SerializeField]
    Animator switchRareAnimator;
    /// <summary>
    /// switchRareButtonの切り替え時のエフェクト
    /// </summary>
    [SerializeField]
    List<ParticleSystem> switchRareButtonEffects;

    /// <summary>カード切り替え時のアニメーター</summary>
    [SerializeField]
    private Animator cardAnimator;

    /// <summary>
    /// Carousel holding the card views; its contentActiveNo is used as an index into both charaIds
    /// and charaCardDataViews, which are built in the same order.
    /// </summary>
    [SerializeField]
    private LoopContents loopContents;
    [SerializeField]
    private UILabel notification;
    /// <summary>
    /// One card view per entry of charaIds, in the same order.
    /// </summary>
    private List<CharaCardDataView> charaCardDataViews;

    [SerializeField]
    private GameObject secretObj;
    
    //UR出現演出（動画再生する）のオブジェクト
    [SerializeField]
    protected GameObject urMovieAnimationObject;

    /// <summary>
    /// True while WaitHideButtonColutine runs; it stops a second hide/show sequence from starting.
    /// </summary>
    private bool animating;

    /// <summary>ガチャを引くキャラid一覧</summary>
    List<int> charaIds;
    //中心のキャラのid
    int centerCharaId;
    //中心のキャラのインデックス
    int centerCharaIndex;
    /// <summary>現在のレアリティid</summary>
    int currentRareId = 1;//レアリティidは1から
    /// <summary>チェックボタンを押して切り替わるレアリティid</summary>
    int nextRareId = 1;
    //ガチャで解禁されるレアリティの上限値
    int viewCharaRareLimit;

    /// <summary>
    /// Key into Cache.mst.gachaGroup, used for the rarity limit and the secret-character list.
    /// </summary>
    private int gachaGroupId;

    /// <summary>
    /// ダイアログの呼び出しもとから引数リストを受け取る処理
    /// </summary>
    /// <param name="args">引数リスト</param>
    public override DialogController SetData(params object[] args)
    {
        // args[0] must be a List<int>, since the as-cast gives null for any other type; args[1]
        // and args[2] are unboxing casts and must be boxed ints.
        charaIds = args[0] as List<int>;
        centerCharaIndex = (int)args[1];
        gachaGroupId = (int)args[2];

        // Starts as the tapped character; UpdateDetail later replaces it with the same-style
        // character at the shown rarity.
        centerCharaId = charaIds[centerCharaIndex];
        // Caps how far GetNextRareId lets the rarity cycle go.
        viewCharaRareLimit = Cache.mst.gachaGroup[gachaGroupId].viewCharaRareLimit;

        return this;
    }

    public override string Path { get { return "Prefabs/Dialog/Gacha/GachaPickUpCharaDetailDialog"; } }

    protected override void ViewActionPrep()
    {

        // Cards are created in charaIds order, so loop slot i shows charaIds[i].
        charaCardDataViews = charaIds.Select(CreateCardDataView).ToList();
        var loopInfos = charaCardDataViews.Select(e => new LoopContentInfo(e.gameObject)).ToArray();
        var pointer = UtilComponent.GetPreLoadPrefab(PREFAB_PATH.PARTS.CHARA.POINTER);
        // Set before Init so the loop opens on the tapped character.
        loopContents.firstActiveIdx = centerCharaIndex;
        loopContents.Init(loopInfos, pointer, OnCharaChanged);

        // Taken from the tapped character before UpdateDetail, which is called with reset false
        // and so keeps this value.
        currentRareId = Cache.mst.chara[centerCharaId].rareId;
        UpdateDetail(centerCharaIndex, false);

        // Runs after UpdateDetail so the secret check uses the resolved centerCharaId.
        SetSecretImage();

        // The arrows are shown only when there is more than one character to switch between.
        arrows.Foreach(e => e.SetActive(charaIds.Count > 1));

        UtilComponent.SetLabel(notification, MST_MESSAGE.GACHA.GACHA_PICK_UP_CHARA_DETAIL_NOTIFICATION);

        ViewPreped();
    }

    protected override void ViewActionWillApper()
    {
        // The button is shown only when the next rarity differs from the current one; nextRareId
        // was computed by UpdateDetail during prep.
        UtilComponent.SetActive(switchRareButton, nextRareId != currentRareId); //遷移ボタンの表示
        if (nextRareId != currentRareId)
        {
            //遷移ボタンの編集
            UtilComponent.SetSprite(switchRareButtonSprite, string.Format(APP_DEFINE.GACHA.GACHA_RARE_BUTTON_NAME, nextRareId));
            // Effects are indexed by rarity id minus one, so the list needs one entry for each
            // rarity id counted from 1.
            switchRareButtonEffects[nextRareId - 1].Play();
        }
        base.ViewActionWillApper();
    }

    private void OnCharaChanged(int index)
    {
        // nextRareId still holds the previous slot's value here, so this stops the effect that was
        // playing before UpdateDetail recomputes it.
        switchRareButtonEffects[nextRareId - 1].Stop();//戻ってきた時点でまず停止しておく
        // With the default reset true, the rarity goes back to the new slot character's own
        // rarity.
        UpdateDetail(index);//キャラ詳細セットアップ
        // The card at the new slot is redrawn with the character UpdateDetail just resolved.
        charaCardDataViews[index].InitMaster(new ViewCharaData(Cache.mst.chara[centerCharaId]));//カードデータビュー更新
        SetSecretImage();
        SwitchRareChangeButton();
    }

    //シークレットイメージのセット
    private void SetSecretImage()
    {
        // The secret marker shows when the group's viewSecretCharaIds contains the current centre
        // character.
        var isSecret = Cache.mst.gachaGroup[gachaGroupId].viewSecretCharaIds.Contains(centerCharaId);

        //シークレットの場合、シークレット表示を出す
        UtilComponent.SetActive(secretObj, isSecret);
    }

    /// <summary>
    /// 詳細データのセッティングを行う。
    /// </summary>
    /// <param name="index">LoopContentのindex</param>
    /// <param name="reset">レアリティの初期化。Next表示時はfalse</param>
    private void UpdateDetail(int index, bool reset = true)
    {
        // The character in the given loop slot decides the style that is searched.
        int origin = charaIds[index];
        int styleKeyId = Cache.mst.chara[origin].charaStyleId;

        int nextVisualId = 0;

        //indexの更新があったら、レアリティidの初期化を行う
        if (reset && currentRareId != Cache.mst.chara[origin].rareId)
        {
            currentRareId = Cache.mst.chara[origin].rareId;
        }

        //同じスタイルで現在のレアリティのキャラを探す
        foreach (KeyValuePair<int, MstCharaData> pair in Cache.mst.chara)
        {
            //同じビジュアルのみのチェック
            if (pair.Value.charaStyleId == styleKeyId)
            {
                if (pair.Value.rareId == currentRareId)
                {
                    nextVisualId = pair.Value.charaId;
                }

            }
        }

        // The movie object is active only when the style's AnimationType equals the MOVIE type.
        urMovieAnimationObject.SafeActive(Cache.mst.charaStyle[styleKeyId].AnimationType == (int)APP_DEFINE.CARD.ANIMATION_TYPE.MOVIE);

        //詳細データ更新
        detailDataview.Init(new ViewCharaData(Cache.mst.chara[nextVisualId]));
        // Updated before GetNextRareId, which reads this character's style.
        centerCharaId = nextVisualId;
        //次に表示予定のレアリティid換算
        nextRareId = GetNextRareId();
    }

    /// <summary>
    /// カードビューを作成する
    /// </summary>
    /// <param name="charaId"></param>
    /// <returns></returns>
    private CharaCardDataView CreateCardDataView(int charaId)
    {
        // Each card is loaded under the loop's transform and named by its character id.
        var cardDataView = PrefabBehaviour.Load<CharaCardDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_CARD_DATA_VIEW, loopContents.transform, charaId.ToString());
        cardDataView.InitMaster(new ViewCharaData(Cache.mst.chara[charaId]));
        cardDataView.ViewWillApper(null);

        return cardDataView;
    }

    /// <summary>
    /// レアリティ切替ボタンの処理を行う
    /// </summary>
    void SwitchRareChangeButton()
    {
        //アニメーション中は切り替えを行わない
        if (animating) return;
        StartCoroutine(WaitHideButtonColutine());
    }

    /// <summary>
    /// Hides the switch button, waits until the hideButton state ends, then shows it again with the
    /// new rarity sprite or leaves it hidden.
    /// </summary>
    IEnumerator WaitHideButtonColutine()
    {
        // Repeats the caller's animating check inside the coroutine itself.
        if (animating) yield break;

        animating = true;
        // Setting Hide to true starts the hide animation; the watcher then waits until the
        // hideButton state has finished.
        switchRareAnimator.SetBool("Hide", animating);
        var animStateWathing = new AnimationStateWatching();
        animStateWathing.WaitForAnimEndInit(switchRareAnimator, "hideButton");
        while (animStateWathing.keepWaiting) yield return null;

        // 切り替えボタンを隠したとき
        //再び元の切り替えボタンを表示する
        if (nextRareId == currentRareId)
        {
            // nextRareId == currentRareIdの場合はボタンを表示する必要がない
            // （次が元のレアリティなので）
            UtilComponent.SetActive(switchRareButton, false);
        }
        else
        {
            UtilComponent.SetActive(switchRareButton, true);
            // The sprite name comes from formatting with nextRareId; the Appear trigger replays
            // the entry animation and the effect for that rarity starts.
            UtilComponent.SetSprite(switchRareButtonSprite, string.Format(APP_DEFINE.GACHA.GACHA_RARE_BUTTON_NAME, nextRareId));
            switchRareAnimator.SetTrigger("Appear");
            switchRareButtonEffects[nextRareId - 1].Play();
        }

        // The flag and the Hide bool are cleared together so the next switch can start.
        animating = false;
        switchRareAnimator.SetBool("Hide", false);
    }

    // 次に表示するレアリティIDを取得する
    int GetNextRareId()
    {
        // The candidate is one above the current rarity; for example, current 2 gives 3.
        int result = currentRareId + 1;
        // isResult true means falling back. This happens when the candidate id is missing from the
        // rarity master, or when the current rarity is already at or above the group limit; for
        // example, with limit 3 and current 3 it falls back.
        var isResult = !Cache.mst.charaRare.ContainsKey(result) || !(currentRareId < viewCharaRareLimit);
        //次の視覚レアリティが上限を超えるもしくは、マスタに次のものがない場合は元のレアを見せる。
        if (!isResult)
        {
            // Otherwise the check also looks at the highest rarity that this style actually has.
            var origStyleId = Cache.mst.chara[centerCharaId].charaStyleId;
            //上限レアリティに到達後、最後のレアリティを見せるためのロジック
            var maxRareId = 1;
            // The Where compares against maxRareId while it is still 1, since the assignment
            // happens only after Max returns, so it keeps rarities above 1; DefaultIfEmpty yields
            // 1 when there are none.
            maxRareId = Cache.mst.chara.Where(
                            e => e.Value.charaStyleId == origStyleId
                                && maxRareId < e.Value.rareId
                                )
                            .Select(e => e.Value.rareId)
                            .DefaultIfEmpty(maxRareId)
                            .Max();

            // For example, a style with rarities 1 and 2 at current 2 gives candidate 3, and 2 < 3
            // makes it fall back.
            isResult |= maxRareId < result;
        }

        if (isResult)
        {
            // The fallback is the rarity of the character in the active slot, so cycling wraps
            // around. For example, with slot rarity 1 and limit 3 the order is 1, 2, 3 and then
            // back to 1.
            result = Cache.mst.chara[charaIds[loopContents.contentActiveNo]].rareId;
        }
        return result;
    }

    /// <summary>
    /// ガチャ切り替えボタンを押下したとき
    /// </summary>
    public void OnClickSwitchRareButton()
    {

        // The order below matters. The old effect is stopped while nextRareId still names it,
        // currentRareId takes that value, and UpdateDetail with reset false resolves the style at
        // that rarity and computes a new nextRareId. The card animation is triggered before the
        // card is redrawn.
        if (isProcess) { return; }

        //決定SE
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        //決定したらエフェクトを止める
        switchRareButtonEffects[nextRareId - 1].Stop();
        
        //レア切り替え
        currentRareId = nextRareId;
        //データの取得
        var index = loopContents.contentActiveNo;
        //詳細データのセッティング(Falseなので次キャラ表示分換算のみ)
        UpdateDetail(index, false);

        //カードのアニメーション再生(カードデータビューのInitより前に持ってこないとアニメーションが見えなくなる)
        cardAnimator.SetTrigger("Play");
        //カードデータビューの更新
        charaCardDataViews[index].InitMaster(new ViewCharaData(Cache.mst.chara[centerCharaId]));
        // Runs the hide/show sequence so the button reflects the newly computed next rarity.
        SwitchRareChangeButton();
    }
    /// <summary>
    /// 左の矢印への入力検知
    /// </summary>
    public void OnClickLeftArrow()
    {
        //決定SE
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // The carousel was given OnCharaChanged in Init as its change callback.
        loopContents.Preb();
    }
    /// <summary>
    /// 右の矢印への入力検知
    /// </summary>
    public void OnClickRightArrow()
    {
        //決定SE
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        loopContents.Next();
    }
}
