/*
 * Lets the player enter text and optionally copy a code to the clipboard. SetData sets the
 * keyboard type, an optional starting text given as a string or an int, and the code. The decide
 * button passes the input label text to decideAction and hides the dialog.
 */
using UnityEngine;

/// <summary>
/// テキスト入力ダイアログ
/// </summary>
public class TextInputDialogController : BaseDialogController
{
	#region SerializeField
	[Space]
	public UIInput uiInput;
    public UILabel lblInputText;        //クリップボードコピーの指示を表示
    public BoxCollider myCodeBoxCollider;
    #endregion

    #region プロパティ
    /// <summary>
    /// パスを取得
    /// </summary>
    /// <value>The path.</value>
    public override string Path
	{
		get { return "Prefabs/Dialog/TextInputDialog"; }
	}
    #endregion

    #region インスタンス変数
    private string myCode = string.Empty;
    #endregion

    #region メソッド
    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <param name="args">引数.</param>
    public override DialogController SetData(params object[] args)
	{
		uiInput.keyboardType = GetArgs<UIInput.KeyboardType>( 0, args );

		// Argument 1 is optional; any type other than string or int is ignored.
		if( 1 < args.Length )
		{
			//引数の型により処理を分ける
			if( args[ 1 ] is string )
			{
				UtilComponent.SetLabel( uiInput.label, ( string )args[ 1 ] );
			}
			
			if( args[ 1 ] is int )
			{
                UtilComponent.SetLabel( uiInput.label, ((int)args[ 1 ]).ToString() );
			}
		}

        myCode = GetArgs<string>(2, args);
        // The copy area is tappable only when a code was given.
        myCodeBoxCollider.enabled = !string.IsNullOrEmpty(myCode);

        return this;
	}

    // クリップボードにコピー
    public void ClipboardCopy()
    {
        // Without a code nothing is copied and no message is shown.
        if(string.IsNullOrEmpty(myCode) == true)
        {
            return;
        }
        Syrobex.CopyToClipboard.SetCopyToClipboard(myCode);

        //コピー完了メッセージを表示
        DialogManager.Show<MessageDialogController>(false)
			.SetMessage(string.Format(MST_MESSAGE.FRIEND.FRIEND_CLIPBOARD_SUCCESS, myCode));
    }

	public override void OnDecideButton() 
	{
		// 表示中でなければ何もしない
		if (!IsShowing) {
			return;
		}

		if (decideAction != null) {
			
			decideAction (uiInput.label.text);
		}

		this.Hide ();
	}
	#endregion
}
