/// <summary>
/// Options for the part-select panel with the PART_SELECT id: no back button, closable, and
/// reachable again from the file download screen; neither constructor adds anything to the base.
/// </summary>
public class PartSelectPanelDisplayOption : PanelDisplayOption
{
	public PartSelectPanelDisplayOption()
	{
	}

	public PartSelectPanelDisplayOption(AppData param) : base(param)
	{
	}

	#region デフォルト項目

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get
		{
			return APP_DEFINE.PANEL_ID.PART_SELECT;
		}
	}

	// 戻るボタンの表示制御
	public override bool ActiveBackButton
	{
		get
		{
			return false;
		}
	}

	// ファイルダウンロード画面からもどれるようにしておく
	public override bool CanBackFromFileDownload
	{
		get
		{
			return true;
		}
	}

	// ×ボタンを押した際の動作。falseならインタラクション無効。
	// ※バックボタンでの動作を無効にしているわけではないので注意。
	public override bool IsClosable
	{
		get
		{
			return true;
		}
	}

	#endregion デフォルト項目
}
