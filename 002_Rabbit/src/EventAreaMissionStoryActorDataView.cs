using UnityEngine;

/// <summary>
/// アクターデータビュー
/// </summary>
public class EventAreaMissionStoryActorDataView : BaseDataView
{
	/// <summary>
	/// アニメーター
	/// </summary>
	public Animator actorAnimator;

	/// <summary>
	/// メインメッセージ
	/// </summary>
	public UILabel lblMainMessage;
	/// <summary>
	/// サブメッセージ
	/// </summary>
	public UILabel lblSubMessage;
	/// <summary>
	/// メインバルーン
	/// </summary>
	public UISprite spMainBalloon;
	/// <summary>
	/// サブバルーン
	/// </summary>
	public UISprite spSubBalloon;

	/// <summary>
	/// アクターの表示アニメーション開始時はtrue
	/// </summary>
	public bool isFirstView;
	/// <summary>
	/// メッセージ非表示中はtrue
	/// </summary>
	public bool isHideMessage;

	/// <summary>
	/// アクター表示状態パラメータ
	/// </summary>
	public string strKeyBoolActor	= "isActor";
	/// <summary>
	/// メッセージ表示状態パラメータ
	/// </summary>
	public string strKeyBoolMessage	= "isMessage";
	/// <summary>
	/// モーションパラメータ
	/// </summary>
	public string strKeyIntegerMotion = "MotionType";

	/// <summary>
	/// バルーンのフォーマット
	/// </summary>
	public string balloonFormat	= "balloon_{0}";

	/// <summary>
	/// アクター表示設定をします
	/// </summary>
	public void ViewActor( MstEventStorySceneData mEventBingoStoryScene )
	{
		// An actorId of 0 means no actor, so the animator hides the actor.
		bool isActor = ( mEventBingoStoryScene.actorId != 0 );
		actorAnimator.SetBool( strKeyBoolActor, isActor );

		// Set on every call; it is not reset by any code in this class.
		isFirstView = true;
	}
	/// <summary>
	/// モーション設定
	/// </summary>
	/// <param name="mEventBingoStoryScene"></param>
	public void MotionActor( MstEventStorySceneData mEventBingoStoryScene )
	{
		actorAnimator.SetInteger( strKeyIntegerMotion, !string.IsNullOrEmpty(mEventBingoStoryScene.motionType) ? int.Parse(mEventBingoStoryScene.motionType) : 0 );
	}
	/// <summary>
	/// メッセージ表示設定をします
	/// </summary>
	/// <param name="mEventBingoStoryScene"></param>
	public void ViewMessage( MstEventStorySceneData mEventBingoStoryScene )
	{
		SetLabel( lblMainMessage, mEventBingoStoryScene.message );
		SetSprite( spMainBalloon, string.Format(balloonFormat, mEventBingoStoryScene.balloonType ) );
		SetWidgetPixelPerfect( spMainBalloon );

		// A null or empty sub message hides both the sub label and its balloon.
		bool sub = string.IsNullOrEmpty( mEventBingoStoryScene.subMessage );
		SetActive( lblSubMessage, !sub );
		SetActive( spSubBalloon, !sub );

		// The sub label and balloon are updated even while hidden.
		SetLabel( lblSubMessage, mEventBingoStoryScene.subMessage );
		SetSprite( spSubBalloon, string.Format( balloonFormat, mEventBingoStoryScene.subBalloonType ) );
		SetWidgetPixelPerfect( spSubBalloon );

		actorAnimator.SetBool( strKeyBoolMessage, true );
	}
	/// <summary>
	/// メッセージ非表示設定をします
	/// </summary>
	public void HideMessage()
	{
		// Stays true until the hide animation's end event calls AnimEventHideEnd.
		isHideMessage = true;
		actorAnimator.SetBool( strKeyBoolMessage, false );
	}
	/// <summary>
	/// メッセージ非表示のアニメーション終了イベント
	/// </summary>
	public void AnimEventHideEnd()
	{
		isHideMessage = false;
	}
}
