/*
 * Card for a support player, who is either a friend or a guest. It shows name, rank, pin image,
 * the lead character's red, blue and green values, two skills and the friend point reward. It
 * loads a character card prefab under charaImageObj. Init stores its inputs and fills everything
 * at once, and ShowBroochIconEffect and ActivateTapShowCharaDetail use the loaded card, so they
 * need Init first. A long tap or click on the card opens a detail panel after running prepAction
 * and hiding the live page's stage.
 */
using System.Collections.Generic;
using UnityEngine;

public class SupportDataView : BaseDataView
{
  public GameObject charaImageObj;
  public GameImageView pinsImage;
  public bool isCenter;
  public ButtonComponent btnComp;
  public UILabel lblFriendName;
  public UILabel rank;
  public AutoScrollComponent autoScroll;
  public SkillDataView centerSkillDataView;
  public SkillDataView appealSkillDataView;
  public UILabel friendPointLabel;
  public UILabel redValue;
  public UILabel blueValue;
  public UILabel greenValue;
  public bool useLeadingAndSeparatedFormat;
  public GameObject onlyFriendInfo;
  public GameObject onlySupportInfo;
  public UILabel lblSupportCenterSkill;
  public Animator selectedAnimator;
  public string valueFormat = "{0:#,0}";
  public int leadingDeckLength = 6;
  public FriendParamData supportData;
  private List<UserBroochData> supportBroochDataList;
  private MstStageData stageData;
  private bool isHideEventSkill;
  private System.Action prepAction;
  public bool isHeader;
  public bool isFooter;
  private CharaDataView charaDataView;

  public void ShowBroochIconEffect(IEnumerable<int> activeBroochIdList, FriendParamData support)
  {
    // Nothing happens for a null supporter or one without brooches. Friends pass the active brooch
    // ids on, while guests pass null.
    if (support == null || support.BroochList.Count <= 0)
      return;
    if (support.isFriend)
      this.charaDataView.ShowBroochIconEffect(activeBroochIdList, -1, null);
    else
      this.charaDataView.ShowBroochIconEffect((IEnumerable<int>) null, -1, null);
  }

  public void Init(
    FriendParamData support,
    List<UserBroochData> supportBroochDataList,
    MstStageData stageData = null,
    bool isHeader = true,
    bool isFooter = true,
    bool isHideEventSkill = false,
    System.Action prepAction = null)
  {
    this.supportData = support;
    this.supportBroochDataList = supportBroochDataList;
    this.stageData = stageData;
    this.isHeader = isHeader;
    this.isFooter = isFooter;
    this.isHideEventSkill = isHideEventSkill;
    this.prepAction = prepAction;
    this.SetFriendData(this.supportData);
  }

  private void SetFriendData(FriendParamData supporter)
  {
    UtilComponent.SetLabel(this.lblFriendName, supporter.nickname);
    UtilComponent.SetLabel(this.rank, supporter.rank, false);
    if (this.pinsImage != null)
      this.pinsImage.LoadItemImage(supporter.pinsId);
    // In the plain branch, valueFormat adds group separators, so 12345 shows as 12,345. The other
    // branch hands leadingDeckLength, a group size of 3, a comma and a zero to the shared
    // formatter.
    if (this.useLeadingAndSeparatedFormat)
    {
      UtilComponent.SetLabel(this.redValue, Util.GetLeadingAndSeparatFormatValue((int) supporter.mainCenterCharaRedValue, this.leadingDeckLength, 3, ",", "0", false));
      UtilComponent.SetLabel(this.blueValue, Util.GetLeadingAndSeparatFormatValue((int) supporter.mainCenterCharaBlueValue, this.leadingDeckLength, 3, ",", "0", false));
      UtilComponent.SetLabel(this.greenValue, Util.GetLeadingAndSeparatFormatValue((int) supporter.mainCenterCharaGreenValue, this.leadingDeckLength, 3, ",", "0", false));
    }
    else
    {
      UtilComponent.SetLabel(this.redValue, string.Format(this.valueFormat, (object) supporter.mainCenterCharaRedValue));
      UtilComponent.SetLabel(this.blueValue, string.Format(this.valueFormat, (object) supporter.mainCenterCharaBlueValue));
      UtilComponent.SetLabel(this.greenValue, string.Format(this.valueFormat, (object) supporter.mainCenterCharaGreenValue));
    }
    // The friend and guest info objects are mutually exclusive, and guests also get the center
    // skill warning text.
    UtilComponent.SetActive(this.onlyFriendInfo, supporter.isFriend);
    UtilComponent.SetActive(this.onlySupportInfo, !supporter.isFriend);
    if (!supporter.isFriend)
      UtilComponent.SetLabel(this.lblSupportCenterSkill, MST_MESSAGE.LIVE.SUPPORT_CENTER_SKILL_WARNING);
    // Each call loads a new character card under charaImageObj, and charaDataView holds the latest
    // one.
    this.charaDataView = PrefabBehaviour.Load<CharaDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_DATA_VIEW, this.charaImageObj.transform, (string) null);
    this.charaDataView.InitFriend(supporter, true, this.isHideEventSkill);
    if (supporter.BroochList.Count > 0)
      this.charaDataView.SetBroochIcon(supporter.BroochList);
    this.charaDataView.CheckURParticle();
    this.charaDataView.ViewWillApper(null);
    // Without stage data, the point reward is fixed at 10 for a friend and 5 for a guest. With
    // stage data, it comes from the stage's friend or guest value.
    if (this.stageData == null)
    {
      if (supporter.isFriend)
        UtilComponent.SetLabel(this.friendPointLabel, "10Pt");
      else
        UtilComponent.SetLabel(this.friendPointLabel, "5Pt");
    }
    else if (supporter.isFriend)
      UtilComponent.SetLabel(this.friendPointLabel, this.stageData.friend_gacha_pt.ToString() + "Pt");
    else
      UtilComponent.SetLabel(this.friendPointLabel, this.stageData.guest_gacha_pt.ToString() + "Pt");
    int centerSkillId = (int) supporter.mainCenterCharaCenterSkillId;
    if (this.centerSkillDataView != null)
    {
      // The center skill always uses level 1 of its cached entry. An unknown id falls back to
      // default text.
      if (Cache.mst.skill.ContainsKey(centerSkillId))
      {
        MstSkillData skill = Cache.mst.skill[centerSkillId][1];
        this.centerSkillDataView.InitSkillDataView(skill);
      }
      else
        this.centerSkillDataView.InitDefaultText();
      // Each skill view joins autoScroll along with its own marquee reset callback.
      if (this.autoScroll != null)
        this.autoScroll.AddObject(this.centerSkillDataView.transform, new System.Action(this.centerSkillDataView.ResetMarquee));
    }
    int appealSkillId = (int) supporter.mainCenterCharaAppealSkillId;
    int appealSkillLv = (int) supporter.mainCenterCharaAppealSkillLv;
    if (this.appealSkillDataView != null)
    {
      // The appeal skill needs both its id and its level in the cache, and otherwise shows default
      // text.
      if (Cache.mst.skill.ContainsKey(appealSkillId) && Cache.mst.skill[appealSkillId].ContainsKey(appealSkillLv))
      {
        MstSkillData skill = Cache.mst.skill[appealSkillId][appealSkillLv];
        this.appealSkillDataView.InitSkillDataView(skill);
      }
      else
        this.appealSkillDataView.InitDefaultText();
      if (this.autoScroll != null)
        this.autoScroll.AddObject(this.appealSkillDataView.transform, new System.Action(this.appealSkillDataView.ResetMarquee));
    }
  }

  public void ActivateTapShowCharaDetail()
  {
    // Replaces any existing long-tap handlers with one that opens the detail. It binds a click to
    // the same handler and enables the card's collider so the card can be touched.
    LongTapContents longTapContents = this.charaDataView.GetComponent<LongTapContents>();
    EventDelegate eventDelegate = new EventDelegate((MonoBehaviour) this, "OnDisplayCharaDetail");
    List<EventDelegate> eventDelegateList = new List<EventDelegate>(1);
    eventDelegateList.Add(eventDelegate);
    longTapContents.onLongTap = eventDelegateList;
    this.charaDataView.pressBtn.BtnInit(new System.Action(this.OnDisplayCharaDetail), ButtonComponent.Trigger.OnClick);
    UtilComponent.SetBoxCollider(this.charaDataView.cardBoxCollider, true);
  }

  public void OnSelected()
  {
    if (this.selectedAnimator == null)
      return;
    this.selectedAnimator.SetTrigger("isActive");
  }

  private void OnCollisionEnter()
  {
  }

  public void OnDisplayCharaDetail()
  {
    // prepAction runs before anything else, if Init was given one.
    if (this.prepAction != null)
      this.prepAction();
    // The stage is hidden only when the current page is a live page.
    BaseLivePageController livePage = AppMgrs.page.CurrentPageInfo.Page as BaseLivePageController;
    if (livePage != null)
      livePage.StageApear(false);
    FriendCharaData data = new FriendCharaData(this.supportData);
    CharaLongTapDetailPanelDisplayOption option = new CharaLongTapDetailPanelDisplayOption((UserCharaData) data, this.supportBroochDataList, true);
    // The panel keeps the current panel's BGM and the header and footer flags given to Init.
    option.SetBgmID(AppMgrs.page.CurrentPanelOption.BgmId);
    option.SetFrame(this.isHeader, this.isFooter);
    AppMgrs.scene.Next((PanelDisplayOption) option, false);
  }
}
