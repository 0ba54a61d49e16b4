/*
 * Shows a long text in one of two layouts. Callers chain SetButtonType, SetData and SetMessage
 * after DialogManager.Show. SetData has to choose the layout, since it sets the label that
 * ViewActionWillApper fills with the stored message. The button type only decides whether the
 * decide button appears next to the always-shown cancel button, and the Android back key is routed
 * by layout and by which buttons are visible.
 */
using UnityEngine;
using static APP_DEFINE;

/// <summary>
/// スクロールテキストダイアログコントローラー
/// </summary>
public class ScrollTextDialogController : BaseDialogController
{
	#region ENUM
	public enum DisplayType
	{
		Type1,
		Type2,
		
	}
	#endregion

	#region SerializeField
	[Space]
	[SerializeField] private UnityEngine.GameObject 	objType1;
	[SerializeField] private UnityEngine.GameObject 	objType2;
	[SerializeField] private UILabel 		   	        label1;
	[SerializeField] private UILabel 					label2;
	public UIGrid 					    btnGrid;
	#endregion

	#region インスタンス変数
	/// <summary>
	/// Set only by SetData; stays null if SetData is never called.
	/// </summary>
	private UILabel			activeLabel;
	private MODAL.BUTTON_TYPE	buttonType;
	private DisplayType displayType;
	private string message = string.Empty;
	#endregion

	#region プロパティ
	/// <summary>
	/// パスを取得
	/// </summary>
	/// <value>The path.</value>
	public override string Path
	{
		get { return "Prefabs/Dialog/ScrollTextDialog"; }
	}
	#endregion

	#region メソッド
	/// <summary>
	/// 表示前処理
	/// </summary>
	protected override void ViewActionWillApper()
	{
		// TWO shows both buttons, any other type leaves only cancel, and the grid is repositioned
		// afterwards to lay out the visible buttons.
		UtilComponent.SetLabel (activeLabel, message);

		// ボタン表示切り替え
		if( buttonType == MODAL.BUTTON_TYPE.TWO )
		{
			UtilComponent.SetActive(decideButton, true);
			UtilComponent.SetActive(cancelButton, true);
		}
		else
		{
			UtilComponent.SetActive(decideButton, false);
			UtilComponent.SetActive(cancelButton, true);
		}

		btnGrid.Reposition ();

		base.ViewActionWillApper();
	}

	/// <summary>
	/// ボタンの種類を設定(キャンセル＋OK／キャンセルのみ)
	/// </summary>
	/// <returns>The button type.</returns>
	/// <param name="buttonType">Button type.</param>
	public override DialogController SetButtonType(MODAL.BUTTON_TYPE buttonType)
	{
		this.buttonType = buttonType;
		return this;
	}

	/// <summary>
	/// ダイアログ上のメッセージを設定
	/// </summary>
	/// <returns>The message.</returns>
	/// <param name="message">Message.</param>
	public override DialogController SetMessage(string message, int fontSize = 0)
	{
		// Only stores the text; fontSize is not used, and the label is written later in
		// ViewActionWillApper.
		this.message = message;
		return this;
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	/// <param name="args">引数.</param>
	public override DialogController SetData(params object[] args)
	{
		// args[0] is cast directly, so a call without arguments throws IndexOutOfRangeException; a
		// value outside Type1 and Type2 leaves activeLabel and both layouts unchanged.
		displayType = (DisplayType)args[0];

		switch (displayType) {
		case DisplayType.Type1:
			
			UtilComponent.SetActive( objType1, true);
			UtilComponent.SetActive( objType2, false);
			activeLabel = label1;
			break;
		case DisplayType.Type2:
			
			UtilComponent.SetActive( objType1, false);
			UtilComponent.SetActive( objType2, true);
			activeLabel = label2;
			break;
		}

		return this;
	}

	/// <summary>
	/// Android端末のバックボタン処理
	/// </summary>
	public override void OnAndroidBackButton()
	{
		// Type2は保護者コーナーのダイアログが前面に出た際の挙動をさせたくないので、closeのみ
		if(displayType == DisplayType.Type2)
		{
			// Type2 closes through OnCloseButton, which runs cancelAction before the base close.
			OnCloseButton();
			return;
		}

		// キャンセルボタンが表示されている場合は、キャンセルボタンを押して閉じる
		if( cancelButton.gameObject.activeInHierarchy == true ){
			// If the cancel button is not active in the hierarchy, back falls through to the
			// decide button.
			OnCancelButton ();
			return;
		}
		OnDecideButton ();
	}

	public override void OnCloseButton()
	{
		// Runs cancelAction before closing, so closing through this button has the same follow-up
		// as cancel.
		if (cancelAction != null) {
			cancelAction ();
		}
			
		base.OnCloseButton ();
	}
	#endregion
}
