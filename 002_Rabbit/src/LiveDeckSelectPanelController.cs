/*
 * Runs the live deck selection screen. It builds a horizontally scrolling row of the user's decks,
 * sorted by deck number, and on event stages adds a generated recommended deck numbered 0. Every
 * frame it polls which deck is centered and refreshes the detail view, support brooch effects and
 * start button for that deck. Starting a live goes from StartLive through an optional assist item
 * dialog to StartGame, which checks HP or event stamina and saves break data. A black curtain then
 * fades in, the stage start API is called, and the music game runs. The recommended deck is ranked
 * by CalcTotalValue and, when the user picks an event skill effect, by that skill's value; the
 * pick is saved per event in the user KVS.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using Syrobex;
using UniRx;

/// <summary>
/// Overrides the PanelController view-action hooks (prep, instantiate, will-appear, will-disappear)
/// and the sub-tutorial hooks; the public and serialized fields are set in the inspector.
/// </summary>
public class LiveDeckSelectPanelController : PanelController
{
    public StageDataView stageDataView;
    public MusicDataView musicDataView;
    public AttributeRateDataView attributeRateView;
    public DeckDataView selectDeckDataView;
    /// <summary>
    /// Plays the move-in and move-out animations; its callbacks continue the appear and disappear
    /// flows.
    /// </summary>
    public ObjectTransitioner transitioner;
    public Transform trDeckParent;
    /// <summary>
    /// Its centeredObject decides which deck is selected, and UpdateSelectDeck polls it every
    /// frame.
    /// </summary>
    public UICenterOnChild centerOnChild;
    /// <summary>
    /// Page indicator sized to the number of displayed decks in ViewActionPrep and switched to the
    /// centered deck's index from dicDeckIndex.
    /// </summary>
    public ScrollPointComponent scrollPoint;
    /// <summary>
    /// The centered object seen last frame; UpdateSelectDeck compares against it so it refreshes
    /// only when the centered deck changes.
    /// </summary>
    public GameObject activeObj;
    public UIEventTrigger startButtonTrigger;
    /// <summary>
    /// Widgets whose alpha CheckStartButtonActive lowers to 0.2 when the selected deck is not set.
    /// </summary>
    public UIWidget[] startButtonSubItems;
    /// <summary>
    /// Read by SuccessedStartAPI to choose SkipMusicGame over ExecMusicGame; StartLive and
    /// SampleLive both reset it to false.
    /// </summary>
    protected bool isSkipGame = false;
    /// <summary>
    /// Set by SampleLive; StartGame copies it into MusicInterface.isSampleMode and uses it to go
    /// through StartSampleGame instead of the start API.
    /// </summary>
    protected bool isSampleGame = false;

    /// <summary>
    /// One DeckDataView per displayed deck, in ascending deckNo order, so a view's position here
    /// equals dicDeckIndex[deckNo] and its sibling index under trDeckParent.
    /// </summary>
    protected List<DeckDataView> deckList = new List<DeckDataView>();

    public UIPanel panelScrollView;

    // 使用可能なデッキ数.
	private const int DECK_MAX_COUNT = 5;

    // アクティブなデッキのデータ
    protected DeckDataView activeDeckData;

    /// <summary>
    /// Full-screen fade used between pressing start and the music game; it is hidden again each
    /// time the panel appears.
    /// </summary>
    public AnimatedAlpha blackCurtain;

    /// <summary>
    /// Enabled while the curtain fades in and turned off during the fade-out.
    /// </summary>
    public BoxCollider blackCurtainColider;

    public SupportDataView supportDataView;

    /// <summary>
    /// Assist button, shown only when Cache.mst.canUseAssitItem allows assist items for the current
    /// stage.
    /// </summary>
    public GameObject objAssitBtn;
    public UISprite spAssistDiscoutIcon;

    public GameObject objCostBoost;
    public UILabel lblCostBoost;

    public UILabel lblSupportCenterSkill;
    public UILabel lblSupportNotice;
    public UILabel lblSupport;
    public UILabel lblAssitBtn;

    /// <summary>
    /// Its Ratio multiplies the stage's lost_hp in StartGame and SetCostRatio; it is only activated
    /// on event stages that have a cost ratio master entry.
    /// </summary>
    [SerializeField] private LiveBoostButton liveBoostButton;
    [SerializeField] private UILabel liveBoostLifeLabel;

    /// <summary>
    /// Normal heart icon; ViewActionPrep swaps it for loopEventHeartObject on LOOP events.
    /// </summary>
    [SerializeField] private GameObject normalHeartObject;
    [SerializeField] private GameObject loopEventHeartObject;

    /// <summary>
    /// Shown only while the recommended deck (deckNo 0) is centered and the event has at least one
    /// selectable event skill.
    /// </summary>
    [SerializeField] private GameObject recommendUnitChangeButtonObject;
    [SerializeField] private UILabel selectedEffectTypeLabel;
    [SerializeField] private UILabel targetItemSelectedEffectTypeLabel;
    [SerializeField] private GameImageView targetItemImage;
    /// <summary>
    /// Hidden whenever recommendUnitChangeButtonObject is shown, and shown otherwise.
    /// </summary>
    [SerializeField] private GameObject deckNameObject;

    [Header("デバッグ")]
    public GameObject objSkipButton;
    public GameObject objCheckButton;

    /// <summary>
    /// False on each ViewActionPrep; after the first assist item fetch it is true, so later starts
    /// open the dialog without calling the API again.
    /// </summary>
    private bool isAssistModalOpened = false;

    /// <summary>
    /// Decks to display keyed by deckNo: a copy of Cache.user.deck, plus the generated recommended
    /// deck under key 0 on event stages.
    /// </summary>
    private IDictionary<int, UserDeckData> dicDispDeck;
    /// <summary>
    /// Maps deckNo to its position in ascending deckNo order. For decks 0, 1, 2 and 3 it holds 0→0,
    /// 1→1, 2→2, 3→3.
    /// </summary>
    private IDictionary<int, int> dicDeckIndex;

    /// <summary>
    /// Lowest and highest displayed deck numbers, passed to ChangeColorParts to mark the first and
    /// last decks.
    /// </summary>
    private int minDeckNo;
    private int maxDeckNo;
    #region 推奨編成
    /// <summary>
    /// Stays 0 outside event stages; SuccessedStartAPI only records the first deck selection when
    /// it is positive.
    /// </summary>
    private int eventId;
    /// <summary>
    /// One entry per owned character with its CalcTotalValue score. CreateRandomDeck re-sorts it
    /// and takes the top entries.
    /// </summary>
    private List<RecommendUnitCharaParam> recommendUnitCharaParamList = new List<RecommendUnitCharaParam>();
    /// <summary>
    /// Event skills of this event, plus those with eventId -1, excluding CHANGE_SE and SCORE_UP;
    /// these are the choices in the recommended unit dialog.
    /// </summary>
    private List<MstEventSkillData> activeMstEventSkillDataList = new List<MstEventSkillData>();
    /// <summary>
    /// Set by CreateRandomDeck only until the first deck select of this event is recorded, and
    /// again when the user picks an effect. While set, the recommended deck is centered first.
    /// </summary>
    private UserDeckData randomDeckData;
    #endregion

    /// <summary>デッキが入れ替わった時</summary>
    private readonly Subject<int> onDeckChanged = new Subject<int>();

    /// <summary>_eventSubTutorialModel</summary>
    protected Rabbit.Model.IEventSubTutorialModel _eventSubTutorialModel;

    /// <summary>
    /// Deck number opened for editing in GoCharaListPanel; when positive, ViewActionWillApper
    /// reloads that deck on return instead of the active one.
    /// </summary>
    protected int changeDeckNo = 0;
    /// <summary>
    /// Passed to OtoSkillUtility.GetActiveBroochIdList; it keeps its default of 0 when
    /// MusicInterface has no music data.
    /// </summary>
    private int musicId;
    /// <summary>
    /// Effect kind chosen for the recommended deck, read from and written to the user KVS. NONE
    /// means rank by total value only.
    /// </summary>
    private APP_DEFINE.EVENT.EVENT_SKILL_TYPE recommendUnitSkillEffectKind;
    /// <summary>
    /// Event item id used only with TARGET_ITEM_COUNT_UP to narrow the matching event skills.
    /// </summary>
    private int recommendUnitSkillTargetItemId;

    /// <summary>
    /// Pairs an owned character with the score CalcTotalValue computed for it, so the list can be
    /// sorted without computing the score again.
    /// </summary>
    private class RecommendUnitCharaParam
    {
        public RecommendUnitCharaParam(UserCharaData charaData, int value)
        {
            UserCharaData = charaData;
            TotalValue = value;
        }

        public UserCharaData UserCharaData { get; private set; }
        public int TotalValue { get; private set; }
    }

    /// <summary>
    /// Null when the current page is not a BaseLivePageController, which is why every use checks it
    /// first.
    /// </summary>
    private BaseLivePageController livePageController {
        get {
            return AppMgrs.page.CurrentPageInfo.Page as BaseLivePageController;
        }
    }

    /// <summary>
    /// Casts the base display option; FadeOutBlackCurtain reads its header and footer flags.
    /// </summary>
    private LiveDeckSelectPanelDisplayOption liveDeckDispOpt {
        get {
            return (LiveDeckSelectPanelDisplayOption)prefabDispOpt;
        }
    }

    /// <summary>
    /// 引数のデッキNOが推薦デッキかどうか調べます。
    /// </summary>
    /// <param name="deckNo"> 0固定 </param>
    public bool IsRecommendDeck(int deckNo)
    {
        // The recommended deck is always generated with deckNo 0, so comparing against 0 is
        // enough.
        return deckNo == 0;
    }

    /// <summary>
    /// Polls each frame because the centered deck can change from drag scrolling as well as from
    /// the arrow buttons.
    /// </summary>
    public void Update()
    {
        UpdateSelectDeck();
    }

    /// <summary>
    /// Refreshes only when the centered object changes. It expects the centered object to carry a
    /// DeckDataView whose deckNo is in dicDeckIndex.
    /// </summary>
    private void UpdateSelectDeck()
    {
        var centerObj = centerOnChild.centeredObject;
        if (centerObj != activeObj) {
            activeObj = centerObj;
            activeDeckData = activeObj.GetComponent<DeckDataView>();

            // Moves the page indicator to the deck's sorted position, for example position 2 for
            // deckNo 2 when decks 0 to 3 are shown.
            scrollPoint.SwitchingPoint(dicDeckIndex[activeDeckData.userDeckData.deckNo]);
            UpdateSelectDeckDataView();

            // The change button needs both the recommended deck and at least one selectable event
            // skill; otherwise the deck name shows instead.
            var active = activeDeckData.userDeckData.deckNo == 0;
            if (active)
            {
                active &= activeMstEventSkillDataList.Count > 0;
            }

            recommendUnitChangeButtonObject.SafeActive(active);
            deckNameObject.SafeActive(!active);
            CheckStartButtonActive();
        }
    }

    /// <summary>
    /// Builds every piece of data the later hooks rely on before any view exists, then reports
    /// completion through ExecViewActionPrepEnd.
    /// </summary>
    protected override void ViewActionPrep()
    {
        isAssistModalOpened = false;
        // アセットプレダウンロード
        foreach (KeyValuePair<int, MstAssistItemData> item in Cache.mst.assistItem) {
            var itemId = item.Value.itemId;
            var type = item.Value.itemType;
            PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.ITEM_ASSIST_ON, itemId);
            PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.ITEM_ASSIST_OFF, itemId);
            PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.ITEM_ASSIST_TYPE, type);
            PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.TITLE_ASSIST_TYPE, type);
        }

        PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.ASSIST_ITEM_HELP]);
        PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.LIVE_ASSIST_TITLE]);

        // 表示用のデッキデータを作成
        dicDispDeck = new Dictionary<int, UserDeckData>(Cache.user.deck);
        if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT)
        {
            var mstStageGroupData = MusicInterface.Instance.mstStageGroup;
            var eventStageData = mstStageGroupData as MstEventStageGroupData;
            if (eventStageData != null) {
                eventId = eventStageData.eventId;
            }

            // Scores each owned character once. The count argument is the number of slots the
            // recommended deck will fill: 5, or fewer when the user owns fewer characters.
            Cache.user.chara.Values.Foreach(e =>
            {
                recommendUnitCharaParamList.Add(new RecommendUnitCharaParam(e, CalcTotalValue(e, mstStageGroupData, Mathf.Min(DECK_MAX_COUNT, Cache.user.chara.Values.ToList().Count))));
            });

            activeMstEventSkillDataList = Cache.mst.eventSkillData.Values
                .Where(e => (e.eventId == eventId || e.eventId == -1)
                    && e.effectKind != APP_DEFINE.EVENT.EVENT_SKILL_TYPE.CHANGE_SE
                    && e.effectKind != APP_DEFINE.EVENT.EVENT_SKILL_TYPE.SCORE_UP
                ).ToList();
            var recommendedData = Cache.kvsUser.GetEventRecommendEventSkillData(eventId);
            if (recommendedData != null)
            {
                // A missing key gives 0; a stored NONE effect kind means no preference.
                recommendUnitSkillEffectKind = (APP_DEFINE.EVENT.EVENT_SKILL_TYPE)(recommendedData.ContainsKey("effect_kind") ? (int)recommendedData["effect_kind"] : 0);
                recommendUnitSkillTargetItemId = recommendedData.ContainsKey("item_id") ? (int)recommendedData["item_id"] : 0;
            }

            // First build, ranked by total value only; ViewActionInstantiate rebuilds it with the
            // stored effect kind once the target skill list exists.
            var randomDeckData = CreateRandomDeck();
            selectedEffectTypeLabel.SetLabel(MST_MESSAGE.LIVE.RECOMMENDED_UNIT_DIALOG_HIGHSCORE);

            // Puts the recommended deck into the display set under its deckNo, replacing any entry
            // already there.
            if (dicDispDeck.ContainsKey(randomDeckData.deckNo))
            {
                dicDispDeck[randomDeckData.deckNo] = randomDeckData;
            }
            else
            {
                dicDispDeck.Add(randomDeckData.deckNo, randomDeckData);
            }
        }

        // Sorting by deckNo fixes the order that CreateUserDeckList uses for views, so the indices
        // stored here match the view list and the child order.
        var deckList = new List<UserDeckData>(dicDispDeck.Values);
        deckList.Sort((a, b) => a.deckNo - b.deckNo);

        dicDeckIndex = new Dictionary<int, int>();
        var listCount = deckList.Count;
        for (int loop = 0; loop < listCount; loop++) {
            dicDeckIndex.Add(deckList[loop].deckNo, loop);

            if (loop == 0) {
                minDeckNo = deckList[loop].deckNo;
            }
            if (loop == listCount - 1) {
                maxDeckNo = deckList[loop].deckNo;
            }
        }

        // The indicator gets one point per displayed deck, including the recommended deck on event
        // stages.
        scrollPoint.Init(dicDispDeck.Count);

        //ライブブーストボタンが活性かどうか
        if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT &&
            Cache.mst.eventCostRatioData.Values.FirstOrDefault(e => e.EventId == eventId) != null) {
            liveBoostButton.Init(eventId, CallSubTutorial, SetCostRatio);
            liveBoostButton.SafeActive(true);
            var eventType = Cache.mst.mstEventData[eventId].eventType;
            switch (eventType) {
                case APP_DEFINE.EVENT.EVENT_TYPE.LOOP:
                    loopEventHeartObject.SafeActive(true);
                    normalHeartObject.SafeActive(false);
                    break;
                default:break;
            }

            // Fills the cost labels right away for the initial ratio.
            SetCostRatio();
        } else {
            liveBoostButton.SafeActive(false);
        }

        SetDefaultLabel();

        if (MusicInterface.Instance.mstMusicData != null) {
            musicId = MusicInterface.Instance.mstMusicData.music_id;
        }

        // イベントのサブチュートリアルデータを取得（サブチュートリアルの対象かチェック）
        if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT) {
            // Created only on event stages; EndSubTutorial returns early for other stage kinds,
            // before this model would be used.
            this._eventSubTutorialModel = new Rabbit.Model.EventSubTutorialModel(0, APP_DEFINE.EVENT.EVENT_TYPE.NONE, APP_DEFINE.EVENT.PANEL_ID.DECK_SELECT);
        }
        ExecViewActionPrepEnd();
    }

    /// <summary>
    /// Builds the visible parts in order: stage info, recommended deck with the stored effect, deck
    /// views, then effect validation, which needs the deck views to exist.
    /// </summary>
    protected override void ViewActionInstantiate()
    {
        // ステージ情報の表示
        CreateStageInfo();

        List<MstEventSkillData> targetEffectKindMstEventSkillList = null;
        if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT)
        {
            // Null when no effect kind is stored; CreateRandomDeck then skips the event skill
            // ordering.
            targetEffectKindMstEventSkillList = CreateTargetEffectKindMstEventSkillList();
            var randomDeckData = CreateRandomDeck(targetEffectKindMstEventSkillList);
            // Replaces the prep-time recommended deck under key 0 before the views are created
            // from dicDispDeck.
            dicDispDeck[0] = randomDeckData;
        }

        // デッキの表示処理
        CreateUserDeckList();

        if (targetEffectKindMstEventSkillList != null)
        {
            // The true flag makes it decide about the notice from GetFirstSelectDeckNo, because no
            // deck is centered yet at this point.
            ValidateActiveSelectedEventSkill(targetEffectKindMstEventSkillList, true);
            UpdateRecommendUnitButtonLabel();
        }

        var eventPageController = livePageController as EventPageController;
        if (eventPageController != null) {
            eventPageController.SetEventBackground(MusicInterface.Instance.mstStageData as MstEventStageData);
        }

        ViewInstantiated();
    }

    /// <summary>
    /// Runs both on first display and when returning from another panel; despleyed tells the two
    /// apart.
    /// </summary>
    protected override void ViewActionWillApper()
    {
        if (blackCurtain) {
            blackCurtain.gameObject.SetActive(false);
            blackCurtain.alpha = 0f;
        }

        if (blackCurtainColider != null) {
            blackCurtainColider.enabled = false;
        }

        // On return, rebuilds the deck that may have been edited: the one opened from
        // GoCharaListPanel if any, else the centered one, then replays the stage appear animation.
        if(despleyed) {
            var updateDeckNo = (changeDeckNo > 0) ? changeDeckNo : activeDeckData.userDeckData.deckNo;
            UpdateUserDeck(updateDeckNo);
            ViewDidApper();
            CheckStartButtonActive();
            transitioner.SetMoveActive(() =>
            {
                if(livePageController != null) {
                    livePageController.StageApear(true);
                }
            });
        } else {
            // 一度中央に合わせないと、位置調整がおかしくなる
            CallbackWaitForFrame(ScrollToCneter, 1);

            // After the move-in, EndActionApear marks the view appeared and initializes the live
            // page controller with this stage.
            transitioner.SetMoveActive(EndActionApear);
        }

        // NEXT画面から戻ってきた場合はオート再生はない
        if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.SCENARIO) {
            // Scenario stages play the short preview of the stage group's music here.
            var mstMusicData = Cache.mst.music[MusicInterface.Instance.mstStageGroup.music_id];
            var bgmFileName = mstMusicData.GetShortMp3FileName();
            AppMgrs.audio.PlayMusic(bgmFileName);
        }

        var eventPageController = AppMgrs.page.CurrentPageInfo.Page as EventPageController;
        if (eventPageController != null) {
            eventPageController.SetActiveShadow(true);
        }
    }

    protected override void ViewActionWillDisappear()
    {
        // BGMの停止
        if (livePageController == null || MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.SCENARIO) {
            AppMgrs.audio.StopMusic();
        }

        // ViewDidDisappear is reported only after the move-out animation finishes.
        transitioner.SetMoveUnActive(EndMoveUnActive);
    }

    #region サブチュートリアル
    /// <summary>
    /// 各画面ごとのサブチュートリアル表示
    /// </summary>
    protected override void CallSubTutorial()
    {
        var panelId = panelDispOpt.PanelId;
        if (Cache.kvsUser.IsLookedPanel(panelId)) {
            EndSubTutorial();
        } else if (subTutorialList.Count > 0) {
            base.CallSubTutorial();
        } else {
            EndSubTutorial();
        }
    }

    /// <summary>
    /// サブチュートリアル終了
    /// </summary>
    protected override void EndSubTutorial()
    {
        if (MusicInterface.Instance.stageKind != APP_DEFINE.LIVE.STAGE_KIND.EVENT) {
            return;
        }

        if (_eventSubTutorialModel.IsLookedTargetEvent()) {
            return;
        }

        /// subTutorialObjectsをnullにすると見えなくなる
        subTutorialObjects = new List<GameObject>();
        if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT) {
            this.subTutorialList = this._eventSubTutorialModel.GetSubTutorialList(3);
        }

        // 表示したと保存
        this._eventSubTutorialModel.SaveSubTutorialData();

        ViewSubTutorial();
    }

    /// <summary>
    /// Starts from the first item; an empty list shows nothing.
    /// </summary>
    protected void ViewSubTutorial()
    {
        if (subTutorialList.Count == 0) {
            return;
        }

        subTutorialIndex = 0;
        LoadSubTutorialItem();
    }
    #endregion

    #region 推奨編成
    /// <summary>
    /// Returns null for every stage kind except EVENT. On events it fills up to 5 slots with the
    /// best-ranked characters, placed in slot order 3, 2, 4, 1, 5.
    /// </summary>
    UserDeckData CreateRandomDeck(List<MstEventSkillData> targetEffectKindMstEventSkillList = null)
    {
        UserDeckData userDeckData = null;
        var stageData = MusicInterface.Instance.stageKind;
        switch (stageData)
        {
            case APP_DEFINE.LIVE.STAGE_KIND.EVENT:
                {
                    // Sorts by descending TotalValue. For scores 900, 1200 and 700 the order
                    // becomes 1200, 900, 700.
                    recommendUnitCharaParamList.Sort((a, b) => b.TotalValue - a.TotalValue);
                    // With a chosen effect, it reorders by that skill's effectValue for this
                    // event. OrderByDescending is stable, so characters with equal skill value
                    // keep the TotalValue order from the sort above.
                    if (targetEffectKindMstEventSkillList != null && recommendUnitSkillEffectKind != APP_DEFINE.EVENT.EVENT_SKILL_TYPE.NONE)
                    {
                        recommendUnitCharaParamList = recommendUnitCharaParamList.OrderByDescending(e =>
                        {
                            var skill = 0;
                            if (Cache.mst.IsHaveEventSkill(e.UserCharaData.mstChara.charaId)) {
                                // Uses the first skill of the character for this event that is in
                                // the target list; characters without one rank as 0.
                                var item = Cache.mst.GetEventSkillCharaDatas(e.UserCharaData.mstChara.charaId)[eventId].FirstOrDefault(targetEffectKindMstEventSkillList.Contains);
                                skill = item != null ? item.effectValue : 0;
                            }

                            return skill;
                        }).ToList();
                    }

                    var deckNo = 0;
                    // The i-th ranked character goes to arrangedSlot[i]: the best to slot 3, the
                    // second to slot 2, the third to slot 4, and so on.
                    var arrangedSlot = new int[] { 3, 2, 4, 1, 5 };
                    // Caps the slot count at the number of owned characters, so the loop never
                    // reads past recommendUnitCharaParamList, which has one entry per owned
                    // character.
                    var max = Mathf.Min(DECK_MAX_COUNT, Cache.user.chara.Values.ToList().Count);
                    userDeckData = new UserDeckData(deckNo.ToString(), deckNo, MST_MESSAGE.DECK.DECK_RECOMMENDED);
                    for (int i = 0; i < max; i++) {
                        var slot = arrangedSlot[i];
                        var charaData = recommendUnitCharaParamList[i];

                        userDeckData.SetSlot(slot.ToString(), slot, charaData.UserCharaData.charaUniqueId, charaData.UserCharaData);
                    }

                    // Derives totals, character up status and passive support bonuses in the same
                    // way CreateUserDeckList does for user decks.
                    userDeckData.UpdateTotalAttribute();
                    userDeckData.SetCharaUpStatus();
                    userDeckData.SetPassiveUpStatus(MusicInterface.Instance.supportData);

                    // Only before the first recorded deck select of this event does the
                    // recommended deck become the deck to center initially.
                    if (!Cache.kvsUser.IsLookedEventFirstDeckSelect(eventId)) {
                        this.randomDeckData = userDeckData;
                    }
                    break;
                }
        }

        return userDeckData;
    }

    /// <summary>
    /// Scores a character for the recommended deck: attributes plus up status, weighted by marker
    /// rates, plus center-skill and SCORE_UP event-skill bonuses. count scales both bonuses.
    /// </summary>
    int CalcTotalValue(UserCharaData chara, MstStageGroupData stage, int count = 1)
    {
        var red = chara.redValue;
        var blue = chara.blueValue;
        var green = chara.greenValue;

        // Adds the character profile's up-status points: shout to red, beat to blue, melody to
        // green.
        var upStatus = Cache.user.GetCharaUpStatus(chara.mstProfile.charaProfileId);
        if (upStatus != null)
        {
            red += upStatus.shout;
            blue += upStatus.beat;
            green += upStatus.melody;
        }

        var redMarkerRate = stage.redMarkerRate;
        var blueMarkerRate = stage.blueMarkerRate;
        var greenMarkerRate = stage.greenMarkerRate;

        var eventCollectData = Cache.mst.GetEventCollectData(eventId, MusicInterface.Instance.dateCount, stage.stage_group_id);
        // When the event collect data for this day and stage group has a main attribute, only that
        // attribute counts. With BLUE, for example, red and green rates become 0 and blue becomes
        // 100.
        if (eventCollectData != null)
        {
            switch (eventCollectData.mainAttribute)
            {
                case OtoAttribute.ATTRIB.RED:
                    redMarkerRate = 100;
                    blueMarkerRate = 0;
                    greenMarkerRate = 0;
                    break;
                case OtoAttribute.ATTRIB.BLUE:
                    redMarkerRate = 0;
                    blueMarkerRate = 100;
                    greenMarkerRate = 0;
                    break;
                case OtoAttribute.ATTRIB.GREEN:
                    redMarkerRate = 0;
                    blueMarkerRate = 0;
                    greenMarkerRate = 100;
                    break;
            }
        }

        // Each attribute goes through MathUtility.CalcRation with its marker rate and a base of
        // 100.
        red = MathUtility.CalcRation(red, redMarkerRate, 100);
        blue = MathUtility.CalcRation(blue, blueMarkerRate, 100);
        green = MathUtility.CalcRation(green, greenMarkerRate, 100);
        // Center-skill status-up values are multiplied by count. With effectValue 10 and 5 slots,
        // 50 goes to MathUtility.SumRation on that attribute.
        if (chara.centerSkill != null)
        {
            foreach (var effect in chara.centerSkill.effectList)
            {
                switch (effect.effectType)
                {
                    case MstSkillData.EFFECT_TYPE.STATUS_UP_RED:
                        red = MathUtility.SumRation(red, (int)(effect.effectValue * count), 100);
                        break;
                    case MstSkillData.EFFECT_TYPE.STATUS_UP_BLUE:
                        blue = MathUtility.SumRation(blue, (int)(effect.effectValue * count), 100);
                        break;
                    case MstSkillData.EFFECT_TYPE.STATUS_UP_GREEN:
                        green = MathUtility.SumRation(green, (int)(effect.effectValue * count), 100);
                        break;
                }
            }
        }

        // SCORE_UP event skills of the character are applied to the summed total, also scaled by
        // count.
        var total = red + blue + green;
        var EventSkillList = MusicInterfaceGetDeck.GetEventSkill(chara.mstChara, false);
        foreach (var effect in EventSkillList) {
            switch (effect.effectKind) {
                case APP_DEFINE.EVENT.EVENT_SKILL_TYPE.SCORE_UP:
                    total = MathUtility.SumRation(total, effect.effectValue * count, 100);
                    break;
            }
        }

        return total;
    }
    #endregion

    /// <summary>
    /// ラベルを表示するだけのもの
    /// </summary>
    private void SetDefaultLabel()
    {
        lblSupportCenterSkill.SetLabel(MST_MESSAGE.LIVE.CENTER_SKILL);
        lblSupportNotice.SetLabel(MST_MESSAGE.LIVE.SUPPORT_NOTICE);
        lblSupport.SetLabel(MST_MESSAGE.LIVE.SUPPORT);
        lblAssitBtn.SetLabel(MST_MESSAGE.LIVE.ASSIST_BTN_TITLE);
    }

    /// <summary>
    /// Debug skip and check buttons are always hidden before reporting prep done.
    /// </summary>
    private void ExecViewActionPrepEnd()
    {
        objSkipButton.SetActive(false);
        objCheckButton.SetActive(false);
        ViewPreped();
    }

    /// <summary>
    /// Picks the deck number to treat as initially selected. It tries the pending recommended deck,
    /// then MusicInterface's deck, matched by id. It then falls back to the main deck, and finally
    /// to 1. It reads the view list, so it needs CreateUserDeckList to have run.
    /// </summary>
    private int GetFirstSelectDeckNo()
    {
        var userDeckData = this.randomDeckData ?? MusicInterface.Instance.userDeckData;
        if (userDeckData != null) {
            foreach (var deck in deckList) {
                if (deck.userDeckData.id == userDeckData.id) {
                    return deck.userDeckData.deckNo;
                }
            }
        }

        foreach (var deck in deckList) {
            if (deck.userDeckData.isMain) {
                return deck.userDeckData.deckNo;
            }
        }

        return 1;
    }

    /// <summary>
    /// Scroll to Server save deck data
    /// </summary>
    public void ScrollToCneter()
    {
        var isSelectDeck = false;
        var userDeckData = (this.randomDeckData != null) ? this.randomDeckData : MusicInterface.Instance.userDeckData;
        if (userDeckData != null) {
            foreach (var deck in deckList) {
                if (deck.userDeckData.id == userDeckData.id) {
                    centerOnChild.CenterOn(deck.transform);
                    isSelectDeck = true;
                    break;
                }
            }
        }

        if (!isSelectDeck) {
            foreach (var deck in deckList) {
                if (deck.userDeckData.isMain) {
                    centerOnChild.CenterOn(deck.transform);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// End of the first move-in: reports the view as appeared, then sets up the live page
    /// controller.
    /// </summary>
    protected void EndActionApear()
    {
        ViewDidApper();
        InitPageController();
    }

    protected void InitPageController() {
        if (livePageController != null) {
            livePageController.InitStageData(MusicInterface.Instance.mstStageData, MusicInterface.Instance.mstStageGroup);
            livePageController.StageApear(true);
        }
    }

    private void EndMoveUnActive()
    {
        ViewDidDisappear();
    }

    /// <summary>
    /// Only dims the start button widgets; StartGame checks isNotSet again before starting.
    /// </summary>
    protected void CheckStartButtonActive()
    {
        if(startButtonTrigger != null) {
            // Alpha 1 for a usable deck and 0.2 for a deck that is not set.
            float color = !activeDeckData.userDeckData.isNotSet ? 1f : 0.2f;
            foreach(UIWidget g in startButtonSubItems) {
                Color c = g.color;
                c.a = color;
                g.color = c;
            }
        }
    }

    /// <summary>
    /// サブチュートリアルのポジション調整
    /// </summary>
    /// <param name="subTutorialItem"></param>
    protected override void InitSubTutorialPagePrefab(SubTutorialLoadPagePrefab subTutorialItem)
    {
        // Anchors the sub-tutorial item to the start button.
        subTutorialItem.InitLoadPagePrefab(startButtonTrigger.gameObject, null);
    }

    /// <summary>
    /// Shows the centered deck in the large detail view and publishes its number on onDeckChanged,
    /// which every deck view received through InitLive.
    /// </summary>
    protected virtual void UpdateSelectDeckDataView()
    {
        if (selectDeckDataView == null) {
            return;
        }

        var deckNo = activeDeckData.userDeckData.deckNo;
        onDeckChanged.OnNext(deckNo);

        // Brooch effects depend on the deck, the support data and the music, so they are
        // recomputed each time the selection changes.
        var activeBroochList = OtoSkillUtility.GetActiveBroochIdList(activeDeckData.userDeckData, activeDeckData.supportParamData, musicId);
        if (supportDataView != null) {
            supportDataView.ShowBroochIconEffect(activeBroochList, activeDeckData.supportParamData);
        }

        selectDeckDataView.SetActiveBroochData(activeBroochList, Cache.user.HasSelectionDeckBrooch(activeDeckData.userDeckData, activeDeckData.supportParamData));
        selectDeckDataView.InitLive(activeDeckData.userDeckData, activeDeckData.supportParamData, onDeckChanged, null);
        // Colors mark the recommended deck and the first and last decks by deck number.
        selectDeckDataView.ChangeColorParts(IsRecommendDeck(deckNo), deckNo == minDeckNo, deckNo == maxDeckNo);
    }

    /// <summary>
    /// Entry point of the start button. IsProcess blocks re-entry, and the assist selection is
    /// cleared so a previous run's items are not sent again.
    /// </summary>
    public virtual void StartLive()
    {
        if (IsProcess(true, true, true, true)) {
            return;
        }

        isSkipGame = false;
        isSampleGame = false;

        MusicInterface.Instance.SetAssistItemData(new List<MstAssistItemData>());

        // With the always-check setting, the assist flow runs first and ends in StartGame;
        // otherwise the game starts directly.
        if (Cache.kvsUser.isAlwaysCheckAssistItem)
        {
            UseAssistItem();
        }
        else
        {
            StartGame();
        }
    }

    /// <summary>
    /// Does nothing for an unset deck, and starts directly on stages without assist items.
    /// Otherwise it opens the assist dialog, fetching the item list from the server only the first
    /// time after each prep.
    /// </summary>
    public void UseAssistItem()
    {
        if (activeDeckData.userDeckData.isNotSet) {
            return;
        }
        if (!Cache.mst.canUseAssitItem(MusicInterface.Instance.stageKind, MusicInterface.Instance.mstStageData)) {
            StartGame();
            return;
        }
        if (isAssistModalOpened) {
            DialogManager.Show<LiveAssistItemDialogController>(false).SetData().SetDecideAction(args =>
                OnGetAssistItem((List<MstAssistItemData>)args[0]));
        } else {
            ApiAccess apiAccess = new ApiAccess(
                "user/item/list/assist", null, SuccessedGetAssistItem, ErrorGetAssistItem);
            AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall);
        }
    }

    /// <summary>
    /// Stores the returned item list when present, then opens the same dialog as the cached path
    /// and marks the list as fetched.
    /// </summary>
    private void SuccessedGetAssistItem(ServerAccess access, AppData appData)
    {
        var action = appData["action"];
        if (action.ContainsKey("item_list"))
        {
            Cache.user.SetUserAssistItemData(action["item_list"]);
        }
        DialogManager.Show<LiveAssistItemDialogController>(false).SetData().SetDecideAction(args =>
            OnGetAssistItem((List<MstAssistItemData>)args[0]));
        isAssistModalOpened = true;
    }

    private void ErrorGetAssistItem(Access access)
    {

    }

    /// <summary>
    /// Called with the items chosen in the assist dialog; they are stored on MusicInterface before
    /// StartGame sends them to the start API.
    /// </summary>
    protected virtual void OnGetAssistItem(List<MstAssistItemData> getItemList)
    {
        MusicInterface.Instance.SetAssistItemData(getItemList);
        StartGame();
    }

    /// <summary>
    /// Practice play: it goes through StartGame's checks but skips the assist flow and, later, the
    /// start API.
    /// </summary>
    public void SampleLive()
    {
        isSkipGame = false;
        isSampleGame = true;

        StartGame();
    }

    /// <summary>
    /// Checks cost, locks processing, saves break data, then fades to the start API or to the
    /// sample game. Each early return leaves the process counter unchanged.
    /// </summary>
    protected void StartGame()
    {
        // delck_idが0の状態でboolに値がはいる事があるケアのためスタート時に再チェック
        if (activeDeckData.userDeckData.isNotSet)
        {
            return;
        }
        if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT) {
            // LOOP events pay with event stamina instead of HP. For lost_hp 10 at ratio 3 the cost
            // is 30, and with stamina below 30 the recovery dialog opens.
            var eventType = Cache.mst.mstEventData[eventId].eventType;
            switch (eventType) {
                case APP_DEFINE.EVENT.EVENT_TYPE.LOOP:
                    var cost = MusicInterface.Instance.mstStageData.lost_hp * liveBoostButton.Ratio;
                    if (((LoopEventPageController) AppMgrs.page.CurrentPage).GetEventStamina().stamina < cost) {
                        var dialog = DialogManager.Show<EventStaminaCureItemDialogController>(false)
                            .SetData(cost, ((LoopEventPageController) AppMgrs.page.CurrentPage).GetEventStamina())
                            .SetDecideAction(_ => StartLive()) as EventStaminaCureItemDialogController;

                        dialog.completeAction = SetCostRatio;
                        return;
                    }

                    break;
                default:
                    // Other events check HP for lost_hp times the boost ratio, and the check gets
                    // SetCostRatio to refresh the labels.
                    var costRatio = liveBoostButton != null ? liveBoostButton.Ratio : 1;
                    if (!Cache.user.param.CheckHp(MusicInterface.Instance.mstStageData.lost_hp * costRatio, SetCostRatio)) {
                        return;
                    }
                    break;
            }
        } else if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.SCENARIO) {
            var needHp = MusicInterface.Instance.mstStageData.lost_hp;
            // Scenario stages already released use the retry HP cost instead of lost_hp.
            if (MusicInterface.Instance.isScenarioRelease) {
                needHp = MusicInterface.Instance.mstScenarioStageData.retlyLostHp;
            }
            if (!Cache.user.param.CheckHp(needHp)) {
                return;
            }
        } else {
            if (!Cache.user.param.CheckHp(MusicInterface.Instance.mstStageData.lost_hp)) {
                return;
            }
        }

        if (isProcess) {
            return;
        }

        // Balanced by ProcessDecrement in FadeOutBlackCurtain when the start API fails; the
        // success path leaves this screen.
        ProcessIncrement();

        MusicInterface.Instance.ResetPageInfo();
        MusicInterface.Instance.isSampleMode = isSampleGame;

        if (liveBoostButton != null) {
            MusicInterface.Instance.eventCostRatioData = liveBoostButton.CurrentRatio;
        }

        AppDebug.Log("StartLive" + MusicInterface.Instance.mstStageData.stage_id);

        // Falls back to the centered object in case no deck has been cached as selected yet.
        if (activeDeckData == null) {
            activeDeckData = activeObj.GetComponent<DeckDataView>();
        }
        MusicInterface.Instance.SetUserDeckParam(activeDeckData.userDeckData);

        // Saves the live setup with state START_API_START before any request; SuccessedStartAPI
        // moves it on to START_API_END.
        Cache.kvsUser.musicBreakData.SaveMusicInterfaceInfo(MusicInterface.Instance);
        Cache.kvsUser.musicBreakData.breakState = MusicBreakData.BREAK_STATE.START_API_START;

        Cache.kvsUser.musicBreakData.Save();
        AppDebug.Log("center:" + MusicInterface.Instance.userDeckData.centerCharaData.charaId);

        if (isSampleGame) {
            StartSampleGame();
        } else {
            StartCoroutine(FadeInBlackCurtain(ExecApiAndStartGame, 0.1f));
        }
    }

    /// <summary>
    /// Sample mode skips the server: after the fade it calls the success handler directly with null
    /// arguments.
    /// </summary>
    protected void StartSampleGame()
    {
        MusicInterface.Instance.SetSampleInfo();

        StartCoroutine(FadeInBlackCurtain(() => SuccessedStartAPI(null, null), 0.1f));
    }

    /// <summary>
    /// Builds the start request from stage id, chosen assist items and event fields, and chooses
    /// the endpoint by stage kind. Event stages use a path that contains the event id.
    /// </summary>
    protected void ExecApiAndStartGame()
    {
        IDictionary<object, object> data = new Dictionary<object, object>();
        data.Add("stage_id", MusicInterface.Instance.mstStageData.stage_id);
        if (MusicInterface.Instance.useAssistItemIds.Count > 0) {
            data.Add("assist_item_ids", MusicInterface.Instance.useAssistItemIds);
        }
        AppDebug.Log(MusicInterface.Instance.stageKind);

        ApiAccess apiAccess = null;
        switch (MusicInterface.Instance.stageKind) {
            case APP_DEFINE.LIVE.STAGE_KIND.NORMAL:
                apiAccess = new ApiAccess(
                    "stage/start/index", data, SuccessedStartAPI, ErrorStartAPI);
                break;
            case APP_DEFINE.LIVE.STAGE_KIND.DAILY_EVENT:
                apiAccess = new ApiAccess(
                    "event/daily/start/index", data, SuccessedStartAPI, ErrorStartAPI);
                break;
            case APP_DEFINE.LIVE.STAGE_KIND.EVENT:
                var eventStageData = MusicInterface.Instance.mstStageData as MstEventStageData;
                var eventData = Cache.mst.mstEventData[eventStageData.eventId];
                data.Add("event_id", eventStageData.eventId);
                // The cost ratio id is sent only when StartGame stored one from the boost button.
                if (MusicInterface.Instance.eventCostRatioData != null) {
                    data.Add("event_cost_ratio_id", MusicInterface.Instance.eventCostRatioData.EventCostRatioId);
                }

                // Bingo events also send the selected card id and card unique id.
                switch (eventData.eventType) {
                    case APP_DEFINE.EVENT.EVENT_TYPE.BINGO:
                    case APP_DEFINE.EVENT.EVENT_TYPE.BINGO_STORY:
                        data.Add("bingo_card_id", MusicInterface.Instance.cardId);
                        data.Add("bingo_card_unique_id", MusicInterface.Instance.cardUniqueId);
                        break;
                }

                var path = string.Format("event/{0}/stage/start/index", eventStageData.eventId);
                apiAccess = new ApiAccess(path, data, SuccessedStartAPI, ErrorStartAPI);
                break;
            case APP_DEFINE.LIVE.STAGE_KIND.SCENARIO:
                apiAccess = new ApiAccess(
                    "scenario/stage/start/index", data, SuccessedStartAPI, ErrorStartAPI);
                break;
        }

        AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.DownloadMusic);
    }

    #region 黒カーテン
    /// <summary>
    /// Hides and locks the header and footer, waits waitTime, then raises alpha at 2.5 per second
    /// (about 0.4 seconds) before calling the callback. Without a curtain it ends at once and the
    /// callback is not called.
    /// </summary>
    protected IEnumerator FadeInBlackCurtain(System.Action callback = null, float waitTime = 0.1f)
    {
        if (!blackCurtain) {
            yield break;
        }

        AppMgrs.scene.LockHeaderFooter(true);
        AppMgrs.scene.HideHeaderFooter(true, true);

        yield return new WaitForSeconds(waitTime);

        blackCurtain.gameObject.SetActive(true);
        blackCurtain.alpha = 0f;
        if (blackCurtainColider != null) {
            blackCurtainColider.enabled = true;
        }

        // Hook for subclasses to hide objects as the curtain starts.
        HideObjectWhenStartGame();

        float alpha = 0f;
        float speed = 2.5f;
        // Alpha is clamped to 1 so the last frame lands exactly on fully opaque.
        while (alpha < 1f) {
            alpha += Time.deltaTime * speed;
            if (alpha > 1f) {
                alpha = 1f;
            }
            blackCurtain.alpha = alpha;
            yield return null;
        }
        blackCurtain.alpha = 1f;

        if (callback != null) {
            callback();
        }
    }

    /// <summary>
    /// Reverse of the fade-in, used after a failed start. It restores the header and footer from
    /// the display option, fades alpha down at the same speed, and then releases the process lock
    /// taken in StartGame.
    /// </summary>
    private IEnumerator FadeOutBlackCurtain(System.Action callback = null, float waitTime = 0.1f)
    {
        if (!blackCurtain) {
            yield break;
        }

        AppMgrs.scene.LockHeaderFooter(false);
        AppMgrs.scene.ApearHeaderFooter(liveDeckDispOpt.HasHeader, liveDeckDispOpt.HasFooter);

        yield return new WaitForSeconds(waitTime);

        blackCurtain.alpha = 1f;
        blackCurtain.gameObject.SetActive(true);
        blackCurtainColider.SetBoxCollider(false);

        float alpha = 1f;
        float speed = 2.5f;
        while (alpha > 0f) {
            alpha -= Time.deltaTime * speed;
            if (alpha < 0f) {
                alpha = 0f;
            }
            blackCurtain.alpha = alpha;
            yield return null;
        }
        blackCurtain.alpha = 0f;

        ProcessDecrement();
    }
    #endregion

    /// <summary>
    /// Marks the start as finished in the break data and records the event's first deck select, so
    /// the recommended deck is no longer centered automatically next time. It then fades the BGM,
    /// drops preloaded bundles and launches the game.
    /// </summary>
    private void SuccessedStartAPI(ServerAccess access, AppData app)
    {
        Cache.kvsUser.musicBreakData.breakState =
            MusicBreakData.BREAK_STATE.START_API_END;

        Cache.kvsUser.musicBreakData.Save();

        if (0 < eventId) {
            Cache.kvsUser.SetEventFirstDeckSelectLooked(eventId);
        }

        AppDataDump.DumpData(app);

        if (livePageController != null) {
            livePageController.FadeOutBGM();
        }

        Cache.RemoveAllPreLoadAssetBundle();

        if (isSkipGame) {
            MusicInterface.Instance.SkipMusicGame(OtoStageConf.STAGE_TYPE.LIVE);
        } else {
            MusicInterface.Instance.ExecMusicGame(OtoStageConf.STAGE_TYPE.LIVE);
        }
    }

    /// <summary>
    /// A failed start only fades the curtain out, which also releases the process lock.
    /// </summary>
    private void ErrorStartAPI(Access access)
    {
        StartCoroutine(FadeOutBlackCurtain());
    }

    /// <summary>
    /// Empty by default; subclasses override it to hide objects during the fade-in.
    /// </summary>
    protected virtual void HideObjectWhenStartGame()
    {
    }

    /// <summary>
    /// Each info view is filled only when it is assigned; the assist discount icon is checked only
    /// when the assist button is visible.
    /// </summary>
    protected void CreateStageInfo()
    {
        var stage = MusicInterface.Instance.mstStageData;
        var stageGroup = MusicInterface.Instance.mstStageGroup;
        var music = MusicInterface.Instance.mstMusicData;

        if (stageDataView != null) {
            stageDataView.Init(stage);
        }

        if (musicDataView != null) {
            musicDataView.Init(music, null, false);
        }

        if (attributeRateView != null) {
            attributeRateView.Init(stageGroup);
        }

        objAssitBtn.SetActive(Cache.mst.canUseAssitItem(MusicInterface.Instance.stageKind, stage));
        if (objAssitBtn.activeSelf)
        {
            // アシスト割引アイコンアサイン
            spAssistDiscoutIcon.SetActive(IsDiscountAssistItems());
        }
    }

    /// <summary>
    /// Instantiates one view per displayed deck in ascending deckNo order, which keeps
    /// this.deckList, the child order and dicDeckIndex in step. It also builds each deck's brooch
    /// list for the support view.
    /// </summary>
    protected virtual void CreateUserDeckList()
    {
        var supportParamData = MusicInterface.Instance.supportData;
        var deckList = new List<UserDeckData>(dicDispDeck.Values);
        deckList.Sort((a, b) => a.deckNo - b.deckNo);

        GameObject prefab = UtilComponent.GetPreLoadPrefab(PREFAB_PATH.PARTS.LIVE.DECK_DATA_VIEW);
        var activeBroochMap = new Dictionary<int, IEnumerable<int>>();
        foreach (var item in deckList)
        {
            GameObject obj = ObjectManager.Instantiate(prefab, trDeckParent);
            var element = obj.GetComponent<DeckDataView>();
            element.Initialize(new DisplayOption(PREFAB_PATH.PARTS.LIVE.DECK_DATA_VIEW), trDeckParent, string.Format("unit_{0}", item.deckNo));
            element.ViewWillApper();
            element.isDisplayCharaDetail = true;

            item.SetCharaUpStatus();
            item.SetPassiveUpStatus(supportParamData);

            var activeBroochList = OtoSkillUtility.GetActiveBroochIdList(item, supportParamData, musicId);
            element.SetActiveBroochData(activeBroochList, Cache.user.HasSelectionDeckBrooch(item, supportParamData));
            activeBroochMap[item.deckNo] = activeBroochList;

            // Editable decks open the character list when tapped; other decks show the banned
            // formation message.
            if (item.isEdit) {
                element.InitLive(item, supportParamData, onDeckChanged, GoCharaListPanel);
            } else {
                element.InitLive(item, supportParamData, onDeckChanged, OpenBanEditModal);
            }

            // Adds to the field list; the deckList declared above inside this method only holds
            // the sorted data.
            this.deckList.Add(element);
        }

        if (supportParamData != null && supportDataView != null) {
            var useUnCharaSkill = false;
            var eventSkillList = MusicInterfaceGetDeck.GetEventSkill(Cache.mst.chara[supportParamData.mainCenterCharaId], false);
            // The support view hides its event skill when the support center character has none.
            if (eventSkillList == null || eventSkillList.Count == 0) {
                useUnCharaSkill = true;
            }
            supportDataView.Init(supportParamData, supportParamData.BroochList, isHideEventSkill: useUnCharaSkill);
            supportDataView.ActivateTapShowCharaDetail();

            // Brooch effects start out for the deck that will be centered first, looked up in the
            // map built above.
            var selectFirstDeckNo = GetFirstSelectDeckNo();
            supportDataView.ShowBroochIconEffect(activeBroochMap[selectFirstDeckNo], supportParamData);
        }

        ResetScrollPosition();
    }

    /// <summary>
    /// Replaces one deck's view with a freshly loaded one at the same position and sibling index,
    /// then recenters. Deck 0 updates its characters in place; other decks are read again from
    /// Cache.user.deck.
    /// </summary>
    private void UpdateUserDeck(int deckNo)
    {
        int index = dicDeckIndex[deckNo];
        DeckDataView view = PrefabBehaviour.Load<DeckDataView>(PREFAB_PATH.PARTS.LIVE.DECK_DATA_VIEW, trDeckParent, string.Format("unit_{0}", deckNo));
        if (deckNo == 0) {
            dicDispDeck[deckNo].UpdateCharaFromCache();
        } else {
            dicDispDeck[deckNo] = Cache.user.deck[deckNo];
        }

        view.isDisplayCharaDetail = true;
        var activeBroochList = OtoSkillUtility.GetActiveBroochIdList(dicDispDeck[deckNo], activeDeckData.supportParamData, musicId);
        view.SetActiveBroochData(activeBroochList, Cache.user.HasSelectionDeckBrooch(dicDispDeck[deckNo], activeDeckData.supportParamData));

        if (supportDataView != null) {
            supportDataView.ShowBroochIconEffect(activeBroochList, activeDeckData.supportParamData);
        }
        if (dicDispDeck[deckNo].isEdit) {
            view.InitLive(dicDispDeck[deckNo], activeDeckData.supportParamData, onDeckChanged, GoCharaListPanel);
        } else {
            view.InitLive(dicDispDeck[deckNo], activeDeckData.supportParamData, onDeckChanged, OpenBanEditModal);
        }
        view.ViewWillApper();
        // Copies only x and y from the old view, so the new view takes its place in the scroll
        // row.
        view.transform.localPosition = new Vector2(deckList[index].transform.localPosition.x, deckList[index].transform.localPosition.y);
        deckList.RemoveAt(index);
        deckList.Insert(index, view);

        // Destroy takes effect at the end of the frame, so the old child is still counted here and
        // the last child is still the view loaded above when it moves to index.
        Destroy(trDeckParent.GetChild(index).gameObject);
        trDeckParent.GetChild(trDeckParent.childCount - 1).SetSiblingIndex(index);
        // Recentering followed by UpdateSelectDeck refreshes the detail view for the rebuilt deck.
        centerOnChild.Recenter();
        UpdateSelectDeck();
    }

    /// <summary>
    /// Moves the scroll panel and its clip offset by the same amount in opposite directions, then
    /// lets the wrap content re-sort its children.
    /// </summary>
    protected void ResetScrollPosition()
    {
        UIWrapContent wrapContent = trDeckParent.GetComponent<UIWrapContent>();

        // 横スクロールを中心(1stデッキ)にもっていく処理.
        if (wrapContent != null) {
            var panelTransform = panelScrollView.transform;

            // デッキの数をもとに位置を調整
            var deckCount = trDeckParent.childCount;
            // With at least one child, deckCount % deckCount is 0, so x and the clip offset are
            // both set to 0.
            var pos = deckCount % deckCount;

            Vector3 localPos = panelTransform.localPosition;
            localPos.x = -pos * wrapContent.itemSize;
            panelTransform.localPosition = localPos;
            Vector2 clipOffset = panelScrollView.clipOffset;
            clipOffset.x = -localPos.x;
            panelScrollView.clipOffset = clipOffset;

            wrapContent.SortBasedOnScrollMovement();
        }
    }

    public void OnArrowLeft()
    {
        OnArrow(-1);
    }

    public void OnArrowRight()
    {
        OnArrow(1);
    }

    /// <summary>
    /// Moves one deck by sorted position. Going left from position 0 or right past the last
    /// position does nothing; from position 2 with add -1 it centers position 1.
    /// </summary>
    private void OnArrow(int add)
    {
        var center = dicDeckIndex[activeDeckData.userDeckData.deckNo] + add;
        if (center < 0 || center >= deckList.Count) {
            return;
        }

        centerOnChild.CenterOn(deckList[center].transform);
    }

    // オプションボタン
    public void OnPushOptionButton()
    {
        // Confirming the speed settings starts a sample live.
        DialogManager.Show<SpeedSettingDialogController>(false).SetData(MusicInterface.Instance.stageKind).SetDecideAction(_ => SampleLive());
    }

    /// <summary>
    /// Event stages use the played event id as the key and other stages their stage kind value. The
    /// first assist item whose discount list contains that key decides the result.
    /// </summary>
    private bool IsDiscountAssistItems()
    {
        var stageKind = MusicInterface.Instance.stageKind;
        var stageId = 1;
        if (stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT) {
            stageId = MusicInterface.Instance.playEventId;
        } else {
            stageId = (int)stageKind;
        }

        foreach(KeyValuePair<int, MstAssistItemData> item in Cache.mst.assistItem) {
            if(item.Value.discountIdList.Contains(stageId)) {
                return item.Value.isHoldingDiscount;
            }
        }

        return false;
    }

    /// <summary>
    /// キャラ一覧画面を開く
    /// </summary>
    protected virtual void GoCharaListPanel(BaseDataView baseDataView)
    {
        var view = (CharaDataView)baseDataView;
        changeDeckNo = view.DeckNo;

        var livePageController = AppMgrs.page.CurrentPageInfo.Page as BaseLivePageController;
        if (livePageController) {
            livePageController.StageApear(false);
        }

        var prefabOpt = new CharaFormationListPanelDisplayOption(Cache.user.deck[view.DeckNo], view.userCharaData, view.SlotId);
        prefabOpt.FromLive = true;
        // When the slot already has a character, its unique id is passed to AddRemoveCharaIds.
        if (view.userCharaData != null) {
            prefabOpt.AddRemoveCharaIds(view.userCharaData.charaUniqueId);
        }
        AppMgrs.scene.Next(prefabOpt, false);
    }

    /// <summary>
    /// BAN編成モーダル表示
    /// </summary>
    private void OpenBanEditModal(BaseDataView view)
    {
        DialogManager.Show<MessageDialogController>(false).SetMessage(MST_MESSAGE.DECK.DECK_BAN_FORMATIN, 0);
    }

    /// <summary>
    /// Refreshes the boost cost labels. needCost is lost_hp times the ratio: at lost_hp 20 and
    /// ratio 2 the label reads -40. It turns red when current HP, capped at the maximum, is below
    /// that.
    /// </summary>
    private void SetCostRatio()
    {
        if (liveBoostButton == null) {
            return;
        }

        var needCost = MusicInterface.Instance.mstStageData.lost_hp * liveBoostButton.Ratio;
        var currentHp = Cache.user.param.currentHp <= Cache.user.param.hpMax ? Cache.user.param.currentHp : Cache.user.param.hpMax;

        var color = needCost <= currentHp ? APP_DEFINE.COLOR.white : APP_DEFINE.COLOR.red;
        // On LOOP events the color is checked against event stamina instead of HP.
        if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT) {
            MstEventData data;
            Cache.mst.mstEventData.TryGetValue(eventId, out data);
            switch (data.eventType) {
                case APP_DEFINE.EVENT.EVENT_TYPE.LOOP:
                    if (AppMgrs.page.CurrentPage != null) {
                        color = needCost <= ((LoopEventPageController) AppMgrs.page.CurrentPage).GetEventStamina().stamina ? APP_DEFINE.COLOR.white : APP_DEFINE.COLOR.red;
                    }
                    break;
            }
        }

        liveBoostLifeLabel.SetWidgetColor(color);

        // The boost ratio badge appears only above ratio 1.
        objCostBoost.SafeActive(liveBoostButton.Ratio > 1);
        lblCostBoost.SetLabel(string.Format(MST_MESSAGE.LIVE.LIVE_RATIO, liveBoostButton.Ratio));
        liveBoostLifeLabel.SetLabel(string.Format("-{0}", needCost));

        if (AppMgrs.page.CurrentPage != null) {
            ((EventPageController) AppMgrs.page.CurrentPage).UpdateNeedCost(liveBoostButton.Ratio);
        }
    }

    /// <summary>
    /// Drops the chosen effect when no owned character has a matching event skill for this event.
    /// It tells the user if the recommended deck is or will be selected, then saves the reset
    /// choice.
    /// </summary>
    private void ValidateActiveSelectedEventSkill(List<MstEventSkillData> targetEffectKindMstEventSkillList, bool isJustAfterTransition = false)
    {
        // Nothing to check without a chosen effect or with an empty target list.
        if (recommendUnitSkillEffectKind == APP_DEFINE.EVENT.EVENT_SKILL_TYPE.NONE || targetEffectKindMstEventSkillList.Count == 0)
        {
            return;
        }

        var isValidate = Cache.user.chara.Values.Any(e => Cache.mst.IsHaveEventSkill(e.mstChara.charaId) &&
                                        Cache.mst.GetEventSkillCharaDatas(e.mstChara.charaId)[eventId].Any(targetEffectKindMstEventSkillList.Contains));
        if (isValidate)
        {
            return;
        }

        recommendUnitSkillEffectKind = APP_DEFINE.EVENT.EVENT_SKILL_TYPE.NONE;
        recommendUnitSkillTargetItemId = 0;

        bool showMessage;
        // Right after the transition nothing is centered yet, so the deck to be centered first is
        // used.
        if (isJustAfterTransition) {
            showMessage = GetFirstSelectDeckNo() == 0;
        } else {
            showMessage = activeDeckData.userDeckData.deckNo == 0;
        }

        if (showMessage)
        {
            DialogManager.Show<MessageDialogController>(false).SetMessage(MST_MESSAGE.LIVE.RECOMMENDED_UNIT_DIALOG_NOTICE);
        }

        SaveRecommendInfo();
    }

    /// <summary>
    /// Opens the effect picker for the recommended deck. On confirm it validates the choice and
    /// rebuilds deck 0 in data and view. It then refreshes the detail view and label and saves the
    /// choice.
    /// </summary>
    public void OnClickRecommendedUnitChangeButton()
    {
        DialogManager.Show<RecommendUnitEventSkillSelectDialogController>(false)
            .SetTitle(MST_MESSAGE.LIVE.RECOMMENDED_UNIT_DIALOG_TITLE).SetData(activeMstEventSkillDataList, recommendUnitSkillEffectKind, recommendUnitSkillTargetItemId, recommendUnitSkillTargetItemId)
            .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, args =>
            {
                // The dialog returns the effect kind first and the target item id second.
                recommendUnitSkillEffectKind = (APP_DEFINE.EVENT.EVENT_SKILL_TYPE)args[0];
                recommendUnitSkillTargetItemId = (int)args[1];
                var effectKindSkillList = CreateTargetEffectKindMstEventSkillList();
                ValidateActiveSelectedEventSkill(effectKindSkillList);

                randomDeckData = CreateRandomDeck(effectKindSkillList);

                dicDispDeck[0] = randomDeckData;
                // The selected deck data is replaced too, so UpdateUserDeck and the detail view
                // read the new deck.
                activeDeckData.userDeckData = randomDeckData;
                UpdateUserDeck(0);
                UpdateSelectDeckDataView();
                // deckList[0] is the recommended deck because deck 0 sorts first.
                deckList[0].slotChara.Reposition();
                UpdateRecommendUnitButtonLabel();

                SaveRecommendInfo();
            })
            .SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, _ => DialogManager.Hide());
    }

    /// <summary>
    /// Returns null for NONE, which callers read as no preference. TARGET_ITEM_COUNT_UP also
    /// requires a matching effectTargetId; other kinds match on effect kind alone.
    /// </summary>
    private List<MstEventSkillData> CreateTargetEffectKindMstEventSkillList()
    {
        if (recommendUnitSkillEffectKind == APP_DEFINE.EVENT.EVENT_SKILL_TYPE.NONE)
        {
            return null;
        }

        var effectKindMstEventSkillList = new List<MstEventSkillData>();
        if (recommendUnitSkillEffectKind == APP_DEFINE.EVENT.EVENT_SKILL_TYPE.TARGET_ITEM_COUNT_UP)
        {
            effectKindMstEventSkillList = activeMstEventSkillDataList.Where(e => e.effectKind == APP_DEFINE.EVENT.EVENT_SKILL_TYPE.TARGET_ITEM_COUNT_UP
                && e.effectTargetId == recommendUnitSkillTargetItemId).ToList();
        }
        else
        {
            effectKindMstEventSkillList = activeMstEventSkillDataList.Where(e => e.effectKind == recommendUnitSkillEffectKind).ToList();
        }
        return effectKindMstEventSkillList;
    }

    /// <summary>
    /// TARGET_ITEM_COUNT_UP shows a label and the item image; every other kind shows a single text
    /// label, with the high score text as the default.
    /// </summary>
    private void UpdateRecommendUnitButtonLabel()
    {
        var isTargetItemSelectedEffectType = recommendUnitSkillEffectKind == APP_DEFINE.EVENT.EVENT_SKILL_TYPE.TARGET_ITEM_COUNT_UP;
        selectedEffectTypeLabel.SafeActive(!isTargetItemSelectedEffectType);
        targetItemSelectedEffectTypeLabel.SafeActive(isTargetItemSelectedEffectType);
        targetItemImage.SafeActive(isTargetItemSelectedEffectType);

        var labelText = string.Empty;
        switch (recommendUnitSkillEffectKind)
        {
            case APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP:
                labelText = MST_MESSAGE.LIVE.RECOMMENDED_UNIT_DIALOG_ITEM_COUNT_UP;
                break;
            case APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_EVENT_POINT_UP:
                labelText = MST_MESSAGE.LIVE.RECOMMENDED_UNIT_DIALOG_EVENT_POINT_UP;
                break;
            case APP_DEFINE.EVENT.EVENT_SKILL_TYPE.TARGET_ITEM_COUNT_UP:
                targetItemSelectedEffectTypeLabel.SetLabel(MST_MESSAGE.LIVE.RECOMMENDED_UNIT_DIALOG_TARGET_ITEM_COUNT_UP);
                targetItemImage.LoadImageName(Cache.mst.eventItem[recommendUnitSkillTargetItemId].imageUrl);
                break;
            default:
                labelText = MST_MESSAGE.LIVE.RECOMMENDED_UNIT_DIALOG_HIGHSCORE;
                break;
        }
        selectedEffectTypeLabel.SetLabel(labelText);
    }

    /// <summary>
    /// Writes the same effect_kind and item_id keys that ViewActionPrep reads back for this event.
    /// </summary>
    private void SaveRecommendInfo()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("effect_kind", (int)recommendUnitSkillEffectKind);
        dic.Add("item_id", recommendUnitSkillTargetItemId);
        TreeData treeData = new TreeData(dic);
        Cache.kvsUser.SetEventRecommendEventSkillData(eventId, treeData);
    }
}
