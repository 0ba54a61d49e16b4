/*
 * Loads a user's profile from the server and shows it across a two-page scroll view, with a
 * friend-action button or comment and login-bonus controls. ViewActionPrep sets the fixed captions
 * and then requests the profile. The success handler fills the labels, builds the center character
 * card and the deck, and ends by calling ViewPreped. friendStatus is the shared state: the profile
 * response sets it, CreateButton draws the button from it, and each friend-action success handler
 * replaces it and redraws the button. Update flips the page indicator whenever the centered page
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ProfilePanelController : PanelController
{
	public UnityEngine.Transform trCharaCardImage;

	public	UILabel 	lblName;
	public	UILabel		comment;
	public	UILabel		rank;
	public	UILabel		lastLogin;
	public	UILabel		startDate;
	public	UILabel		managerCareer;

	public	UIScrollView	scrollView;
	public	ScrollPointComponent	scrollPoint;
	public	UICenterOnChild			centerOnChild;

	public	GameObject		buttonObj;
	public	UISprite		buttonSprite;
	public	BoxCollider		buttonCollider;
	public	TweenAlpha		buttonTween;
	public	UILabel			buttonLabel;

	public	UIGrid		deck;

	public	GameObject	editCommentObj;
	public	GameObject	resetCommentObj;
	public	GameObject	checkLoginBonusObj;

	public	UILabel		lblName_2;

	[Header("fCount")]
	public UILabel		pEasyCount;
	public UILabel		pNormalCount;
	public UILabel		pHardCount;
	public UILabel		pExpertCount;

	[Header("mostPlay")]
	public	UILabel		musicName;
	public	UILabel		playcount;
	public GameImageView jacketImage;

	[Header("Page1 TitleLabel")]
	public	UILabel			lblPlayerName1;
	public	UILabel			lblComment;
	public	UILabel			lblLoginDate;
	public	UILabel			lblStartDate;
	public	UILabel			lblManagerCareer;
	public	UILabel			lblManagerCareerUnit;
	public	UILabel			lblMainDeck;
	public	UILabel			lblResetButton;
	public	UILabel			lblChangeButton;
	public	UILabel			lblLoginBonusButton;

	[Header("Page2 TitleLabel")]
	public	UILabel			lblPlayerName2;
	public	UILabel			lblCombo;
	public	UILabel[]		lblCount;
	public	UILabel			lblMusicTitle;
	public	UILabel			lblPlayCount;

	private	int						mainCharaId;
	private	Dictionary<string, UserBroochData>	userBroochDictionary;
	private	GameObject				activeObj;

	/// <summary>
	/// Stays FRIEND until the profile response overwrites it; CreateButton and OnButton both branch
	/// on it.
	/// </summary>
	private APP_DEFINE.FRIEND.REQUEST_STATUS friendStatus = APP_DEFINE.FRIEND.REQUEST_STATUS.FRIEND;

	private	UserCharaData			uCenterCharaData;

	/// <summary>
	/// Only ever 0 or 1, so the indicator alternates on each change of the centered object,
	/// whichever page that is. It starts at 1 because the first centering, from a null activeObj,
	/// flips it to 0.
	/// </summary>
	private int		detailIndex = 1;
	/// <summary>
	/// Holds the comment last sent to the server, so the success handler can put that text on the
	/// label.
	/// </summary>
	private string	inputString = string.Empty;

	private AppData	userData;

	/// <summary>
	/// A plain cast, so panelDispOpt must be a ProfilePanelDisplayOption or every access throws
	/// InvalidCastException.
	/// </summary>
	private ProfilePanelDisplayOption dispOpt {
		get { return (ProfilePanelDisplayOption)panelDispOpt; }
	}
	protected void Update()
	{
		GameObject _nowObj = centerOnChild.centeredObject;

		// Reacts only to a change of the centered object, not on every frame.
		if( _nowObj != activeObj )
		{
			activeObj = _nowObj;

			if( detailIndex == 0 ) {
				detailIndex = 1;
			}
			else {
				detailIndex = 0;
			}
			scrollPoint.SwitchingPoint( detailIndex );
		}
	}

	protected override void ViewActionPrep()
	{
		UtilComponent.SetLabel( lblPlayerName1 , MST_MESSAGE.PROFILE.PROFILE_PLAYER_NAME );
		UtilComponent.SetLabel( lblComment , MST_MESSAGE.PROFILE.COMMENT );
		UtilComponent.SetLabel( lblLoginDate , MST_MESSAGE.PROFILE.LOGIN_DATE );
		UtilComponent.SetLabel( lblStartDate , MST_MESSAGE.PROFILE.START_DATE );
		UtilComponent.SetLabel( lblManagerCareer , MST_MESSAGE.PROFILE.MANAGER_CAREER );
		UtilComponent.SetLabel( lblManagerCareerUnit , MST_MESSAGE.PROFILE.MANAGER_CAREER_UNIT );
		UtilComponent.SetLabel( lblMainDeck , MST_MESSAGE.PROFILE.MAIN_UNIT );
		UtilComponent.SetLabel( lblResetButton , MST_MESSAGE.BUTTON.RESET );
		UtilComponent.SetLabel( lblChangeButton , MST_MESSAGE.BUTTON.CHANGE );
		UtilComponent.SetLabel( lblLoginBonusButton , MST_MESSAGE.PROFILE.LOGIN_BONUS_CHECK );

		UtilComponent.SetLabel( lblPlayerName2 , MST_MESSAGE.PROFILE.PROFILE_PLAYER_NAME );
		UtilComponent.SetLabel( lblCombo , MST_MESSAGE.PROFILE.PERFECT_COUNT );

		for( int i = 0; i < lblCount.Length; i++ ) {
			UtilComponent.SetLabel( lblCount[i] , MST_MESSAGE.PROFILE.COUNT );
		}

		UtilComponent.SetLabel( lblMusicTitle , MST_MESSAGE.PROFILE.MUSIC_TITLE );
		UtilComponent.SetLabel( lblPlayCount , MST_MESSAGE.PROFILE.PLAY_COUNT );

		ApiGetUserData();
	}

	public override void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps the handlers from running while
		// the panel is inactive and stops them stacking up over repeated enables.
		Gesture.onDraggingStartE += OnDraggingStart;
		Gesture.onDraggingEndE += OnDraggingEnd;
	}
	public override void OnDisable()
	{
		Gesture.onDraggingStartE -= OnDraggingStart;
		Gesture.onDraggingEndE -= OnDraggingEnd;
	}

	private void OnDraggingStart( DragInfo dragInfo )
	{
		// Toggled at drag start and again at drag end, so the button tween only returns to its
		// first state if every start is paired with an end.
		buttonTween.Toggle();
	}
	private void OnDraggingEnd( DragInfo dragInfo )
	{
		buttonTween.Toggle();
	}

	private void ApiGetUserData()
	{
		IDictionary<object, object>	sendparam = new Dictionary<object, object> {
			{ "from_user_id" , dispOpt.userId }
		};

		ApiAccess api = new ApiAccess( "user/friend/profile/index" , sendparam , ( ServerAccess sender , AppData resultData ) => ApiSuccessGetProfileFriendData( sender , resultData ) , this.ApiErrorViewApper );
		// Uses LOADER_TYPE.Clear, while the friend and comment requests below use Normal.
		AppMgrs.access.AccessSet(api,APP_DEFINE.ACCESS.LOADER_TYPE.Clear);
	}

	private void ApiSuccessGetProfileFriendData( Access access , AppData resultData )
	{
		userData = resultData["action"]["user_data"];

		var deckSlotList = new Dictionary<string, UserCharaData>();

		// Each deck entry becomes a UserCharaData keyed by its unique id, and a duplicate id makes
		// Add throw. The entry matching main_center_chara_id becomes the center character, which
		// later steps dereference, so one entry must match.
		foreach( KeyValuePair<object, object> pair in resultData["action"]["deck_data"] )
		{
			var	_userCharaData = new UserCharaData( pair.Value as AppData );
			if( _userCharaData.charaUniqueId == (string)resultData["action"]["main_center_chara_id"] ) {
				uCenterCharaData = _userCharaData;
			}
			deckSlotList.Add( _userCharaData.charaUniqueId , _userCharaData );
		}

		var	stageCount = resultData["action"]["stage_count"];

		userBroochDictionary = new Dictionary<string, UserBroochData>();
		AppData broochList = resultData["action"]["friend_brooch"];

		// Brooches are keyed by unique id through the indexer, so a later duplicate replaces an
		// earlier one instead of throwing.
		foreach( KeyValuePair<object, object> broochData in broochList )
		{
			AppData broochParam = broochData.Value as AppData;
			AppDataDump.DumpData( broochParam );
			var	userBrooch	= new UserBroochData( broochParam );
			var	broochUniqueId = userBrooch.BroochUniqueId;
			userBroochDictionary[ broochUniqueId ] = userBrooch;
		}

		UtilComponent.SetLabel( lblName , (string)userData["nickname"] );
		UtilComponent.SetLabel( lblName_2 , (string)userData["nickname"] );
		UtilComponent.SetLabel( comment , (string)userData["comment"] );
		UtilComponent.SetLabel( rank , (string)userData["rank"] );

		// DateTime.Parse throws FormatException if the server sends an unparseable date.
		var	loginDate = DateTime.Parse( (string)userData["last_login_date"] );
		UtilComponent.SetLabel( lastLogin , loginDate.ToString( MST_MESSAGE.FORMAT.DATE_FORMAT_SLASH ) );

		var	createDate = DateTime.Parse( (string)userData["create_date"] );
		UtilComponent.SetLabel( startDate , createDate.ToString( MST_MESSAGE.FORMAT.DATE_FORMAT_SLASH ) );

		var	nowDate	= AppDateTime.Now;

		// span.Days counts whole days only: an account created 10 days and 5 hours ago shows 10,
		// followed by the day-unit text.
		var	span = nowDate - createDate;
		UtilComponent.SetLabel( managerCareer , span.Days + MST_MESSAGE.SHOP.INPUT_BIRTHDAY_DAY );

		// The status arrives as an enum member name, and Enum.Parse is case-sensitive here. A name
		// that is not in the enum throws ArgumentException.
		this.friendStatus = (APP_DEFINE.FRIEND.REQUEST_STATUS)Enum.Parse( typeof( APP_DEFINE.FRIEND.REQUEST_STATUS ) , (string)resultData["action"]["friend_status"] );

		// stage_count is keyed "1" to "4", one key for each of the four difficulty labels.
		UtilComponent.SetLabel( pEasyCount , string.Format( MST_MESSAGE.FORMAT.SCORE , (int)stageCount["1"] ) );
		UtilComponent.SetLabel( pNormalCount , string.Format( MST_MESSAGE.FORMAT.SCORE , (int)stageCount["2"] ) );
		UtilComponent.SetLabel( pHardCount , string.Format( MST_MESSAGE.FORMAT.SCORE , (int)stageCount["3"] ) );
		UtilComponent.SetLabel( pExpertCount , string.Format( MST_MESSAGE.FORMAT.SCORE , (int)stageCount["4"] ) );

		var userMostPlayStageTitle = MST_MESSAGE.PROFILE.MUSIC_NAME;

		// An id of 0 or less keeps the default title and loads no jacket. Otherwise the title
		// comes from the chain stage, then stage group, then music.
		if( 0 < (int)resultData["action"]["user_most_play_stage_id"] )
		{
			var mstStageData = Cache.mst.GetMstStageDataOne( (int)resultData["action"]["user_most_play_stage_id"] );
			var mstStageGroupData = Cache.mst.stageGroup[ mstStageData.stage_group_id ];
			var mstMusicData = Cache.mst.music[ mstStageGroupData.music_id ];
			userMostPlayStageTitle = mstMusicData.name;
			jacketImage.LoadJacketImage( mstMusicData.music_id );
		}
		UtilComponent.SetLabel( musicName , userMostPlayStageTitle );
		UtilComponent.SetLabel( playcount , string.Format( MST_MESSAGE.FORMAT.SCORE , (int)resultData["action"]["user_most_play_count"] ) );

		// Must run after friendStatus is parsed above, because the button is drawn from it.
		CreateButton();

		CharaCardDataView view = PrefabBehaviour.Load< CharaCardDataView >( PREFAB_PATH.PARTS.CHARA.CHARA_CARD_DATA_VIEW , this.trCharaCardImage );
		view.InitUser( this.uCenterCharaData );

		// Support brooches are attached only when isOwnUserChara is false. Ids that have no entry
		// in userBroochDictionary are dropped rather than throwing.
		if( !this.uCenterCharaData.isOwnUserChara )
		{
			var broochUniqueIdList = GetBroochUniqueIdList( (string)this.uCenterCharaData.appData[ "set_brooch_unique_ids" ] );

			var userBroochDataList =
				broochUniqueIdList
					.Where( this.userBroochDictionary.ContainsKey )
					.Select( e => this.userBroochDictionary[ e ] ).ToList();
			view.SetSupportBroochImages( userBroochDataList );
		}

		view.ViewWillApper();
		
		// CreateDeck calls ViewDidApper itself, so that call happens before ViewPreped on the next
		// line.
		CreateDeck( deckSlotList );

		ViewPreped();
	}

	private void CreateDeck( IDictionary<string, UserCharaData> deckSlotList )
	{
		// Clears any earlier cards so a repeated profile response does not stack a second deck in
		// the grid.
		UtilComponent.DestroyChildren( deck.transform );

		foreach( var userCharaPair in deckSlotList )
		{
			var	userCharaData = userCharaPair.Value;

			if( userCharaData == null ) {
				continue;
			}

			// Each card is named "charaId::" plus the character id, for example "charaId::42".
			var charaDataView = PrefabBehaviour.Load<CharaDataView>( PREFAB_PATH.PARTS.CHARA.CHARA_DATA_VIEW , deck.transform , string.Format( "charaId::{0}" , userCharaData.charaId ) );

			// 装備しているブローチ
			var broochUniqueIdList = GetBroochUniqueIdList( (string)userCharaPair.Value.appData[ "set_brooch_unique_ids" ] );
			var userBroochDataList = 
				broochUniqueIdList
					.Where( this.userBroochDictionary.ContainsKey )
					.Select( e => this.userBroochDictionary[ e ] ).ToList();

			charaDataView.InitProfile( userCharaData , this.dispOpt.friendProfileMode );
			charaDataView.SetBroochIcon( userBroochDataList );
			charaDataView.CheckURParticle();
			charaDataView.ViewWillApper();
		}

		// The grid is repositioned only after every child is added, so the cards are laid out
		// once.
		deck.Reposition();

		ViewDidApper();
	}

	private List<string> GetBroochUniqueIdList( string appDataStringValue )
	{
		// Empty pieces are removed, so "12,,34," gives ["12", "34"] and "" gives an empty list. A
		// null argument throws NullReferenceException.
		return	appDataStringValue.Split( ',' ).Where( e => !string.IsNullOrEmpty(e) ).ToList();
	}

	private void CreateButton()
	{
		// There is no default case, so an unlisted status keeps whatever sprite and text the
		// button already had.
		switch( this.friendStatus )
		{
		case APP_DEFINE.FRIEND.REQUEST_STATUS.DEMANDING:
			buttonSprite.spriteName	= "f_demanding";
			buttonLabel.text		= MST_MESSAGE.FRIEND.FRIEND_APPLYING_BTN;
			break;
		case APP_DEFINE.FRIEND.REQUEST_STATUS.FRIEND:
			buttonSprite.spriteName	= "f_remove";
			buttonLabel.text		= MST_MESSAGE.FRIEND.FRIEND_MEMBER_BTN_TEXT;
			break;
		case APP_DEFINE.FRIEND.REQUEST_STATUS.NOT_FRIEND:
			buttonSprite.spriteName	= "f_demand";
			buttonLabel.text		= MST_MESSAGE.FRIEND.FRIEND_APPLY_BTN;
			break;
		case APP_DEFINE.FRIEND.REQUEST_STATUS.NOT_FRIEND_REQUEST:
			buttonSprite.spriteName	= "f_demand";
			buttonLabel.text		= MST_MESSAGE.FRIEND.FRIEND_AGREEMENT_BTN_TEXT;
			break;
		}

		buttonCollider.enabled		= true;

		// The friend button shows only in friend mode and when isOnlyDisplay is false. The comment
		// edit, comment reset and login-bonus controls show only outside friend mode.
		UtilComponent.SetActive( buttonObj , this.dispOpt.friendProfileMode && !this.dispOpt.isOnlyDisplay );
		UtilComponent.SetActive( editCommentObj , !this.dispOpt.friendProfileMode );
		UtilComponent.SetActive( resetCommentObj , !this.dispOpt.friendProfileMode );
		UtilComponent.SetActive( checkLoginBonusObj , !this.dispOpt.friendProfileMode );
	}

	public void OnButton()
	{
		var dialog = DialogManager.Show<ButtonStandardDialogController>(false);

		dialog.SetButtonType( APP_DEFINE.MODAL.BUTTON_TYPE.CONFIRM );

		// Maps the current status to a confirm dialog and its action: DEMANDING rejects, FRIEND
		// releases, NOT_FRIEND sends a request and NOT_FRIEND_REQUEST accepts. An unlisted status
		// shows the dialog with no message or decide button set.
		switch( this.friendStatus )
		{
			case APP_DEFINE.FRIEND.REQUEST_STATUS.DEMANDING:
				dialog.SetMessage( MST_MESSAGE.FRIEND.FRIEND_ACCEPT_RELEASE_MESSAGE );
				dialog.SetDecideButton( MST_MESSAGE.FRIEND.FRIEND_RELEASE_BTN , APP_DEFINE.SE_ID.DONE ,
					args => ApiFriendReject(dispOpt.userId) );
				break;
			case APP_DEFINE.FRIEND.REQUEST_STATUS.FRIEND:
				dialog.SetMessage( MST_MESSAGE.FRIEND.FRIEND_RELEASE_MESSAGE );
				dialog.SetDecideButton( MST_MESSAGE.FRIEND.FRIEND_RELEASE_BTN , APP_DEFINE.SE_ID.DONE ,
					args => ApiFriendRelease( dispOpt.userId ) );
				break;
			case APP_DEFINE.FRIEND.REQUEST_STATUS.NOT_FRIEND:
				dialog.SetMessage( MST_MESSAGE.FRIEND.FRIEND_SEND_MESSAGE );
				dialog.SetDecideButton( MST_MESSAGE.FRIEND.FRIEND_SUCCES_BTN , APP_DEFINE.SE_ID.DONE ,
					args => ApiFriendRequest( dispOpt.userId ) );
				break;
			case APP_DEFINE.FRIEND.REQUEST_STATUS.NOT_FRIEND_REQUEST:
				dialog.SetMessage( MST_MESSAGE.FRIEND.FRIEND_ACCEPT_MESSAGE );
				dialog.SetDecideButton( MST_MESSAGE.FRIEND.FRIEND_REQUEST_BTN , APP_DEFINE.SE_ID.DONE ,
					args => ApiFriendAccept( dispOpt.userId ) );
				break;
		}
	}

	private void ApiFriendRelease( string userId )
	{
		IDictionary<object, object>	sendparam = new Dictionary<object, object> {
			{ "user_id" , userId }
		};

		ApiAccess api = new ApiAccess( "user/friend/release/index" , sendparam , this.ApiFriendReleaseSuccess );
		AppMgrs.access.AccessSet(api,APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}
	private void ApiFriendReleaseSuccess( Access access , AppData resultData )
	{
		// After a release the viewer is no longer a friend, so the button turns back into an apply
		// button.
		this.friendStatus = APP_DEFINE.FRIEND.REQUEST_STATUS.NOT_FRIEND;
		CreateButton();
	}

	private void ApiFriendReject( string userId )
	{
		IDictionary<object, object>	sendparam = new Dictionary<object, object> {
			{ "user_id" , userId }
		};

		ApiAccess api = new ApiAccess( "user/friend/reject/index" , sendparam , this.ApiFriendRejectSuccess );
		AppMgrs.access.AccessSet(api,APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}
	private void ApiFriendRejectSuccess( Access access , AppData resultData )
	{
		// A reject also leaves the two users as NOT_FRIEND, the same as a release.
		this.friendStatus = APP_DEFINE.FRIEND.REQUEST_STATUS.NOT_FRIEND;
		CreateButton();
	}

	private void ApiFriendAccept( string userId )
	{
		IDictionary<object, object>	sendparam = new Dictionary<object, object> {
			{ "user_id" , userId }
		};

		ApiAccess api = new ApiAccess( "user/friend/accept/index" , sendparam , this.ApiFriendAcceptSuccess );
		AppMgrs.access.AccessSet(api,APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}
	private void ApiFriendAcceptSuccess( Access access , AppData resultData )
	{
		// An accepted request makes the two users friends, so the button switches to its remove
		// form.
		this.friendStatus = APP_DEFINE.FRIEND.REQUEST_STATUS.FRIEND;
		CreateButton();
	}

	private void ApiFriendRequest( string userId )
	{
		IDictionary<object, object>	sendparam = new Dictionary<object, object> {
			{ "user_id" , userId }
		};

		ApiAccess api = new ApiAccess( "user/friend/request/index" , sendparam , this.ApiFriendRequestSuccess );
		AppMgrs.access.AccessSet(api,APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}
	private void ApiFriendRequestSuccess( Access access , AppData resultData )
	{
		// After sending a request the status becomes DEMANDING, and the button shows the applying
		// state.
		this.friendStatus = APP_DEFINE.FRIEND.REQUEST_STATUS.DEMANDING;
		this.CreateButton();
	}

	public void EditComment()
	{
		var dialog = DialogManager.Show<TextInputDialogController>(false);

		dialog.SetMessage( MST_MESSAGE.PROFILE.CHANGE_COMMENT );
		// Prefills the input with the comment now shown on the label.
		dialog.SetData( UIInput.KeyboardType.Default , comment.text );
		// The first dialog argument is cast to string and sent as the new comment.
		dialog.SetDecideButton( MESSAGE_DEFINE.BUTTON.DONE , APP_DEFINE.SE_ID.DONE ,
								args => ApiCommentChange( (string)args[0] ) );
	}

	public void ResetComment()
	{
		// Resetting sends an empty string through the same request as an edit.
		ApiCommentChange( string.Empty );
	}

	private void ApiCommentChange( string commentText )
	{
		// Saved before the request is sent; a second change made before the first reply arrives
		// overwrites it, so the label shows the latest text.
		inputString = commentText;
		IDictionary<object, object>	sendparam = new Dictionary<object, object> {
			{ "comment" , commentText }
		};

		ApiAccess api = new ApiAccess( "user/comment/index", sendparam , this.ApiSuccessCommentChange);
		AppMgrs.access.AccessSet(api,APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}


	private void ApiSuccessCommentChange( Access access , AppData resultData )
	{
		// The label changes only after the server accepts the comment, never when the request is
		// sent.
		UtilComponent.SetLabel( comment , inputString );
	}

	public void OnPushCheckLoginBonus()
	{
		// Returns at once when IsProcess reports true, so no sound plays and no login bonus opens.
		if( this.IsProcess( true , true , true , true ) )
		{
			return;
		}

		AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE , null );

		// Passes a null callback, so nothing extra runs after the login bonus closes.
		LoginBonusModel _loginBonusModel = new LoginBonusModel( (Action<bool>)null );
		_loginBonusModel.OpenLoginBonus( false );
	}
}
