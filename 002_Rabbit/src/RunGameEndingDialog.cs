/*
 * Shows the run game's result by mode: 1 is game over, 2 is ending A and 3 is ending B. Tapping
 * the image or the next button either offers the end dialog, which leads to the run game title or
 * home, or starts the ending effect with its BGM.
 */
using UnityEngine;

public class RunGameEndingDialog : BaseDialogController
{
	public override string Path
	{
		get { return "Prefabs/Dialog/RunGame/RunGameEndingDialog"; }
	}

	/// <summary>GameOver表示</summary>
	public GameObject objGameOver;
	/// <summary>EndingA表示</summary>
	public GameObject objEndingA;
	/// <summary>EndingB表示</summary>
	public GameObject objEndingB;
	/// <summary>表示アニメ</summary>
	public Animation animEndingEffect;
	/// <summary>エンディング動画表示</summary>
    public GameObject objEndingEffect;

	// 処理モード
	private int modelType;

	public override DialogController SetData(params object[] args)
	{
		// Argument 0 is the mode; Start and both tap handlers branch on it.
		modelType = GetArgs<int>(0, args);
		return this;
	}

	/// <summary>
	/// Hides all four objects first, so a mode other than 1–3 leaves them all hidden, then shows
	/// the one for the mode.
	/// </summary>
	public void Start()
	{
		UtilComponent.SetActive(objEndingEffect, false);
		UtilComponent.SetActive(objGameOver, false);
		UtilComponent.SetActive(objEndingA, false);
		UtilComponent.SetActive(objEndingB, false);

		// 各モードに応じた表示・処理を行う
        switch (modelType)
        {
            // ゲームオーバー
            case 1:
                UtilComponent.SetActive(objGameOver, true);
                break;
            // エンディングA
            case 2:
                UtilComponent.SetActive(objEndingA, true);
                break;
            // エンディングB
            case 3:
                UtilComponent.SetActive(objEndingB, true);
                break;
        }
		
		// Prep is called from Start, after the chosen object has been switched on.
		base.ViewActionPrep();
	}

	///<summary>
	/// タップ非表示処理とリトライ確認ダイアログの表示を行う
	/// </summary>
	public void OnTapImage()
	{
        // ゲームオーバー時は処理を行わない
        if (modelType == 1)
        {
            // Game over is handled by OnTapNext, not by image taps.
            return;
        }

        // アニメが再生中なら処理しない
        if (animEndingEffect.isPlaying)
        {
            // Taps are ignored until the effect animation ends; OnAnimBtn can jump it to the end.
            return;
        }

		// リトライダイアログを表示する
		DialogManager.Show<RunGameEndDialog>(
			false).SetDecideButton(
			MST_MESSAGE.BUTTON.BACK,
			APP_DEFINE.SE_ID.DONE,
			_ =>  // 決定
			{
				AppMgrs.scene.Next(new RunGameDisplayOption(), new RunGameTitlePanelDisplayOption());
			}).SetCancelButton(
			MST_MESSAGE.BUTTON.BACK,
			APP_DEFINE.SE_ID.CANCEL,
			_ =>  // キャンセル
			{
				AppMgrs.scene.Next(new HomePageDisplayOption(), new HomePanelDisplayOption());
			});
	}

    public void OnAnimBtn()
    {
        if (animEndingEffect.isPlaying)
        {
            // Moving the clip time to its length jumps the animation to its last frame, so the
            // next image tap is accepted.
            animEndingEffect[animEndingEffect.clip.name].time = animEndingEffect.clip.length;
        }
    }


    public void OnTapNext()
    {
		// 連打防止
		if (isProcess)
		{
			return;
		}
		// The counter is never decreased in this class, so only the first tap is handled.
		ProcessIncrement();

		//モードを見て確認表示かエンディング演出か判断する
		Cache.kvsUser.SetRunGameClearEffectLooked(modelType);
		switch (modelType)
        {
            case 1:
            // 確認ダイアログを出す
            DialogManager.Show<RunGameEndDialog>(
                false).SetDecideButton(
                MST_MESSAGE.BUTTON.BACK,
                APP_DEFINE.SE_ID.DONE,
                _ =>  //前画面への戻処理を行なう
                      {
                          AppMgrs.scene.Next(new RunGameDisplayOption(), new RunGameTitlePanelDisplayOption());
                      }).SetCancelButton(
                MST_MESSAGE.BUTTON.BACK,
                APP_DEFINE.SE_ID.CANCEL,
                _ =>  //キャンセル処理（強制的にホームに戻す）
					  {
                          AppMgrs.scene.Next(new HomePageDisplayOption(), new HomePanelDisplayOption());
                      });
            break;

            case 2:
            case 3:
                // Endings 2 and 3 start the ending BGM and show the effect object; tapping the
                // image afterwards opens the end dialog.
                AppMgrs.audio.PlayBgm(APP_DEFINE.BGM_ID.RUN_GAME_ENDING);
				UtilComponent.SetActive(objEndingEffect, true);
                break;
        }
    }
}
