/// <summary>
/// Dialog on the shared base controller; it only supplies its prefab path.
/// </summary>
public class SampleBaseDialogController : BaseDialogController
{
	#region プロパティ
	/// <summary>
	/// パスを取得
	/// </summary>
	/// <value>The path.</value>
	public override string Path
	{
		get { return "Prefabs/Dialog/Sample/SampleBaseDialog"; }
	}
	#endregion
}
