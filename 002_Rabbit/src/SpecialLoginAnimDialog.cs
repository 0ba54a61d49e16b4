/*
 * Dialog that plays a special login animation for one master entry, then optional reward popups,
 * then two tap steps before closing. SetData loads the master row, and ViewActionPrep wires the
 * animation callback object, labels and image and saves the current BGM name. ViewActionWillApper
 * triggers the one-shot animation and swaps the BGM if the entry names one. After the animation
 * reports back, rewards appear in a popup chosen by the reward count; the tap-next and tap-end
 * images then follow, and the last tap closes the dialog and restores the saved BGM.
 */
using UnityEngine;

public class SpecialLoginAnimDialog : BaseDialogController
{
	#region プロパティ
	public override string PrefabName { get { return "SpecialLoginAnimDialog"; } }
	#endregion


	#region インスペクタから設定
	/// 演出のプレハブ
	[SerializeField, Header("特別ログイン演出")]
	private GameObject objOneShotAnimator;
	/// キャラ名
	[SerializeField]
	private ItemInfoDataView itemInfoDataView;
	/// タイトル
	[SerializeField]
	protected UILabel title;
	/// "――"文字
	[SerializeField]
	protected GameObject objMessage;
	/// メッセージ
	[SerializeField]
	protected UILabel charaText;
	/// タップ画面
	[SerializeField]
	private GameObject tapScreen;
	/// キャラ画像
	[SerializeField]
	private GameObject charaImage;
	/// 次のメッセージへ遷移するタップ画像
	[SerializeField]
	private GameObject objTapNext;
	/// ダイアログを閉じるタップ画像
	[SerializeField]
	private GameObject objTapEnd;
    
    // 特別ログインボーナスの受け取りを演出を定義する
    // - 1つのみならアイテムを獲得した演出
    // - 2つ以上ならアイテムボックスを開ける演出

    /// アイテムを獲得した演出
    [SerializeField, Header("獲得アイテム演出")]
	private Animator popupAnimator;
	/// アイテムボックスを開ける演出	
	[SerializeField]
	private Animator popupBoxAnimator;
	#endregion

	#region メンバ変数
    // スペシャルログイン演出の特別ログインのマスターデータを入れる
    [Header("保持データ")]
	private MstSpLoginBonus mstSpLoginBonus;

    // dialog active中にちょっとBGM変えたいなと思ったので..
    // 閉じるときにBGMは止まるが、前のBGMが再生中なものは閉じるときに戻す
    // BGM止まってる場合はBGM戻さない = BGMがもともと無かった or dialog開いてる時に止めた
    private string prevBgmName;

    // Voice のMst
    string voiceCueName;
	#endregion



  	/// <summary>
  	/// ダイアログ呼び出しデータを設定
  	/// </summary>
	public override DialogController SetData(params object[] args)
	{

		// The first argument is the SpLoginBonus master id; SetData must run before
		// ViewActionPrep, which reads mstSpLoginBonus.
		int spLoginBonusId = GetArgs<int>(0, args);

        mstSpLoginBonus = Cache.mst.SpLoginBonus[spLoginBonusId];

		return this;
	}

	protected override void ViewActionPrep()
	{
		
		// The callback component must sit on objOneShotAnimator, and its Callback is what moves
		// the dialog on to the reward or tap step.
		var callback = objOneShotAnimator.GetComponent<SpecialLoginAnimCallback>();
		callback.SpLoginBonusId = mstSpLoginBonus.SpLoginBonusId;
		callback.VoiceFlg = mstSpLoginBonus.VoiceFlg;
		callback.Callback = OneShotAnimatorCallBack;

		title.SetLabel(mstSpLoginBonus.Title);
		charaText.SetLabel(mstSpLoginBonus.Text);

        // 特別ログインボーナスの画像読み込み
        charaImage.GetComponent<GameImageView>().LoadImage(mstSpLoginBonus.SpLoginBonusId);
		charaImage.GetComponent<UITexture>().MakePixelPerfect();

        // BGM つけかえ行うので、再生していたものがあれば 保持する
        prevBgmName = AppMgrs.audio.GetSource<AppCriAtomSource>(AUDIO_TYPE.BGM).CurrentCueName;
        // The BGM name has been saved before any swap, so TapEndCallBack can restart it; an empty
        // or null name means nothing is restored.
        ViewPreped();
    }

    protected override void ViewActionWillApper()
	{
        objOneShotAnimator.GetComponent<Animator>().SetTrigger("PlayOneShot");

        // BGM固有の演出がある場合
        if (!string.IsNullOrEmpty(mstSpLoginBonus.BgmName))
        {
            // ワンショットアニメがBGMに合わせてあるため再生中のBGMが遷移先と違う場合はBGMのフェード切り替え処理を挿入する
            // 再生中のBGMが別画面のときはフェード + 再生を。
            if (AppMgrs.audio.GetSource<AppCriAtomSource>(AUDIO_TYPE.BGM).CurrentCueName != mstSpLoginBonus.BgmName)
            {
                // フェードしつつ、ワンショットアニメのせてるBGMをかける
                AppMgrs.audio.FadeOutBgm(0.5f, 0f, () =>
                {
                    // Runs only when the entry names a BGM that differs from the current one: fade
                    // out over 0.5 s, then play the entry's BGM and fade in over 0.5 s.
                    AppMgrs.audio.PlayBgm(mstSpLoginBonus.BgmName);
                    AppMgrs.audio.FadeInBgm(0.5f);
                });
            }
        }

        // Dialogの表示アニメーションの終了時は基底クラスで行われるのでそちらが無難
        base.ViewActionWillApper();
  	}
  
  	/// <summary>
  	/// ワンショットアニメーション終了
  	/// </summary>
	public void OneShotAnimatorCallBack()
    {

        // 獲得アイテム演出開始
        if (mstSpLoginBonus.RewardDataList != null && mstSpLoginBonus.RewardDataList.Count > 0)
        {
            // 特別ログインボーナスの報酬があるか
            CheckSpecialLoginAnimReward();
            // With rewards, the tap-next step waits for OnTapItem; with none, it is shown at once.
            return;
        }
        // アフターアニメーション開始
        ExecAfterAnimation();

    }

	/// <summary>
	/// 特別ログイン演出の報酬チェック
	/// </summary>
	private void CheckSpecialLoginAnimReward()
	{
		// 特別ログインボーナスの報酬をセットする
		if (mstSpLoginBonus.RewardDataList.Count == 1)
		{
			// Exactly one reward uses the single item popup, filled through itemInfoDataView; two
			// or more use the box popup, which gets no item data here.
			UtilComponent.SetActive(popupAnimator.gameObject, true);
			UtilComponent.SetActive(popupBoxAnimator.gameObject, false);

			// リザルト画面と同じ演出
			ItemInfoDataView box = itemInfoDataView;
			box.SetItemLabel(mstSpLoginBonus.RewardData);
			box.ViewWillApper();

			// 獲得アイテム演出を少し遅れて開始
			CallbackWaitForSeconds(() =>
			{
				// Started one second after the popup is activated, through CallbackWaitForSeconds.
				popupAnimator.SetBool("isActive", true);
			}, 1f);
		}
		else
		{
			UtilComponent.SetActive(popupBoxAnimator.gameObject, true);
			UtilComponent.SetActive(popupAnimator.gameObject, false);

			// 獲得アイテム演出を少し遅れて開始
			CallbackWaitForSeconds(() =>
			{
				popupBoxAnimator.SetBool("isActive", true);
			}, 1f);
		}
	}

	/// <summary>
	/// 獲得アイテムをタップした時の処理
	/// </summary>
	public virtual void OnTapItem()
    {

        // 獲得アイテム演出終了
        if (mstSpLoginBonus.RewardDataList.Count == 1)
        {
            // Repeats the count test so the same animator that was started is the one stopped;
            // RewardDataList must not be null here.
            popupAnimator.SetBool("isActive", false);
        }
        else
        {
            popupBoxAnimator.SetBool("isActive", false);
        }


        // アフターアニメを実行
        ExecAfterAnimation();
    }
  
  	/// <summary>
  	/// アフターアニメーションを実行
  	/// </summary>
	private void ExecAfterAnimation()
	{
		UtilComponent.SetActive(objTapNext.gameObject, true);
	}

	/// <summary>
	/// 次のメッセージへ遷移するタップ受付
	/// </summary>
	public void TapNextCallBack()
	{
		// Swaps the next prompt for the end prompt, so closing takes a second tap.
		UtilComponent.SetActive(objTapNext.gameObject, false);
		UtilComponent.SetActive(objTapEnd.gameObject, true);
	}

	/// <summary>
	/// ダイアログを閉じるタップ受付
	/// </summary>
	public void TapEndCallBack()
	{
		// decideAction runs before Hide, and the saved BGM restarts after hiding.
		if (decideAction != null) { decideAction(); }

		// ダイアログを閉じる
		Hide();

        // BGM 前についていたやつを再生
        if (!string.IsNullOrEmpty(prevBgmName))
        {
            // Restores only a BGM that was playing when the dialog was prepared, fading it in over
            // 0.5 s.
            AppMgrs.audio.PlayBgm(prevBgmName);
            AppMgrs.audio.FadeInBgm(0.5f);

        }
    }

}
