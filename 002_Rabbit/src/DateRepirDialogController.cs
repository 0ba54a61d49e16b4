/// <summary>
/// A dialog with no behaviour of its own beyond its prefab path.
/// </summary>
public class DateRepirDialogController : BaseDialogController {

	public override string Path { get { return "Prefabs/Dialog/DateRepirDialog"; } }
}
