/*
 * Shows one daily mission as a sticky with a label, a remaining-count text, a reward and a meter
 * that Update fills toward endClearRate. It compares the user's rank with the server's rank. Ranks
 * below the server's count as finished; the rank equal to the server's shows the server's
 * remaining count. Clear handling goes through the animator: CheckClear sets the WAIT state and
 * calls the pause callback. CheckNext picks NEXT or COMPLETE and advances currentRank while the
 * mission is not fully cleared, and MoveNext pushes that state to the animator. isSkip and
 * isAllClear stop the tap and clear steps, and nothing in this class resets them.
 */
using UnityEngine;
using DailyMissionDefine = APP_DEFINE.DAILY_MISSION;

public class ParameterDataView : BaseDataView
{
    /// <summary> 何回(個)ミッション </summary>
    public UILabel		lblMission;
    /// <summary> 残り数 </summary>
    public UILabel		lblLastCount;
	/// <summary> メーター </summary>
	public UISprite		spMeter;
	/// <summary> 先端 </summary>
	public UISprite		spMark;
	/// <summary> クリア済の場合表示 </summary>
	public GameObject 	objCleard;
	public UILabel 		lblCleard;
	/// <summary> ビンゴ表示 </summary>
	public UILabel		lblStamp;
	/// <summary> 達成済の場合暗くする </summary>
	public AnimatedAlpha cleardShadowAlpha;
	
    /// <summary> 「残り○回」表示のTween </summary>
    public TweenScale	twLastCountLabel;
	/// <summary> アニメーター </summary>
	public Animator animator;
	
	public ItemDataComponent rewardItemDataComponent;
	
	//■サーバー数値とユーザー数値
	//サーバーのランク
	int serverRank;
	//ユーザーのランク
	int currentRank;
	//既にカウント済みでカウントアップを飛ばすか
	bool isSkip;
	//ミッションラストのオール達成したか
	bool isAllClear;

    //■ミッションのステータス
    DailyMissionDefine.MISSION_STATE		missionState;
	readonly string strMissionState			= "missionState";
	readonly string strClearTrigger 		= "clear";
	
	//ミッションクリア時ゲームコントローラーカバー
	System.Action pauseCallback;

    UserDailyMissionData	userDailyMissionData;
    MstMissionRankData      mstMissionRankData;
    
    /// <summary>
    /// ゲージの増加処理
    /// </summary>
    bool clearRateActiveFlg;
	/// <summary>
	/// Target fill between 0 and 1, set by SetMissionLabel; Update moves spMeter toward it.
	/// </summary>
	float endClearRate;
	
	public void Update()
	{
		// Rising from 0 to 1 at 0.5 per second takes two seconds. A fill already at or above the
		// target snaps to it on the next frame, e.g. a full meter after a rank change to a 0.6
		// target.
		if( clearRateActiveFlg ){
			//ゲージをMaxまで増加
			if( endClearRate <= spMeter.fillAmount ){
				spMeter.fillAmount = endClearRate;
				clearRateActiveFlg = false;
			}
			else {
				//ゲージ増加
				spMeter.fillAmount += Time.deltaTime * 0.5f;
			}
		}
		
	}
    
    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <param name="userDailyMissionData"></param>
    public void InitParameter( UserDailyMissionData userDailyMissionData, int index )
    {
		this.userDailyMissionData = userDailyMissionData;
		//マスターデータはサーバーのランク参考
		mstMissionRankData = Cache.mst.mstDailyMissionRank[ this.userDailyMissionData.missionRankId ];
		
		//各ランクを保持
		serverRank = this.userDailyMissionData.serverRank;
		currentRank = this.userDailyMissionData.userRank;
		
		//最初のクリア状態を調べる
		CheckFirstClearState();
		// A completed mission gets a dimmed, full meter before its label is set.
		if( isAllClear ){
		    //すべてをクリアしてたら
		    SetAlreadyCleared();

		}

		//色を状態に合わせる
		SetMissionColor( index );
		
		//ミッションの数値を更新
		SetMissionLabel();
		UtilComponent.SetLabel(lblCleard, MST_MESSAGE.DAILY_MISSION_EVENT.DAILY_MISSION_ACHIEVED);
		UtilComponent.SetLabel(lblStamp, MST_MESSAGE.DAILY_MISSION_EVENT.DAILY_MISSION_ACHIEVED);
	}

    void SetAlreadyCleared()
    {
        cleardShadowAlpha.alpha = 0.3f;
        UtilComponent.SetActive(objCleard, true );
        spMeter.fillAmount = 1f;
    }

	void SetMissionColor( int index )
	{
		// index must be within the color list; DailyMissionLiveViewer passes the sticky's
		// position.
		spMeter.color = APP_DEFINE.COLOR.dailyMissionParameterColorList[ index ];
		spMark.color = APP_DEFINE.COLOR.dailyMissionParameterColorList[ index ];
	}
	
	
	void SetMissionLabel()
	{
		//ユーザーのミッションランクに合わせる
		mstMissionRankData = Cache.mst.GetTargetRankData(userDailyMissionData.categoryId, currentRank);

		//何回(個)ミッション設定。ミッションを設定したら直らないので最初に定義する
		int missionNorma = userDailyMissionData.norma;
        // Count text built from norma and unit, then placed into the description below.
        string strMissionCount = string.Format(MST_MESSAGE.DAILY_MISSION_LIVE.DAILY_MISSION_LIVE_COUNT_TEXT, missionNorma, mstMissionRankData.mstCategoryData.unit);
        //ミッション名の「<強化素材ガチャ><回>回ミッション
        string missionDiscription = string.Format(MST_MESSAGE.DAILY_MISSION_LIVE.DAILY_MISSION_LIVE_DESCRIPTION_TEXT, mstMissionRankData.mstCategoryData.description);
        //テキストはサーバー参考
        UtilComponent.SetLabel(lblMission, string.Format(missionDiscription, strMissionCount));
        
        //何回（個）ミッション場合報酬が変わる
        // ---------------
        // 残りX回表現
        //サーバーのラストカウントが0またはユーザーとサーバーの数値が違う場合
        int lastCount = 0;
        // When the user's rank is behind the server's, that rank is already done, so lastCount
        // stays 0 and the sticky shows the cleared state. Negative server counts also become 0.
        if( currentRank == serverRank ){
        	lastCount = (userDailyMissionData.lastCount > 0)?userDailyMissionData.lastCount:0;
        }
        
        //0の場合は報酬をモーダルで示しせるように
        if( lastCount == 0 )
		{
			//「完了」
			UtilComponent.SetLabel( lblLastCount, MST_MESSAGE.DAILY_MISSION_LIVE.DAILY_MISSION_LIVE_CLEAR);
			lblLastCount.fontSize = 28;

			// A fully cleared mission keeps the label still; otherwise the tween pulses it.
			if( isAllClear ){
				SetTweenLastCountLabel(false);
			}
			else {
				//MAX!!!
				SetTweenLastCountLabel(true);
			}
			
			endClearRate = 1.0f;
		}
		else
		{
			//数字表記
			UtilComponent.SetLabel( lblLastCount, string.Format(MST_MESSAGE.DAILY_MISSION_LIVE.DAILY_MISSION_LIVE_LAST_COUNT, lastCount, mstMissionRankData.mstCategoryData.unit) );
			lblLastCount.fontSize = 20;
			//MAX!!!
			SetTweenLastCountLabel(false);


			// Fraction done: a norma of 10 with 4 left gives (10-4)/10 = 0.6.
			endClearRate = (float)(missionNorma - lastCount)/(float)(missionNorma);

		}        
        
		//振り戻りを防ぐためにユーザーのランク参考
        int rewardIndex = userDailyMissionData.itemIndexList[currentRank - 1];
        if( mstMissionRankData.RewardItemData(rewardIndex) != null){
            //報酬セット
            rewardItemDataComponent.SetItemData( mstMissionRankData.RewardItemData(rewardIndex).dropType, mstMissionRankData.RewardItemData(rewardIndex).itemId, mstMissionRankData.RewardItemData(rewardIndex).itemQuantity );
        }
        
        
        // Starts the Update fill animation from the meter's current amount.
        clearRateActiveFlg = true;
	}
    
    void SetTweenLastCountLabel( bool isTween )
    {
        // Tween初期化
        lblLastCount.transform.localScale = Vector3.one;
        // Tween実行状態切り替え
        twLastCountLabel.enabled = isTween;
    }


	// ゲームコントローラーカバーセット処理
	public void SetPauseCallback( System.Action callback )
	{
		pauseCallback = callback;
	}
	
	void CheckFirstClearState()
	{
		//初回Judge条件,ミッションクリアしているかの状態はすべてサーバー参考
		//サーバーとユーザーのランクが同じで残り数が０ではないとき、既にカウント済
        if( currentRank == serverRank && 0 < userDailyMissionData.lastCount ){
            isSkip = true;
        }
        
		//ミッションクリアになっていたら
		if( userDailyMissionData.isComplete ){
			isAllClear = true;			
		}

	}


	void CheckClearState()
	{
		//既にカウントしてたら、ミッションカウントアップをパスする
		//サーバーとユーザーのランクが同じで残り数が０ではないとき、既にカウント済
        if( currentRank == serverRank && 0 < userDailyMissionData.lastCount ){
            isSkip = true;
        }

		//カウントしてなく、ユーザーのランクが最終ランクを超えていたら、ミッションクリアとする。
		if( currentRank > userDailyMissionData.maxRank && userDailyMissionData.lastCount == 0 ){
			isAllClear = true;			
		}
		
	}
	
	bool CheckAllClear()
	{
        // maxRank 3, currentRank 3 and lastCount 0 gives true; at rank 2 the flag keeps its
        // earlier value.
        if( currentRank == userDailyMissionData.maxRank && 0 == userDailyMissionData.lastCount ){
            isAllClear = true;
        }
        
        
        return isAllClear;
	}
	
	//ミッションクリアカウントアップするか？
	public void CheckClear()
	{
		//不要なミッションクリアかチェック
		CheckClearState();

		//表示でき終わっているか
		if( isAllClear || isSkip ) return;
		
        //ステートを吹き出し待ち状態にする。
        missionState = DailyMissionDefine.MISSION_STATE.WAIT;
        animator.SetInteger( strMissionState, (int)missionState );
        
		//ゲームコントローラーカバーセット処理
		pauseCallback.Invoke();
	}
	
	//吹き出しからのタップ
	//終了処理を行う。次に移動するか
	public void CheckNext()
	{
		//はじめまだ以外処理
		if( currentRank < serverRank ){
			missionState = DailyMissionDefine.MISSION_STATE.NEXT;
        }
		else {
			//ミッションクリア？
			if( CheckAllClear() ){
				//MAX!!!
				SetTweenLastCountLabel(false);
				
				//終了処理
        		missionState = DailyMissionDefine.MISSION_STATE.COMPLETE;
			}
			else {
				missionState = DailyMissionDefine.MISSION_STATE.NEXT;
			}
		}

		// Moving to the next rank reloads the master data, label, reward and meter target.
		if( !isAllClear ){
			currentRank++;
			
			//次の情報に切り替える
			SetMissionLabel();
		}
	}
	
	//ミッションに移動へ移行する
	public void MoveNext()
	{
        // Sends the state CheckNext chose; before any CheckClear or CheckNext, the field holds the
        // enum's zero value.
        animator.SetInteger( strMissionState, (int)missionState );
	}




	//タップ時
    public void OnTapScreen()
    {
		//終わっているかアニメーション再生中の場合取りやめる
		if( isAllClear || isSkip ) return;
		
		//アニメーション
		if( currentRank <= serverRank ){
			//アニメーション再生
			animator.SetTrigger( strClearTrigger );
		}
    }


    /// <summary> ボタンで遷移 </summary>
    public void OnButton()
    {
		// Each check returns early when its lock dialog is shown; otherwise the app moves to the
		// category's page with its parameter and panels.
		if( mstMissionRankData.mstCategoryData.pageId == APP_DEFINE.PAGE_ID.DAILY_EVENT && Cache.user.ShowCheckDialogIfDailyEventLocked() )
			return;
		if( mstMissionRankData.mstCategoryData.panelIds.ContainsKey(APP_DEFINE.PANEL_ID.CHARA_AROUSAL_BASE_LIST) && Cache.user.ShowCheckDialogIfArousalLocked() )
			return;
		
        AppMgrs.scene.NextMulti( mstMissionRankData.mstCategoryData.pageId, mstMissionRankData.mstCategoryData.pageParam,  mstMissionRankData.mstCategoryData.panelIds, true );

    }

}
