/*
 * Runs an ending sequence in two music parts. Init silences app audio, copies option volumes to
 * the ending's own sources, hides header and footer and builds the staff roll views. It then plays
 * part A with StartStaffRoll as the callback. StartStaffRoll hides the cast area, plays part B
 * with EndingFinish as its callback and starts the roll animation. During part A, CreateCastData
 * either reuses the shown cast view when the next actor is on another team or copies a new one.
 * EndingFinish, reached from part B or the skip dialog, sets isEnd so later callbacks stop, calls
 * the end callback and destroys this object after a fade.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using System;

public class EndingView : PrefabBehaviour
{
  
		public GameObject objCopyCast;
		public GameObject objCopyStaff;

		public int endingId;
		
		public Animator 		endingAnimator;
		public AppCriAtomSource	endingBgmSource;
		public AppCriAtomSource	endingSeSource;
		public AppCriAtomSource	endingVoiceSource;
		
		public TweenAlpha twAlphaPanel;
		
		/// <summary>
		/// Optional; EndingFinish checks it for null before calling it.
		/// </summary>
		System.Action	endCallback;

		public BoxCollider colEndingSkip;
		
		//エンディング終了
		bool isEnd;
		//スタッフロール生成済み
		bool isInitStaffRoll;

	//演者管理
	
	//チーム名画像
	public GameImageView teamLogoImage;
	
	//キャストペアレント
	public Transform trCastParent;

	//現在表示している演者
	CastDataView displayActorDataView;

	//スタッフロール担当
	public StaffRollDataView staffRollData;
	//スタッフロールペアレント
	public Transform trStaffRollParent;

	public Transform trTmpStaffRollParent;
	
	public string formatBgmPartA = "part_A";
	public string formatBgmPartB = "part_B";

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init( int endingId, System.Action endCallback = null )
	{
		this.endingId = endingId;
		
		//現時点で再生中の音楽を止めておく
		AppMgrs.audio.StopBgm();
		AppMgrs.audio.StopSe();
		AppMgrs.audio.StopVoice();
		
		//ゲームコントローラー上でボリューム設定を調整できるように。そうするとオプションのがデフォルトの問題も解消されるね
		endingBgmSource.Volume   = Cache.kvsOption.bgmVolume;
		endingSeSource.Volume    = Cache.kvsOption.seVolume;
		endingVoiceSource.Volume = Cache.kvsOption.voiceVolume;

		
		//ヘッダーとフッターを隠す
		AppMgrs.scene.HideHeaderFooter( true, true);
		
		
		//チーム記号の表示
		teamLogoImage.LoadTeamLogoImage( 1 );
		
		//終了時に渡す処理
		this.endCallback = endCallback;
		
		
		//演者紹介を開始させる
		StartVoiceActorIntroduction();
	}

	/// <summary>
	/// 演者紹介
	/// </summary>
	void StartVoiceActorIntroduction()
	{
		//声優の紹介を開始
		//声を再生した時に呼ばれるように
		endingBgmSource.Play( formatBgmPartA , StartStaffRoll );
		
		//初めてのスタッフロール生成
		if( !isInitStaffRoll )
			InitStaffRoll();
	}
	
	/// <summary>
	/// 次のアクターがいるかチェック
	/// </summary>
	public void CreateCastData()
	{
		//チームが変わる場合は表示中のビューで次のキャストを表示
		if( displayActorDataView != null && displayActorDataView.isChengeTeam )
		{
			//キャスト表示
			displayActorDataView.ViewCast();
			return;
		}

		// 演者紹介するビューワーを生成
		GameObject obj = UtilComponent.CopyGameObject( objCopyCast, trCastParent );
		//ビューワ取得
		CastDataView dataView = obj.GetComponent<CastDataView>();

		//初期化
		dataView.Init( Cache.mst.endingActor[endingId], ChengeActorTeam );
		//データを初期化した後にインスペクタを表示
		dataView.ViewWillApper();

		//キャスト表示
		dataView.ViewCast();

		//次のキャストのために追加
		displayActorDataView = dataView;
	}

	/// <summary>
	/// キャスト関係
	/// </summary>
	public void ChengeActorTeam()
	{
		teamLogoImage.LoadTeamLogoImage( displayActorDataView.nowEndingActor.teamId );
		endingAnimator.SetBool( "isLogo", true );
	}
	

	/// <summary>
	/// スタッフロールの生成
	/// </summary>
	void InitStaffRoll()
	{
		//シーン遷移等終了していたら処理しない
		if( isEnd ) return;
		
		//エンディング開始時点でその時点で読み込んだスタッフロールのビュー生成
		isInitStaffRoll = true;
		GameObject obj = UtilComponent.CopyGameObject( objCopyStaff, trStaffRollParent );
		
		//ビューワ取得
		staffRollData = obj.GetComponent<StaffRollDataView>();
		
		//初期化
		staffRollData.ViewWillApper();
		staffRollData.Init( Cache.mst.endingStaffRoll[endingId], Cache.mst.endingStaffRollGroup[endingId], trStaffRollParent );
	}
	
	
	/// <summary>
	/// スタッフロールの開始
	/// </summary>
	void StartStaffRoll()
	{

		//シーン遷移等終了していたら処理しない
		if( isEnd ) return;
		
		//演者紹介を隠す --------
		UtilComponent.SetActive( teamLogoImage.gameObject, false );
		UtilComponent.SetActive( trCastParent.gameObject, false );
		
		//音楽を再生
		endingBgmSource.Play( formatBgmPartB , EndingFinish);


		//スタッフロールを開始させよう
		if( staffRollData != null )
		{
			staffRollData.StartRoll1Anim();
		}
	}

    /// <summary>
    /// スキップ確認ポップアップ表示
    /// </summary>
	public void OnSkipEnding()
	{
		//シーン遷移等終了していたら処理しない
		if( isEnd ) return;

		DialogManager.Show<ButtonStandardDialogController>(false)
			.SetButtonType( APP_DEFINE.MODAL.BUTTON_TYPE.TWO )
			.SetMessage( MST_MESSAGE.STORY.ENDING_SKIP_CHECK )
			.SetDecideButton ( MST_MESSAGE.STORY.SKIP, APP_DEFINE.SE_ID.DONE, ( array ) =>
		       {
				EndingFinish();
			} )
			.SetCancelButton ( MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL );
		
		
	}
	
	
	/// <summary>
	/// エンディング終了
	/// 音楽が止まったら
	/// エンディング終了にしよう
	/// </summary>
	void EndingFinish()
	{
		//このエンディング終了
		isEnd = true;
		
		//演者の音楽を止めておく
		endingBgmSource.Stop();
		
		//登録されたコールバック呼び出す
		if( endCallback != null )
		{
			endCallback();
		}
		
		//このコントローラーを隠しておく
		UtilComponent.SetActive( staffRollData, false );
		
		//アニメーション終了後シーンを終了させる
		twAlphaPanel.SetOnFinished( new EventDelegate.Callback( ()=>{
		    // Destroying only after the fade keeps the panel on screen for the whole tween.
		    UtilComponent.DestroyObj( this.gameObject );
		})
		);
		twAlphaPanel.PlayForward();
	}
}
