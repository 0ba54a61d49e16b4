/*
 * Builds one sticky view per daily mission from the API data, each under its own parent transform.
 * When none are built, it shows a no-mission message and hides the live button. Each sticky
 * receives ShowFront as its pause callback, so a sticky can raise the front collider. A screen tap
 * is blocked while a process is already counted; otherwise it posts a count-up request. On success
 * every sticky gets its own tap handler, the collider is hidden again and the process count is
 * released.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 進行中のデイリーミッションのビューワ
/// </summary>
public class DailyMissionLiveViewer : BaseDataView
{
	/// <summary> 背景画像 </summary>
	public GameImageView		backImage;
	/// <summary> 一括クリアボタンの当たり判定 </summary>
	public GameObject			frontCollider;
	/// <summary> 報酬なしのメッセージ。ミッションが無い時に表示する </summary>
	public UILabel				lblNoneText;
	/// <summary> サブタイトルテキスト </summary>
	public UILabel				noticeText;
	/// <summary> 付箋の親 </summary>
	public List<Transform>		parentStickies;
	/// <summary> ライブへ遷移するボタン </summary>
	public GameObject			objLiveButton;
	public UILabel				lblLiveButton;
	public UILabel lblNonNotice;

	//ミッションデータ
	List<ParameterDataView>	stickies;
	/// <summary>
	/// Both are set in Init, which must run before CreateDataViews reads them.
	/// </summary>
	MissionApiData			missionApiData;
	MstMissionData			mMissionData;


    //初期化
    public void Init( MissionApiData missionApiData, MstMissionData mMissionData )
    {
        //ミッションデータを保持
        this.missionApiData = missionApiData;
        this.mMissionData = mMissionData;

        //ミッションデータのビューを生成
        CreateDataViews();

        //メッセージ設定
        UtilComponent.SetLabel(this.lblNonNotice, MST_MESSAGE.DAILY_MISSION_LIVE.DAILY_MISSION_NON_NOTICE);

    }


	void CreateDataViews()
	{
    	// Rebuilt on each call, so stickies from an earlier call are no longer tracked here.
    	stickies = new List<ParameterDataView>();
	
		int count = 0;
		foreach( UserDailyMissionData userMissonData in missionApiData.missionDataList )
		{
			//付箋の生成
			ParameterDataView viewer = PrefabBehaviour.Load<ParameterDataView>( PREFAB_PATH.PARTS.DAILY_MISSION.PARAMETER_DATA_VIEW, parentStickies[count], count.ToString() );
			//付箋の初期化
			viewer.InitParameter( userMissonData, count );
			//ゲーム側コントローラーを前に表示しないようコールバックを登録
			viewer.SetPauseCallback( ShowFront );
			
			//付箋をリストに登録
			stickies.Add( viewer );
			
			//付箋を出現させる
			viewer.ViewWillApper();
			
			count++;
        	// Caps the number of stickies at the number of parents: with 3 parents and 5 missions,
        	// only the first 3 get views.
        	if( count == parentStickies.Count ) break;
		}

		//背景画像、テキスト設定
		if( mMissionData != null ){
			UtilComponent.SetLabel(noticeText, mMissionData.noticeText);
			backImage.LoadImageName( mMissionData.bgImageUrl );
		}

		//「ライブへ」テキスト設定
		UtilComponent.SetLabel( lblLiveButton, MST_MESSAGE.BUTTON.GO_TO_LIVE );
		
		//データが無いとき
		if( stickies.Count == 0 ){
			//ないよメッセージ表示
			UtilComponent.SetLabel(lblNoneText, MST_MESSAGE.DAILY_MISSION_NONE_TEXT);
			UtilComponent.SetActive(lblNoneText, true);
			//ライブボタン非表示
			UtilComponent.SetActive( objLiveButton, false );
		}
		
		//全てのビューのActive等を切り替える
		ViewDidApper();
	}
	
	
	void ApiCountUpUserRank()
	{
		//APIアクセス
        IDictionary<object, object> apiParams = new Dictionary<object, object>{
            { "mission_type", 2 },
        };
        // Success goes to ApiSuccessCountUpUserRank, which forwards the tap to every sticky.
        ApiAccess access = new ApiAccess( "user/mission/countup/index", apiParams, ApiSuccessCountUpUserRank); 
        AppMgrs.access.AccessSet( access, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall );
	}
	
    /// <summary>
    /// ミッションクリア時のAPIが成功した際のコールバック
    /// </summary>
    /// <param name="access"></param>
    /// <param name="resultData"></param>
    void ApiSuccessCountUpUserRank( Access access, AppData resultData )
    {
		//ミッション達成処理
		foreach( ParameterDataView stick in stickies )
		{
			stick.OnTapScreen();
		}
		
		//完了処理
		UtilComponent.SetActive( frontCollider, false );
		// Pairs with ProcessIncrement in OnTapScreen, so the screen takes taps again after the
		// stickies are updated.
		ProcessDecrement();
    }
	
	/// <summary>アップ中に表示されないようにコライダーをセットする</summary>
	void ShowFront()
	{
		UtilComponent.SetActive( frontCollider, true );
	}
	
	
	/// <summary>一括クリアへ移行する画面のタップイベント</summary>
	public void OnTapScreen()
	{
		//データを解析とAPIを開く間は一括クリアボタンを押せなくする
		if( isProcess ) return;
		// Counted before the request, so a second tap during the request returns at the isProcess
		// check.
		ProcessIncrement();
		
		//APIアクセス
		ApiCountUpUserRank();
	}
}
