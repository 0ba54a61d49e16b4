/*
 * Error modal that picks its buttons from the error type stored in the display options and can
 * open an inquiry page in the browser. Before drawing, it shows the contact area and the done
 * button and hides cancel. It then shows cancel only for the key-value store error type. The view
 * is marked prepared afterwards.
 */
using UnityEngine;
using System;

public class AppExcptionModalController : ModalController
{
	/// <summary>
	/// 不具合報告ページのURL
	/// </summary>
	private const string INQUIRY_URL = "https://support.example/inquiry/index.html";

	/// <summary>
	/// AppErrorの種類
	/// </summary>
	public AppError.Type appErrorType;

	/// <summary>
	/// OKボタン
	/// </summary>
	public GameObject btnDone;

	/// <summary>
	/// キャンセルボタン
	/// </summary>
	public GameObject btnCancel;

	/// <summary>
	/// お問い合わせ表示オブジェクト
	/// </summary>
	public GameObject objContactUs;

	/// <summary>
	/// 描画より先に呼ばれる処理を記述するファンクション
	/// </summary>
	protected override void ViewActionPrep()
	{
		UtilComponent.SetActive(objContactUs, true);
		UtilComponent.SetActive(btnDone, true);
		UtilComponent.SetActive(btnCancel, false);

		if (modalDispOpt.option.ContainsKey("app_error_type"))
		{
			appErrorType = (AppError.Type)modalDispOpt.option["app_error_type"];
			switch (appErrorType)
			{
				case AppError.Type.AppDataKvs:
					// キャンセルボタン表示
					UtilComponent.SetActive(btnCancel, true);
					break;
				case AppError.Type.RebootModal:
					break;
			}
		}

		ViewPreped();
	}

	public void OnContactUs()
	{
		Application.OpenURL(INQUIRY_URL);
	}
}
