/*
 * Holds the home screen panel's references and state. These include the UI components for system
 * info, banner, background, centre character and message balloon, plus the badge objects. It also
 * keeps flags for login bonus, sub login bonus, notices, review checking and which screen it was
 * entered from. It declares fields only; isViewInfo combines four of those flags.
 */
using UnityEngine;
using Rabbit.SubLoginBonus;

public class HomePanelLayer : PanelController {

	public HomeSysInfoComponent homeSysInfo;
	public HomeBannerComponent homeBanner;
	public HomeBackgroundComponent homeBackground;
	public GameImageView centerChara;
	public GameImageView centerCharaShadow;
	public TweenScale twCenterChara;
	public UILabel lblMessage;
	protected string strViewMessage;
	public UISprite  spBalloon;
	public TweenScale tweenScale;

	public SwipeContents swipeContents;
	protected MstCharaData centerCharaData;

	/// <summary>
	/// True when arriving from the title or the tutorial, or when a new notice or a new notice
	/// banner is flagged.
	/// </summary>
	protected bool isViewInfo 	{ get { return isFromTitle || isFromTutorial || isInfoNew || isInfoBannerNew; } }
	protected string centerCharaUniqueId;
	protected string userModelCode 		 = string.Empty;

	protected ServerAccess serverNotice;

	//通知バッジ
	public GameObject eventBadge;
	public GameObject mailBadge;
	public GameObject friendBadge;
	public GameObject dailyMissionBadge;

	// special effect image
	public GameImageView spcialEventImage;
	public GameObject objSpcialEventButton;

	// login bonus
	protected bool isLoginBonus;
	protected LoginBonusDisplayOption dispOption;
	protected int loginBonusActorProfileId;

	// sub login bonus
	protected bool isTopicLoaded;
	protected SubLoginBonusManager subLoginBonusMgr;
	protected bool isSubLoginBonus;

	//お知らせ
	protected bool isInfoNew;
	protected bool isInfoBannerNew;

	protected APP_DEFINE.MODEL_CODE.MODEL_CODE_STATUS modelCodeStatus;

	//機種審査チェックをしているかどうか(動画再生中バグ用)
	protected bool isReview;

	protected bool isFromTitle;
	protected bool isFromTutorial;


}
