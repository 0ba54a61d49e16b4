/*
 * Modal that lays out its buttons from a button type passed in the display options and can close
 * itself after a delay. The type is read before the modal appears. All three buttons are hidden,
 * and the switch turns on the set for that type before the grid is repositioned. For the
 * self-destroy type, the start time and flag set there are polled in Update every frame until the
 * wait has passed.
 */
using System;
using UnityEngine;

/// <summary>
/// 継続して表示するボタンのみのモーダルのコントローラ
/// </summary>
public class ButtonStandardModalController : ModalController
{
	/// <summary>
	/// ボタンのタイプ
	/// </summary>
	public APP_DEFINE.MODAL.BUTTON_TYPE buttonType = APP_DEFINE.MODAL.BUTTON_TYPE.CONFIRM;

	/// <summary>
	/// 閉じるボタン
	/// </summary>
	public GameObject btnClose;

	/// <summary>
	/// 完了ボタン
	/// </summary>
	public GameObject btnDone;

	/// <summary>
	/// キャンセルボタン
	/// </summary>
	public GameObject btnCancel;

	/// <summary>
	/// ボタンを並べるためのグリッド
	/// </summary>
	public UIGrid btnGrid;

	/// <summary>
	/// 実行ボタンボタンの位置調整バー
	/// </summary>
	public UIScrollBar bar;

	/// <summary>
	/// 自動で消えるかどうか
	/// </summary>
	private bool isSelfDestroy = false;

	/// <summary>
	/// モーダルが作られた時刻
	/// </summary>
	private DateTime startTime;

	/// <summary>
	/// Ms単位で自動で消えるまでの時間
	/// </summary>
	public int waitSeconds = 1500;

	protected override void ViewActionWillApper()
	{
		if (modalDispOpt.option.ContainsKey(APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT))
		{
			buttonType = (APP_DEFINE.MODAL.BUTTON_TYPE)modalDispOpt.option[APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT];
		}

		UtilComponent.SetActive(btnClose, false);
		UtilComponent.SetActive(btnDone, false);
		UtilComponent.SetActive(btnCancel, false);

		//switch文でボタン配置を変更する
		switch (buttonType)
		{
			//通常のボタン一つの配置の表示
			case APP_DEFINE.MODAL.BUTTON_TYPE.ONE:
				UtilComponent.SetActive(btnDone, true);
				break;
			//通常の二色のボタン配置の表示
			case APP_DEFINE.MODAL.BUTTON_TYPE.TWO:
				UtilComponent.SetActive(btnDone, true);
				UtilComponent.SetActive(btnCancel, true);
				break;
			//確認ボタン配置の表示
			case APP_DEFINE.MODAL.BUTTON_TYPE.CONFIRM:
				UtilComponent.SetActive(btnClose, true);
				UtilComponent.SetActive(btnDone, true);
				break;
			//ゲーム表示用(自動で消えるモーダル)
			case APP_DEFINE.MODAL.BUTTON_TYPE.SELF_DESTROY:
				// waitSeconds is compared in milliseconds, so the default 1500 closes the modal
				// about 1.5 seconds after this point.
				startTime = DateTime.Now;
				isSelfDestroy = true;
				UtilComponent.SetActive(btnClose, true);
				break;
			//ボタン配置なしの表示
			case APP_DEFINE.MODAL.BUTTON_TYPE.NONE:
			default:
				UtilComponent.SetActive(btnClose, true);
				break;
		}

		// Repositioning after the activations lets the grid lay out the final set of buttons.
		btnGrid.Reposition();

		base.ViewActionWillApper();

		if (bar)
		{
			// One frame later, the bar's value is set to 0.5 when its alpha is below 1, and to 0
			// otherwise.
			CallbackWaitForFrame(() =>
			{
				if (bar.alpha < 1.0f)
				{
					bar.value = 0.5f;
				}
				else
				{
					bar.value = 0f;
				}
			}, 1);
		}
	}

	/// <summary>
	/// 毎フレームの処理
	/// </summary>
	public void Update()
	{
		// The flag is cleared before HideModal, so the hide runs only once.
		if (isSelfDestroy == true)
		{
			//現在の時刻を取得
			DateTime nowTime = DateTime.Now;

			//ミリ秒で時間を比較(ミリ単位)
			if ((nowTime - startTime).TotalMilliseconds >= waitSeconds)
			{
				//モーダルの終了フラグを立てておく
				isSelfDestroy = false;

				//モーダルウィンドウを削除
				HideModal();
			}
		}
	}
}
