/// <summary>
/// Dialog on the bare controller; it only supplies its prefab path.
/// </summary>
public class SampleDialogController : DialogController
{
	#region プロパティ
	/// <summary>
	/// パスを取得
	/// </summary>
	/// <value>The path.</value>
	public override string Path
	{
		get { return "Prefabs/Dialog/Sample/SampleDialog"; }
	}
	#endregion
}
