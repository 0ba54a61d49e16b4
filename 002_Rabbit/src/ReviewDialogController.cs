/*
 * Asks the player to review the app in the store. SetData reads whether the review prompt applies
 * and whether the dialog came from options, and ViewActionWillApper sets the store name, the
 * character and all texts. The review button, and the cancel button when not opened from options,
 * send the chosen status to user/review/index. The reply decides the next step: for a review the
 * store page opens and decideAction runs; otherwise the dialog hides and, unless opened from
 * options, a follow-up message dialog is shown.
 */
using System.Collections.Generic;

/// <summary>
/// レビュー誘導ダイアログコントローラー
/// </summary>
public class ReviewDialogController : BaseDialogController
{
	#region SerializeField
	public AdvActorCharaDataView 	     advActorCharaDataView;     // 広告子キャラ表示
	public UILabel lblReviewInduction;                              // レビュー誘導　メインタイトル
	public UILabel lblStoreNotice;                                   // レビュー誘導　サブタイトル
    public UILabel lblRevieButton;                                   // 誘導ボタン文言
    public UILabel lblStoreButton;                                   // 協力ボタン文言
    public UILabel lblCancelButton;                                  // キャンセルボタン文言
    #endregion

    #region プロパティ
    /// <summary>
    /// プレファブのパスを取得
    /// </summary>
    /// <value>プレファブのパス</value>
    public override string Path
	{
		get { return "Prefabs/Dialog/ReviewDialog"; } 
	}
	#endregion

	#region インスタンス変数
	private APP_DEFINE.REVIEW.REVIEW_STATUS reviewStatus;		// レビューのステータス
	private string storeName;									// ストアの名称
	private string storeURL;									// ストアのURL
	private System.Action callback;								// コールバック
	private bool isOption;										// オプションから来た場合
    /// <summary>
    /// True selects the prompt texts with the reward; false selects the already-received texts.
    /// </summary>
    private bool isReview;
    #endregion

    #region メソッド
    /// <summary>
    /// 初期処理
    /// </summary>
    /// <returns>The data.</returns>
    /// <param name="args">Arguments.</param>
    public override DialogController SetData(params object[] args)
	{
		// レビューしたかどうかを取得
		this.isReview = GetArgs<bool> (0, args);

		// オプションからの表示かを取得
		this.isOption = GetArgs<bool> (1, args);

		return this;
	}

	/// <summary>
	/// 表示前処理
	/// </summary>
	protected override void ViewActionWillApper()
	{
        // ストア名を取得
        SetStoreInfo();

		// 子キャラ初期化
		advActorCharaDataView.Init( APP_DEFINE.TUTORIAL.DEFAULT_ACTOR_ID );

		// 報酬の取得
		string reward = string.Empty;
        // The reward text stays empty when the bonus item config is null, and the formatted notice
        // then shows no reward.
        if (MST_CONFING.MODEL_CODE_BONUS_ITEM_DATA != null)
        {
            ItemApiData itemApiData = MST_CONFING.GetItemApiDataWithList(MST_CONFING.REVIEW_ITEM_DATA);
            reward = itemApiData.ItemNameWithQuantity();
        }
			
			if (isReview) 
			{
				// レビュー画面への選択肢表示
				UtilComponent.SetLabel (lblReviewInduction, MST_MESSAGE.REVIEW.REVIEW_INDUCTION_TEXT);
				UtilComponent.SetLabel (lblStoreNotice, string.Format( MST_CONFING.REVIEW_INDUCTION_REWARD_TEXT, storeName, reward ));
                // The cancel label is set only in this branch, but an options launch overrides it
                // below with the close text.
                UtilComponent.SetLabel(lblCancelButton, MST_MESSAGE.REVIEW.REVIE_CANCLE);
			} 
			else 
			{
				// 既に受け取り済みである場合
				UtilComponent.SetLabel (lblReviewInduction, MST_MESSAGE.REVIEW.REVIEW_INDUCTION_TEXT_RECEIVED);
				UtilComponent.SetLabel (lblStoreNotice, MST_CONFING.REVIEW_INDUCTION_REWARD_TEXT_RECEIVED);
			}
        // 誘導ボタンの文言設定
        UtilComponent.SetLabel(lblRevieButton, MST_MESSAGE.REVIEW.REVIE_DONE);
        UtilComponent.SetLabel(lblStoreButton, string.Format(MST_MESSAGE.REVIEW.NEXT_TO_STORE, storeName));

        // オプションからの表示なら閉じるボタンの文言設定
        if (this.isOption)
        {
            UtilComponent.SetLabel(lblCancelButton, MST_MESSAGE.REVIEW.REVIEW_CLOSE);
        }

        base.ViewActionWillApper();
	}

	/// <summary>
	/// プラットフォームに合わせたストア名情報の設定
	/// </summary>
	private void SetStoreInfo()
	{
        // Store name and review URL are fixed to the Android store here; the name is shown in the
        // notice and on the store button, and the URL is opened after the review API replies.
        storeName	= "GooglePlay";
        storeURL	= MST_CONFING.STORE_ANDROID_URL_REVIEW;
    }

	/// <summary>
	/// レビューへ
	/// </summary>
	public void OnReview()
	{
		AppMgrs.audio.PlaySe (APP_DEFINE.SE_ID.DONE);

		// The status is stored before the call because ApiSuccessReview reads it to choose the
		// next step.
		reviewStatus = APP_DEFINE.REVIEW.REVIEW_STATUS.REVIEW;
		ApiReview ();
	}

	/// <summary>
	/// バージョンアップしていない場合
	/// </summary>
	public void OnVersionCancel()
	{
		// オプションから表示された場合は
		if (this.isOption) 
		{
			// 何もしないで閉じる
			this.Hide ();

		} else {
			
			// Only this path plays the cancel sound and reports NOT_VERSION; an options launch
			// hides without any API call.
			AppMgrs.audio.PlaySe (APP_DEFINE.SE_ID.CANCEL);

			reviewStatus = APP_DEFINE.REVIEW.REVIEW_STATUS.NOT_VERSION; 
			ApiReview ();
		}
	}

	/// <summary>
	/// レビューを送る
	/// </summary>
	private void ApiReview()
	{
		IDictionary<object, object> opt;
		opt = new Dictionary<object, object> () {
			{ "status", (int)reviewStatus }
		};

		// The status goes as an int under "status", and ApiSuccessReview is the reply handler
		// passed to the access.
		ApiAccess access = new ApiAccess ("user/review/index", opt, ApiSuccessReview);
		AppMgrs.access.AccessSet (access);
	}

	/// <summary>
	/// レビューAPIの結果
	/// </summary>
	/// <param name="access">Access.</param>
	/// <param name="resultData">Result.</param>
	private void ApiSuccessReview( Access access, AppData resultData )
	{
		// The review status opens the store URL, then runs decideAction if set, then hides.
		if (reviewStatus == APP_DEFINE.REVIEW.REVIEW_STATUS.REVIEW) 
		{
			// ストアへ
			UnityEngine.Application.OpenURL (storeURL);

			// コールバックを呼出す
			if (decideAction != null) 
			{
				decideAction();
			}
			this.Hide ();

		} else if ( isOption ) {
			
			// オプションから起動した場合は何もせずに閉じる
			this.Hide ();

		} else {
			// Hides first and then shows the navigation message, giving it decideAction for both
			// its buttons so either button runs the same follow-up.
			this.Hide ();
			//遷移中メッセージの表示
			DialogManager.Show<MessageDialogController>(false)
			.SetMessage(MST_MESSAGE.REVIEW.REVIEW_NAVIGATION)
			.SetDecideAction(decideAction)
			.SetCancelAction(decideAction);
		}
	}
	#endregion
}
