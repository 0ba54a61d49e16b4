/*
 * Drives one character card icon: it shows the card art and its status marks, and it gates taps on
 * the card for list, deck, friend, profile and synthesis screens. Every entry point goes through
 * Init, which runs the base initialisation and then IconInit. IconInit either shows an empty-slot
 * placeholder or loads the rarity and attribute sprites and sets the lock, home, deck and
 * event-skill marks. The context Init variants then adjust the scale, the level label and the tap
 * collider. The CheckMark methods read the synthesis selection state kept in
 * Cache.charaSynthesisData. Most of them first reset the shared filterMark through
 * ClearFilterMark, then apply a select, base, max or lock overlay through ShadowWithEnable, which
 * decides both the darkening and whether the card can still be tapped. Brooch data stored by Init
 * or SetBroochIcon is later used by ShowBroochIconEffect and by the long-tap detail panel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;

public class CharaDataView : CharaDataViewBase
{
    /// <summary>
    /// Picks the overlay for ShowLockFilterMark: the two MAX states use the "max_base" sprite, and
    /// the two LOCK states use "lock_base", each with its own centre message.
    /// </summary>
    private enum LOCK_FILTER_STATUS
    {
        LEVEL_MAX,
        AROUSAL_MAX,
        AROUSAL_LOCK,
        OVERLIMIT_LOCK,
    }

    [Header("CharaIcon")]
    public Transform charaDataViewTransform;
    public GameObject backShadow;           //背景黒楕円
    public GameObject shadow;               //黒シャドウ
   
    public GameObject nonSetSlot;           //コストフェード用ベース
    public ButtonComponent pressBtn;

    public UISprite spInfoFormat;
    public UILabel lblInfo;
    public UILabel lblSortLv;
    public UISprite twShadow;
    /// <summary>
    /// Enabling or disabling this collider is how every mode here allows or blocks taps and long
    /// taps on the card.
    /// </summary>
    public BoxCollider cardBoxCollider;
    public Animator animator;
    public GameObject cardObj;
    public UISprite cardBackground;
    public UISprite cardAttributeBackground;
    public UISprite cardRarityFrame;
    public UISprite cardRarityIcon;
    public GameObject secretObj;            //シークレットフレーム
    [Header("mark")]
    public GameObject deckMark;             //選択時マーク
    public GameObject lockMark;             //ロックマーク
    public TweenAlpha twLockIcon;
    public GameObject homeMark;             //ホーム表示中マーク
    public TweenAlpha twHomeIcon;
    public GameObject chatMark;             //未読メッセージありマーク
    public GameObject tvMark;               //動画再生フラグ
    public GameObject skillUpMark;          //スキルUPマーク
    public UILabel lblSkillUpMark;
    public GameObject objEventSkillRoot;    //イベントスキルルート
    public UILabel lblEventSkill;
    public GameObject overLimitURMark;      //リミットブレイク判定マーク
    public GameObject objOverlimitURPossibleRoot;   // オーバーリミットでur昇格できるかのルート
    public UILabel lblURLimitMark;
    public GameObject objUREffect;
    /// <summary>
    /// One sprite shared by the select, slot-number, base, max and lock overlays; spriteName tells
    /// them apart, and LongTapGoCharaDetail checks for "select_mark" in particular.
    /// </summary>
    public UISprite filterMark;
    public UILabel lblFilterMark;
    public UILabel lblFilterCenter;
    public UILabel lblSelectNo;
    /// <summary>
    /// Brooch icon slots. SetBroochIcon fills at most the first two, and ShowBroochIconEffect
    /// indexes them in step with userBroochDataList.
    /// </summary>
    public GameImageView[] broochImageIconArray;
    public TweenScale twChatMark;           //未読メッセージありマーク
    public TweenScale twSkillUpMark;
    public TweenScale twTvMark;

    /// <summary>
    /// Read by LongTapGoCharaDetail; the power-up, event deck slot and event list initialisers set
    /// it to false so a long tap opens nothing.
    /// </summary>
    public bool isDisplayCharaDetail = true;

    /// <summary>
    /// Set only by InitDeckSlot, and used there as the key into userDeckData.slotDataDic and
    /// slotNoList.
    /// </summary>
    public string SlotId { get; protected set; }

    /// <summary>
    /// Assigned in InitDeckSlot before Init runs.
    /// </summary>
    public int DeckNo { get; private set; }

    /// <summary>
    /// Used as the level label whenever there is no user data. It is 1 after Init(ViewCharaData),
    /// the caller's value after the two-argument overload, and the user's lv after
    /// Init(UserCharaData) with non-null data.
    /// </summary>
    protected int charaLv;     //スロットにセットしたキャラクターのLv保持

    /// <summary>
    /// Set only by InitProfile and passed on to the long-tap detail panel options.
    /// </summary>
    private bool isHideLock;
    /// <summary>
    /// Maps a brooch id to the effect instance created by ShowBroochIconEffect. While a key is
    /// present, later calls skip that id. When an effect is destroyed, the key stays and its value
    /// becomes null.
    /// </summary>
    private readonly Dictionary<int, GameObject> broochEffects = new Dictionary<int, GameObject>();

    /// <summary>
    /// Filled by Init for the user's own characters or by SetBroochIcon. While it is null,
    /// ShowBroochIconEffect does nothing; it is also handed to the detail panel on long tap.
    /// </summary>
    private List<UserBroochData> userBroochDataList = null;

    public override void Init(UserCharaData uCharaData)
    {
        // The base init runs before IconInit, which reads viewCharaData and userCharaData.
        base.Init(uCharaData);

        // With null data, charaLv keeps whatever value it already had.
        if (uCharaData != null)
        {
            charaLv = uCharaData.lv;
        }
        // Null data makes IconInit show the nonSetSlot placeholder instead of the card.
        IconInit(uCharaData != null, true);

        if (uCharaData != null && uCharaData.isOwnUserChara)
        {
            // Equipped brooches are only looked up for characters the user owns; otherwise the
            // previous list is left as it is.
            userBroochDataList = Cache.user.GetCharaEquipBroochDataList(uCharaData.charaUniqueId);
        }
    }

    public void Init(ViewCharaData _charaData)
    {
        base.Init(_charaData);

        // Master-only data has no user level, so the label falls back to 1.
        charaLv = 1;
        IconInit(_charaData.MCharaData != null, true);
    }

    public void Init(ViewCharaData _charaData, int lv)
    {
        base.Init(_charaData);

        // Same as the one-argument overload, except the caller supplies the level shown in the
        // fallback label.
        charaLv = lv;
        IconInit(_charaData.MCharaData != null, true);
    }

    //フレンド一覧用初期化
    public void InitFriend(FriendParamData fParamData, bool isLive = false, bool isHideEventSkill = false)
    {
        // Builds master-only view data from the friend's main centre character and its secret
        // flag, so the icon never has user data and the level label comes from the friend data
        // instead.
        ViewCharaData _charaData = new ViewCharaData(
            Cache.mst.chara[fParamData.mainCenterCharaId], fParamData.isMainCenterCharaSecret);
        Init(_charaData);

        // In the live context, the event-skill badge is hidden for non-friends or on request, and
        // the back shadow is removed; elsewhere the whole icon is shrunk to 0.8.
        if (isLive == true)
        {
            if (fParamData.isFriend == false || isHideEventSkill == true)
            {
                UtilComponent.SetActive(this.objEventSkillRoot, false);
            }
            UtilComponent.SetActive(this.backShadow, false);
        }
        else
        {
            this.charaDataViewTransform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
        }

        // The collider is turned off, so friend icons cannot be tapped or long-tapped.
        UtilComponent.SetBoxCollider(this.cardBoxCollider, false);
        UtilComponent.SetActive(this.nonSetSlot, false);
        UtilComponent.SetActive(this.lblSortLv, true);
        UtilComponent.SetLabel(this.lblSortLv, "Lv." + fParamData.mainCenterCharaLevel);
    }

    //パワーアップ合成対象選択初期化
    public void InitPowerUp(UserCharaData userCharaData, int slotNo)
    {
        // Marks are first set by Init, then the lock, home and event-skill marks are hidden and
        // the long-tap detail is disabled, so only the card and its level remain.
        Init(userCharaData);

        UtilComponent.SetActive(this.lockMark, false);
        UtilComponent.SetActive(this.homeMark, false);
        UtilComponent.SetActive(this.objEventSkillRoot, false);
        isDisplayCharaDetail = false;

        this.SwtichCardInfo();
    }

    //プロフィール編成用初期化
    public void InitProfile(UserCharaData userCharaData, bool isHideLock = false)
    {
        // Stored for the detail panel opened on long tap; it does not affect what Init draws.
        this.isHideLock = isHideLock;
        Init(userCharaData);
        charaDataViewTransform.localScale = new Vector3(0.8f, 0.8f, 1.0f);

        // These lines read userCharaData directly, so this initialiser expects non-null user data.
        UtilComponent.SetActive(this.lockMark, this.userCharaData.isLock);
        UtilComponent.SetActive(this.homeMark, this.userCharaData.isSetHome);

        this.SwtichCardInfo();
    }

    private void SwtichCardInfo()
    {
        // Hides the sort info and deck mark. The level label comes from SortLogic's LEVEL value
        // when user data exists, and from charaLv otherwise; the card and the placeholder swap on
        // the same condition.
        bool isSetCharIcon = (this.userCharaData != null);
        UtilComponent.SetActive(this.spInfoFormat, false);
        UtilComponent.SetActive(this.lblInfo, false);
        UtilComponent.SetActive(this.deckMark, false);

        if (isSetCharIcon)
        {
            UtilComponent.SetLabel(this.lblSortLv, "Lv." + SortLogic.GetSortInfoValue(APP_DEFINE.SORT.CARD_SORT_TYPE.LEVEL, this.userCharaData));
        }
        else
        {
            UtilComponent.SetLabel(this.lblSortLv, "Lv." + this.charaLv);
        }

        UtilComponent.SetActive(this.cardObj, isSetCharIcon);
        UtilComponent.SetActive(this.lblSortLv, isSetCharIcon);
        UtilComponent.SetActive(this.nonSetSlot, !isSetCharIcon);
    }

    //デッキスロット用初期化
    public void InitDeckSlot(UserCharaData userCharaData, UserDeckData userDeckData, string slotId, bool isHideEventSkill = false)
    {
        // DeckNo is assigned before Init so it already holds this deck's number during
        // initialisation.
        this.DeckNo = userDeckData.deckNo;

        Init(userCharaData);
        if (isHideEventSkill == true)
        {
            UtilComponent.SetActive(this.objEventSkillRoot, false);
        }

        // Deck slots use a larger 1.1 scale than the 0.8 of the profile and friend icons.
        charaDataViewTransform.localScale = new Vector3(1.1f, 1.1f, 1.0f);

        UtilComponent.SetActive(this.spInfoFormat, false);
        UtilComponent.SetActive(this.lblInfo, false);
        UtilComponent.SetActive(this.deckMark, false);
        UtilComponent.SetLabel(this.lblSortLv, "Lv." + charaLv);
        UtilComponent.SetActive(this.lblSortLv, true);

        this.SlotId = slotId;

        // A slot is tappable and unshadowed once the deck has a centre character, or when it is
        // the centre slot itself. Until the centre is filled, every other slot is darkened and
        // cannot be tapped.
        if (userDeckData.centerCharaData != null || userDeckData.slotDataDic[this.SlotId].slotNo == APP_DEFINE.CARD.DECK_CENTER_SLOT_NO)
        {
            UtilComponent.SetActive(this.shadow, false);
            UtilComponent.SetBoxCollider(this.cardBoxCollider, true);
        }
        else
        {
            UtilComponent.SetActive(this.shadow, true);
            UtilComponent.SetBoxCollider(this.cardBoxCollider, false);
        }

        // A charaUniqueId of "-1" marks an empty slot. The filter mark then shows that slot's
        // number as sprite "slotno_N" from slotNoList; for example, slot 2 gives "slotno_2".
        if(userDeckData.slotDataDic[this.SlotId].charaUniqueId == "-1")
        {
            var spriteName = string.Format("slotno_{0}", userDeckData.slotNoList[this.SlotId]);
            this.filterMark.spriteName = spriteName;
            UtilComponent.SetActive(this.filterMark, true);
        }
    }

    //イベントデッキスロット用初期化
    public void InitEventDeckSlot(UserCharaData userCharaData)
    {
        // Like InitDeckSlot, but there is no slot lookup: the card is always unshadowed and
        // tappable, and the long-tap detail is disabled.
        Init(userCharaData);

        charaDataViewTransform.localScale = new Vector3(1.1f, 1.1f, 1.0f);

        UtilComponent.SetActive(spInfoFormat, false);
        UtilComponent.SetActive(lblInfo, false);
        UtilComponent.SetActive(deckMark, false);
        UtilComponent.SetLabel(lblSortLv, "Lv." + charaLv);
        UtilComponent.SetActive(lblSortLv, true);
        UtilComponent.SetActive(shadow, false);
        UtilComponent.SetBoxCollider(cardBoxCollider, true);
        isDisplayCharaDetail = false;
    }

    //一覧用初期化
    public void InitEventList(UserCharaData userCharaData)
    {
        Init(userCharaData);

        UtilComponent.SetLabel(lblSortLv, "Lv." + charaLv);

        UtilComponent.SetActive(lblSortLv, true);

        // The UR effect is turned on according to the master rarity before the base's
        // ViewWillApper runs, and the long-tap detail is disabled.
        this.CheckURParticle();
        
        this.ViewWillApper(null);

        isDisplayCharaDetail = false;
    }

    private void IconInit(bool isActive, bool isLoadImage)
    {
        // All brooch icons are hidden first so icons from an earlier SetBroochIcon on this reused
        // view do not stay visible.
        broochImageIconArray.Foreach(e => e.SafeActive(false));

        // The card and the placeholder are mutually exclusive. Marks are set only when there is a
        // card, and every caller passes isLoadImage as true.
        UtilComponent.SetActive(this.cardObj, isActive);
        UtilComponent.SetActive(this.nonSetSlot, !isActive);

        if (isActive)
        {
            if (isLoadImage)
            {
                LoadCharaIconImage();
            }
            SetCharaMarkData();
        }
    }

    private void LoadCharaIconImage()
    {
        // The card object is hidden while its sprites are swapped and shown again afterwards. For
        // rareId 3 with the secret flag, the frame becomes "frame_3_1".
        UtilComponent.SetActive(cardObj, false);
        UtilComponent.SetSprite(cardRarityFrame, string.Format("frame_{0}_{1}", viewCharaData.MCharaData.rareId, viewCharaData.IsSecret ? 1 : 0));
        // Only rarity id 1 has a rarity icon per attribute: rareId 1 with attribute 2 gives
        // "icon_1_2", while rareId 3 gives "icon_3".
        if(viewCharaData.MCharaData.rareId == 1){
            UtilComponent.SetSprite(cardRarityIcon, string.Format("icon_{0}_{1}", viewCharaData.MCharaData.rareId, viewCharaData.MCharaData.mainAttributeId));
        }else{
            UtilComponent.SetSprite(cardRarityIcon, string.Format("icon_{0}", viewCharaData.MCharaData.rareId));
        }
        // The plain background depends only on the attribute; the second background combines
        // rarity and attribute, for example "bg_3_2".
        UtilComponent.SetSprite(cardBackground, string.Format("bg_{0}", viewCharaData.MCharaData.mainAttributeId));
        UtilComponent.SetSprite(cardAttributeBackground, string.Format("bg_{0}_{1}", viewCharaData.MCharaData.rareId, viewCharaData.MCharaData.mainAttributeId));
        UtilComponent.SetActive(cardObj, true);
        UtilComponent.SetActive(secretObj, viewCharaData.IsSecret);
    }

    private void SetCharaMarkData()
    {
        UtilComponent.SetLabel(this.lblEventSkill, MST_MESSAGE.EVENT.EVENT_SKILL);
        // The event-skill badge comes from the master lookup by charaId, so master-only icons get
        // it too; everything after the null check needs user data.
        UtilComponent.SetActive(this.objEventSkillRoot, Cache.mst.IsHaveEventSkill(viewCharaData.MCharaData.charaId));
        if (userCharaData == null)
        {
            return;
        }

        UtilComponent.SetLabel(this.lblInfo, this.userCharaData.lv);
        UtilComponent.SetActive(this.lockMark, this.userCharaData.isLock);

        // A deckNo of "-1" means the character is in no deck. The deck mark shows if it is in a
        // normal deck or in an event deck.
        bool isDeck = (this.userCharaData.deckNo == "-1") ? false : true;
        bool isEventDeck = this.userCharaData.isEventDeck;
        UtilComponent.SetActive(this.deckMark, isDeck ? true : isEventDeck);
        UtilComponent.SetActive(this.homeMark, this.userCharaData.isSetHome);
        // Both tweens are needed. Their values are snapped to the end state that matches each flag
        // and then frozen; they only play forward when the character is both locked and set as
        // home.
        if (this.twHomeIcon != null && this.twLockIcon != null)
        {
            this.twHomeIcon.value = this.userCharaData.isSetHome ? 1 : 0;
            this.twLockIcon.value = this.userCharaData.isLock ? 1 : 0;
            this.twLockIcon.enabled = false;
            this.twHomeIcon.enabled = false;

            if (this.userCharaData.isLock == true && this.userCharaData.isSetHome == true)
            {
                this.twLockIcon.PlayForward();
                this.twHomeIcon.PlayForward();
            }
        }
    }

    protected void SetMasterCharaData()
    {
    }

    public void SetBroochIcon(List<UserBroochData> broochDataList)
    {
        // With a null list or no icon slots, nothing changes, including the stored brooch list.
        if (broochDataList == null || broochImageIconArray.Length == 0)
        {
            return;
        }

        userBroochDataList = broochDataList;

        var broochIdList = broochDataList.Select(e => e.BroochData.BroochId).ToList();

        // Only indexes 0 and 1 are shown. With three brooches, the first two icons load and the
        // third is skipped.
        for (int i = 0; i < broochIdList.Count; i++)
        {
            if (i > 1)
            {
                break;
            }
            broochImageIconArray[i].gameObject.SafeActive(true);

            broochImageIconArray[i].LoadImage(broochIdList[i]);
        }
    }

    public void ShowBroochIconEffect(
        IEnumerable<int> ActiveBroochIdList,
        int deckNo,
        IObservable<int> onDeckChangedAsObservable)
    {
        // Works only on the brooch list stored earlier; each stored brooch is either highlighted
        // or greyed.
        if(userBroochDataList == null)
        {
            return;
        }

        for (int i = 0; i < userBroochDataList.Count; i++)
        {
            var broochId = userBroochDataList[i].BroochData.BroochId;

            var broochImg = broochImageIconArray[i];

            // An active brooch gets a white texture with an additive shader, a ping-pong colour
            // tween from black, and an effect prefab as a child of its icon.
            if(ActiveBroochIdList != null && ActiveBroochIdList.Any(e => e == broochId))
            {

                // An id already in broochEffects is skipped, so repeated calls do not stack extra
                // tweens or effect instances.
                if(broochEffects.ContainsKey(broochId))
                {
                    continue;
                }
                broochImg.texture.color = Color.white;
                broochImg.texture.material = new Material(Shader.Find("Unlit/Transparent Colored Add"));

                var tweenColor = broochImg.gameObject.AddComponent<TweenColor>();
                tweenColor.style = UITweener.Style.PingPong;
                tweenColor.from = Color.black;
                tweenColor.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);

                var objParent = broochImageIconArray[i].transform;

                var loadObj = Resources.Load<GameObject>(PREFAB_PATH.PARTS.CHARA.CHARA_BROOCH_EFFECT);
                var instance = GameObject.Instantiate<GameObject>(loadObj, objParent,false);

                // Recorded so that a later call that finds this brooch inactive can destroy the
                // effect.
                broochEffects[broochId] = instance;

                // With a deck number of 0 or more, the effect is visible only while the deck
                // change stream reports that number. AddTo ends the subscription when the instance
                // is destroyed. With -1, there is no subscription and the effect stays visible.
                if (deckNo > -1)
                {
                    onDeckChangedAsObservable.Subscribe(selectDeckNo => {

                        instance.SafeActive(
                            selectDeckNo == deckNo);

                    }).AddTo(instance);
                }
            }
            else
            {
                // An inactive brooch is greyed, and any effect made for it earlier is destroyed.
                broochImg.texture.color = Color.gray;
                if(broochEffects.ContainsKey(broochId))
                {
                    GameObject.Destroy(broochEffects[broochId]);
                    broochEffects[broochId] = null;
                }
            }
        }
    }

    public virtual void SetInfoLabel(APP_DEFINE.SORT.CARD_SORT_TYPE sortType, bool isMax = false)
    {
        // The six listed sort types show a sort icon with a value label and hide the level label.
        // User data gets its own value; master-only data gets the master value, where isMax picks
        // the maximum form.
        switch (sortType)
        {
            case APP_DEFINE.SORT.CARD_SORT_TYPE.TRUST:
            case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED:
            case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE:
            case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN:
            case APP_DEFINE.SORT.CARD_SORT_TYPE.AROUSAL_COUNT:
            case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_TOTAL_VALUE:
                UtilComponent.SetSprite(this.spInfoFormat, APP_DEFINE.SORT.sortIconDic[sortType]);

                if (this.userCharaData != null)
                {
                    UtilComponent.SetLabel(this.lblInfo, SortLogic.GetSortInfoValue(sortType, this.userCharaData));
                }
                else
                {
                    UtilComponent.SetLabel(this.lblInfo, SortLogic.GetSortInfoValue(sortType, this.viewCharaData.MCharaData, isMax));
                }

                UtilComponent.SetActive(this.lblSortLv, false);
                UtilComponent.SetActive(this.spInfoFormat, true);
                UtilComponent.SetActive(this.lblInfo, true);
                break;
            default:
                // Every other sort type shows SortLogic's value for that type behind a "Lv."
                // prefix; master-only data shows charaLv.
                if (this.userCharaData != null)
                {
                    UtilComponent.SetLabel(this.lblSortLv, "Lv." + SortLogic.GetSortInfoValue(sortType, this.userCharaData));
                }
                else
                {
                    UtilComponent.SetLabel(this.lblSortLv, "Lv." + this.charaLv);
                }

                UtilComponent.SetActive(this.lblSortLv, true);
                UtilComponent.SetActive(this.spInfoFormat, false);
                UtilComponent.SetActive(this.lblInfo, false);
                break;
        }
    }

    public void CheckSelectMark(bool isSelect, bool isSingleCheck = false)
    {
        // The shadow follows isSelect, but the collider stays enabled so a selected card can be
        // tapped again to deselect it.
        UtilComponent.SetActive(this.filterMark, isSelect);
        this.ShadowWithEnable(isSelect, true);
        if (isSingleCheck == true)
        {
            // The single-choice mark shows no number. The multi-choice "select_mark" also blocks
            // long-tap detail in LongTapGoCharaDetail.
            this.filterMark.spriteName = "select_mark_one";
        }
        else
        {
            this.filterMark.spriteName = "select_mark";
            this.SetSelectNo();
        }
    }

	//選択番号を更新
	public void SetSelectNo()
    {
        // Looks up this card's order number among the CARD-type keys of selectionMatCharaNo by
        // unique id; for example, a value of 3 shows "3". If no key matches, the label is cleared.
        // If the dictionary is null, the label is left untouched.
        string text = string.Empty;

        if (Cache.charaSynthesisData.selectionMatCharaNo == null)
        {
            return;
        }

        foreach (var pair in Cache.charaSynthesisData.selectionMatCharaNo)
        {
            if (pair.Key.Type != APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD)
            {
                continue;
            }
            if (pair.Key.UserCharaData.charaUniqueId == this.userCharaData.charaUniqueId)
            {
                text = pair.Value.ToString();
            }
        }

        UtilComponent.SetLabel(this.lblSelectNo, text);
    }


    //未読メッセージありマーク
    public void CheckChat(bool isChatUnread, bool isTvUnread, bool isDesplay)
    {
        // When isDesplay is true, both tweens are stopped and reset to normal scale, so the marks
        // stand still; otherwise they animate. Visibility depends only on the two unread flags.
        if (isDesplay == true)
        {
            this.twChatMark.enabled = false;
            this.twChatMark.transform.localScale = Vector3.one;

            this.twTvMark.enabled = false;
            this.twTvMark.transform.localScale = Vector3.one;
        }
        else
        {
            this.twChatMark.enabled = true;
            this.twTvMark.enabled = true;
        }

        UtilComponent.SetActive(this.chatMark, isChatUnread);
        UtilComponent.SetActive(this.tvMark, isTvUnread);
    }

    //SLOT表示
    public void CheckSlotMark(int slotNo, bool isSame)
    {
        // The slot-number sprite is always assigned but shown only when isSame is true, and the
        // card stays tappable either way.
        var spriteName = string.Format("slotno_{0}", slotNo);
        this.filterMark.spriteName = spriteName;
        UtilComponent.SetActive(this.filterMark, isSame);
        this.cardBoxCollider.enabled = true;

    }

    public void CheckURParticle()
    {
        // Shows the UR particle whenever the master rarity is above UR, with no regard to the
        // shadow state.
        UtilComponent.SetActive(this.objUREffect, this.viewCharaData.MCharaData.isRarityOverUR);
    }

    public void LongTapGoCharaDetail()
    {
        // The shadow tween alpha is reset before the guards, so it is cleared even when no panel
        // opens.
        if (this.twShadow != null)
        {
            this.twShadow.alpha = 0;
        }

        // A card carrying the multi-select mark opens no detail; the single "select_mark_one" does
        // not block.
        if (this.filterMark != null && this.filterMark.gameObject.activeSelf && this.filterMark.spriteName == "select_mark")
        {
            return;
        }

        if (this.isDisplayCharaDetail == false)
        {
            return;
        }

        if (this.userCharaData == null && (this.viewCharaData == null || this.viewCharaData.MCharaData == null))
        {
            return;
        }

        // User-owned data opens the detail with brooches and the lock-hiding flag. On the live
        // deck panel, the stage on the current live page is hidden first.
        if (this.userCharaData != null)
        {
            BaseLivePageController livePage;
            if (AppMgrs.page.CurrentPanelId == APP_DEFINE.PANEL_ID.LIVE_DECK)
            {
                livePage = AppMgrs.page.CurrentPageInfo.Page as BaseLivePageController;
                if (livePage)
                {
                    livePage.StageApear(false);
                }
            } 

            var opt = new CharaLongTapDetailPanelDisplayOption(this.userCharaData, this.userBroochDataList);
            opt.SetBgmID(APP_DEFINE.BGM_ID.CONTINUE);
            opt.isHideLock = this.isHideLock;

            AppMgrs.scene.Next(opt);
        }
        else
        {
            // Master-only data opens the detail without brooch or lock options; in both paths the
            // current BGM continues.
            var opt = new CharaLongTapDetailPanelDisplayOption(this.viewCharaData);
            opt.SetBgmID(APP_DEFINE.BGM_ID.CONTINUE);
            AppMgrs.scene.Next(opt);
        }
    }

    private void ClearFilterMark()
    {
        // Returns the card to a neutral state: no overlay sprite, empty labels, no shadow and
        // tappable. Every CheckMark method except CheckMarkMoveToList starts here.
        this.filterMark.spriteName = string.Empty;
        UtilComponent.SetActive(this.filterMark, false);
        UtilComponent.SetLabel(this.lblFilterMark, string.Empty);
        UtilComponent.SetLabel(this.lblFilterCenter, string.Empty);
        this.ShadowWithEnable(false, true);
    }

    private void ShadowWithEnable(bool isShadow, bool enabled)
    {
        UtilComponent.SetActive(this.shadow, isShadow);
        // For rarities above UR, the UR particle is shown only while unshadowed; for other
        // rarities it is left alone. The enabled argument sets tappability independently of the
        // shadow.
        if (this.viewCharaData.MCharaData.isRarityOverUR)
        {
            UtilComponent.SetActive(this.objUREffect, !isShadow);    
        }
        this.cardBoxCollider.enabled = enabled;
    }

    private bool IsBase()
    {
        // Compares unique ids, so only the exact instance chosen as the synthesis base matches;
        // with no base chosen, it returns false.
        if (Cache.charaSynthesisData.selectedBaseChara != null)
        {
            var uniqueId = Cache.charaSynthesisData.selectedBaseChara.charaUniqueId;
            return this.userCharaData.charaUniqueId == uniqueId;
        }

        return false;
    }

    public bool IsSameChara()
    {
        // Compares style ids, so any copy of the base's style matches, including the base itself;
        // with no base chosen, it returns false.
        if(Cache.charaSynthesisData.selectedBaseChara != null)
        {
            var styleId = Cache.charaSynthesisData.selectedBaseChara.mstCharaStyle.charaStyleId;
            return this.userCharaData.mstCharaStyle.charaStyleId == styleId;
        }
        return false;
    }

    private bool IsSelect()
    {
        // A linear scan of selectionMatChara that ignores entries whose type is not CARD.
        var isSelect = false;
        foreach (var item in Cache.charaSynthesisData.selectionMatChara)
        {
            if (item.Type != APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD)
            {
                continue;
            }

            if (item.UserCharaData.charaUniqueId == this.userCharaData.charaUniqueId)
            {
                isSelect = true;
                break;
            }
        }
        return isSelect;
    }

    private void SetBaseMark()
    {
        // Each listed synthesis type gets "corner_base" plus its own message. Any other type keeps
        // the sprite and label it already had, but the mark is still turned on.
        switch (Cache.charaSynthesisData.synthesisType)
        {
            case global::CharaSynthesisData.SYNTHESIS_TYPE.POWERUP:
                this.filterMark.spriteName = "corner_base";
                UtilComponent.SetLabel(this.lblFilterMark, MST_MESSAGE.CHARA.CHARA_POWER_UP);
                break;
            case global::CharaSynthesisData.SYNTHESIS_TYPE.AROUSAL:
                this.filterMark.spriteName = "corner_base";
                UtilComponent.SetLabel(this.lblFilterMark, MST_MESSAGE.CHARA.CHARA_AROUSAL);
                break;
            case global::CharaSynthesisData.SYNTHESIS_TYPE.OVERLIMIT:
                this.filterMark.spriteName = "corner_base";
                UtilComponent.SetLabel(this.lblFilterMark, MST_MESSAGE.CHARA.CHARA_OVERLIMIT);
                break;
        }
        UtilComponent.SetActive(this.filterMark, true);
    }

    private void ShowLockFilterMark(LOCK_FILTER_STATUS status)
    {
        switch (status)
        {
            case LOCK_FILTER_STATUS.LEVEL_MAX:
                this.filterMark.spriteName = "max_base";
                UtilComponent.SetLabel(this.lblFilterCenter, MST_MESSAGE.CHARA.CHARA_POWER_UP_MAX);
                break;
            case LOCK_FILTER_STATUS.AROUSAL_MAX:
                this.filterMark.spriteName = "max_base";
                UtilComponent.SetLabel(this.lblFilterCenter, MST_MESSAGE.CHARA.CHARA_AROUSAL_MAX);
                break;
            case LOCK_FILTER_STATUS.AROUSAL_LOCK:
                this.filterMark.spriteName = "lock_base";
                UtilComponent.SetLabel(this.lblFilterCenter, MST_MESSAGE.CHARA.CHARA_AROUSAL_LOCK);
                break;
            case LOCK_FILTER_STATUS.OVERLIMIT_LOCK:
                this.filterMark.spriteName = "lock_base";
                UtilComponent.SetLabel(this.lblFilterCenter, MST_MESSAGE.CHARA.CHARA_OVERLIMIT_LOCK);
                break;
        }
        // Max and lock states darken the card and remove its collider, so it can be neither
        // selected nor long-tapped.
        UtilComponent.SetActive(this.filterMark, true);
        this.ShadowWithEnable(true, false);
    }

    private void CheckSelectBaseMark()
    {
        // Only the base card is marked. It is darkened but stays tappable, unlike the lock states.
        if(this.IsBase())
        {
            this.SetBaseMark();
            this.ShadowWithEnable(true, true);
        }
    }

    // センターケースを防ぐ
    private bool IsDeckCenterChara(CharaFormationListPanelDisplayOption dispOpt)
    {
        // Returns true only when this card is the deck's current centre and should be blocked. For
        // example, with centre "A", beforeChara "A" and some slot holding "B", it returns true; if
        // every slot is empty or holds "A" and the deck is not main, it returns false.
        var beforeChara = dispOpt.beforeChara;
        var deckData    = dispOpt.selectedDeck;

        // センターが外されている場合
        if (deckData.centerCharaUniqueId == "-1")
        {
            return false;
        }
        // 別のキャラがセンターの場合
        if (this.userCharaData.charaUniqueId != deckData.centerCharaUniqueId)
        {
            return false;
        }
        // 何も選択ずみでなかった場合
        if (beforeChara == null)
        {
            return true;
        }
        
        // センターがそのままの場合
        if (beforeChara.charaUniqueId == deckData.centerCharaUniqueId)
        {
            // 一枚でもセンター以外のカードがセットした場合
            foreach (var slotData in deckData.slotList)
            {
                // Null slot values are ignored; one slot holding a different character is enough.
                if (slotData.Value != null && slotData.Value.charaUniqueId != beforeChara.charaUniqueId)
                {
                    return true;
                }
            }

            // 編成完了で抜けてきた場合
            if (deckData.isMain)
            {
                return true;
            }

            return false;
        }
        
        // センターが入れ替わった場合
        return false;
    }

    public void CheckMarkMatList(bool isDesplay)
    {
        // Material selection for synthesis: every check below starts from the cleared state.
        this.ClearFilterMark();

        var isLock         = this.userCharaData.isLock;
        var isDeck         = this.userCharaData.isDeck;
        var isEventDeck    = this.userCharaData.isEventDeck;
        var isBase         = this.IsBase();
        var isSameChara    = this.IsSameChara();
        var isSetHome      = this.userCharaData.isSetHome;

        // The base itself, deck members, locked, home and event-deck characters cannot be used as
        // material. They are darkened, untappable, and show no number or skill-up mark.
        if (isBase || isDeck || isLock || isSetHome || isEventDeck)
        {
            if (isBase)
            {
                this.SetBaseMark();
            }
            UtilComponent.SetActive(this.lblSelectNo, false);
            UtilComponent.SetActive(this.skillUpMark, false);
            this.ShadowWithEnable(true, false);
        }
        else
        {
            // This branch reads selectedBaseChara without a null check, so a base must already be
            // chosen.
            if (Cache.charaSynthesisData.selectedBaseChara.mstChara.isAppealSkill)
            {
                // A candidate gives skill experience when it shares the base's style or has
                // positive powerupSkillExp. Only then is the skill-up tween set, either frozen or
                // animated by isDesplay.
                if (isSameChara || 0 < this.userCharaData.mstChara.powerupSkillExp)
                {
                    if (isDesplay == true)
                    {
                        this.twSkillUpMark.enabled = false;
                        this.twSkillUpMark.transform.localScale = Vector3.one;
                    }
                    else
                    {
                        this.twSkillUpMark.enabled = true;
                    }
                }
                UtilComponent.SetActive(this.skillUpMark, isSameChara || 0 < this.userCharaData.mstChara.powerupSkillExp);
                UtilComponent.SetLabel(this.lblSkillUpMark, MST_MESSAGE.CHARA.SKILL_EXP_GET);
            }
            else
            {
                UtilComponent.SetActive(this.skillUpMark, false);
            }

            UtilComponent.SetActive(this.lblSelectNo, true);
            // The selection mark and number are applied before the max-level check, so the
            // max-level shadow below overrides the shadow CheckSelectMark set.
            this.CheckSelectMark(this.IsSelect());

            // When the base is at max level, only candidates that still give skill experience stay
            // usable. For example, a base with maxLv 80 at lv 80 and no appeal skill makes every
            // candidate dark and untappable.
            var isMaxLv = (Cache.charaSynthesisData.selectedBaseChara.mstChara.maxLv == Cache.charaSynthesisData.selectedBaseChara.lv) ? true : false;
            if (isMaxLv)
            {
                if (Cache.charaSynthesisData.selectedBaseChara.mstChara.isAppealSkill)
                {
                    if (isSameChara || 0 < this.userCharaData.mstChara.powerupSkillExp)
                    {
                        this.ShadowWithEnable(false, true);
                    }
                    else
                    {
                        this.ShadowWithEnable(true, false);
                    }
                }
                else
                {
                    this.ShadowWithEnable(true, false);
                }
            }
        }
    }

    public void CheckMarkSaleList()
    {
        this.ClearFilterMark();

        var isLock = this.userCharaData.isLock;
        var isDeck = this.userCharaData.isDeck;
        var isEventDeck = this.userCharaData.isEventDeck;
        var isSetHome = this.userCharaData.isSetHome;

        // Same exclusion as the material list, minus the base check: deck, lock, home and
        // event-deck characters cannot be chosen for sale.
        if (isDeck || isLock || isSetHome || isEventDeck)
        {
            UtilComponent.SetActive(this.lblSelectNo.gameObject, false);
            this.ShadowWithEnable(true, false);
        }
        else
        {
            UtilComponent.SetActive(this.lblSelectNo.gameObject, true);
            this.CheckSelectMark(this.IsSelect());
        }

    }

    public void CheckMarkPowerupList()
    {
        this.ClearFilterMark();
        // A card counts as fully powered up only when its level equals maxLv and its appeal skill
        // level has reached the number of skill master entries.
        var isMaxLv = (this.userCharaData.mstChara.maxLv != this.userCharaData.lv) ? false : true;
        var isMaxSkillLv = false;
        if (this.userCharaData.mstChara.isAppealSkill)
        {
            // For example, with 5 entries for the appeal skill, an appealSkillLv of 5 gives 5 > 5
            // as false, so the skill counts as maxed; at level 4 it does not.
            isMaxSkillLv = (Cache.mst.skill[this.userCharaData.mstChara.appealSkillId].Count > this.userCharaData.appealSkillLv) ? false : true;
        }
        else
        {
            isMaxSkillLv = true;  //アピールスキルなしキャラはアピールスキルがMAX扱い
        }

        var isMax = (isMaxLv && isMaxSkillLv) ? true : false;
        if (isMax)
        {
            // Fully maxed cards are locked out; any other card only gets the base mark if it is
            // the chosen base.
            this.ShowLockFilterMark(LOCK_FILTER_STATUS.LEVEL_MAX);
        }
        else
        {
            this.CheckSelectBaseMark();
        }
    }

    public void CheckMarkOverLimitList()
    {
        this.ClearFilterMark();

        // A negative overlimitCharaId marks the card as not allowed to overlimit, and it is locked
        // out. Both UR marks are cleared first so earlier results do not linger.
        var isOverlimitMinus = this.userCharaData.mstChara.overlimitCharaId < 0 ? true : false;

        UtilComponent.SetActive(this.objOverlimitURPossibleRoot, false);
        UtilComponent.SetActive(this.overLimitURMark, false);

        if (isOverlimitMinus)
        {
            this.ShowLockFilterMark(LOCK_FILTER_STATUS.OVERLIMIT_LOCK);
        }
        else if (IsBase())
        {
            this.CheckSelectBaseMark();
        }
        else if (UtilComponent.ConvertEnumVaule<APP_DEFINE.CARD.RARE>(this.viewCharaData.MCharaData.rareId) == APP_DEFINE.CARD.RARE.SSR &&
            0 < this.userCharaData.mstChara.overlimitCharaId)
        {
            UtilComponent.SetActive(this.overLimitURMark, true);
            UtilComponent.SetLabel(this.lblURLimitMark, MST_MESSAGE.CHARA.POSSIBLE_UR_RUN);

            // The extra possible root needs full arousal and, for each UR evolution material, an
            // owned quantity of at least the required amount. For example, needing 3 of an item
            // while holding 2 hides it. A null material list counts as satisfied.
            if (this.userCharaData.arousalCount == this.userCharaData.mstCharaStyle.maxArousalCount)
            {
                var isExitNotEnough = false;
                if (userCharaData.mstCharaStyle.urEvolutionMaterial != null)
                {
                    for (int i = 0; i < userCharaData.mstCharaStyle.urEvolutionMaterial.Count; i++)
                    {
                        var item = userCharaData.mstCharaStyle.urEvolutionMaterial[i];
                        if (!Cache.charaSynthesisData.userItemDataDic.ContainsKey(item.itemId) ||
                            Cache.charaSynthesisData.userItemDataDic[item.itemId] < item.itemQuantity)
                        {
                            isExitNotEnough = true;
                            break;
                        }
                    }
                }
                if (!isExitNotEnough)
                {
                    UtilComponent.SetActive(this.objOverlimitURPossibleRoot, true);
                }
            }
        }
    }

    public void CheckMarkArousalList()
    {
        this.ClearFilterMark();

        // Cards above UR rarity are compared on the UR arousal counters instead of the normal
        // ones.
        var isMaxArousal = userCharaData.mstChara.mstCharaStyle.maxArousalCount == userCharaData.arousalCount ? true : false;
        if (userCharaData.mstChara.isRarityOverUR)
        {
            isMaxArousal = userCharaData.mstChara.mstCharaStyle.maxUrArousalCount == userCharaData.arousalUrCount ? true : false;
        }

        var isArousalNotFound = (userCharaData.mstChara.mstCharaStyle.maxArousalCount == 0) ? true : false;

        // The max check comes before the no-arousal check. A non-UR style with maxArousalCount 0
        // and arousalCount 0 therefore gets AROUSAL_MAX.
        if (isMaxArousal)
        {
            this.ShowLockFilterMark(LOCK_FILTER_STATUS.AROUSAL_MAX);
        }
        else if (isArousalNotFound)
        {
            this.ShowLockFilterMark(LOCK_FILTER_STATUS.AROUSAL_LOCK);
        }
        else
        {
            CheckSelectBaseMark();
        }
    }

    public void CheckMarkFormationList(CharaFormationListPanelDisplayOption dispOpt)
    {
        this.ClearFilterMark();

        var deckNo = dispOpt.selectedDeck.deckNo;

        // A substring search of the deck number's text inside the user's deckNo text; when it is
        // not found, the deck mark is hidden.
        if (this.userCharaData.deckNo.IndexOf(deckNo.ToString()) < 0)
        {
            UtilComponent.SetActive(this.deckMark, false);
        }

        // When opened from a live with music data loaded, the event-skill badge reflects the
        // skills valid for that music rather than the master flag.
        if (dispOpt.FromLive == true && MusicInterface.Instance.isSetData)
        {
            var list = MusicInterfaceGetDeck.GetEventSkill(this.viewCharaData.MCharaData);
            var isActive = list != null && 0 < list.Count;
            UtilComponent.SetActive(this.objEventSkillRoot, isActive);
        }

        // The protected centre card is darkened and untappable, so it cannot be picked again.
        if (this.IsDeckCenterChara(dispOpt))
        {
            this.ShadowWithEnable(true, false);
        }
    }

    public void CheckMarkFormationGroupList()
    {
        this.ClearFilterMark();

        // Group slots 1 to 5 are checked in order, and tmpGroupDict must hold all five keys. If
        // the card is in slot 3, slots 1 and 2 hide the mark and slot 3 shows "slotno_3". If it is
        // in none, the mark ends hidden.
        for(int i=1; i <= 5; i++)
        {
            if(Cache.charaSynthesisData.tmpGroupDict[i] == this.userCharaData.charaUniqueId)
            {
                CheckSlotMark(i,true);
                break;
            }
            else
            {
                CheckSlotMark(i, false);
            }
        }

        // The deck mark is always hidden in this list.
        UtilComponent.SetActive(this.deckMark, false);
    }

    public void CheckMarkMoveToStorageList()
    {
        this.ClearFilterMark();

        var isDeck = userCharaData.isDeck;
        var isEventDeck = userCharaData.isEventDeck;
        var isSetHome = userCharaData.isSetHome;
        // Cards whose master materialStorageFlg equals 1 are excluded, as are deck, home and
        // event-deck cards; locked cards are not excluded here.
        var isSotrage = userCharaData.mstChara.materialStorageFlg.Equals(1);

        if (isDeck || isSetHome || isSotrage || isEventDeck)
        {
            UtilComponent.SetActive(this.lblSelectNo.gameObject, false);
            this.ShadowWithEnable(true, false);
        }
        else
        {
            UtilComponent.SetActive(this.lblSelectNo.gameObject, true);
            this.CheckSelectMark(this.IsSelect());
        }
    }

    public void CheckMarkMoveToList()
    {
        // Unlike the other CheckMark methods, this does not clear earlier overlays first; it only
        // refreshes the select number and mark.
        UtilComponent.SetActive(this.lblSelectNo.gameObject, true);
        this.CheckSelectMark(this.IsSelect());
    }

    public void FlashChara()
    {
        // The "Flash" trigger is only sent when an animator is assigned.
        if (animator != null)
        {
            animator.SetTrigger("Flash");
        }
    }

}
