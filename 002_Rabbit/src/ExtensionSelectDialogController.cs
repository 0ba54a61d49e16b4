/// <summary>
/// 上限拡張の種類選択ダイアログ: each button passes its APP_DEFINE.SHOP.TRANSITION_TYPE to the
/// decide action (args[0]).
/// </summary>
public class ExtensionSelectDialogController : BaseDialogController
{
	public override string Path
	{
		// Resource path of the dialog prefab.
		get { return "Prefabs/Dialog/ExtensionSelectDialog"; }
	}

	// アイドル格納
	public void OnExtensionIdol()
	{
		Select(APP_DEFINE.SHOP.TRANSITION_TYPE.EXTENSION_IDOL);
	}

	// 素材ストレージ
	public void OnExtensionMaterialStorage()
	{
		Select(APP_DEFINE.SHOP.TRANSITION_TYPE.EXTENSION_MATERIAL_STORAGE);
	}

	// 所持メンバーストレージ
	public void OnExpandMemberStorage()
	{
		Select(APP_DEFINE.SHOP.TRANSITION_TYPE.EXPAND_MEMBER_STORAGE);
	}

	// オーナメント
	public void OnOrnament()
	{
		Select(APP_DEFINE.SHOP.TRANSITION_TYPE.ORNAMENT);
	}

	/// <summary>
	/// Does nothing unless IsShowing is true. Otherwise it plays the done sound, passes the type to
	/// decideAction if one is set, and hides the dialog even when none is set.
	/// </summary>
	private void Select(APP_DEFINE.SHOP.TRANSITION_TYPE type)
	{
		if (!IsShowing) return;
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		if (null != decideAction)
		{
			decideAction(type);
		}
		Hide();
	}
}
