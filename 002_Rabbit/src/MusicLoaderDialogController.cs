/// <summary>
/// A dialog at the MusicLoaderDialog prefab path that ignores the Android back button.
/// </summary>
public class MusicLoaderDialogController : BaseDialogController
{
	public override string Path
	{
		get
		{
			return "Prefabs/Dialog/Music/MusicLoaderDialog";
		}
	}

	public override void OnAndroidBackButton()
	{
	}
}
