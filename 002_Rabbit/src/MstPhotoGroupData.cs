/// <summary>
/// 写真グループデータ
/// </summary>
public class MstPhotoGroupData
{
	public AppData appData { get; private set; }

	public int photoGroupId { get; private set; }
	public string name { get; private set; }
	public APP_DEFINE.PHOTO_GALLERY.DISPLAY_TYPE photoType { get; private set; }
	public int sortId { get; private set; }

	/// <summary>
	/// Columns are copied once at construction, so a missing key fails here.
	/// </summary>
	public MstPhotoGroupData(AppData appData)
	{
		this.appData = appData;

		this.photoGroupId = (int)appData["photo_group_id"];
		this.name = (string)appData["name"];
		this.sortId = (int)appData["sort_id"];
		// The integer type column is converted to the DISPLAY_TYPE enum here, so photoType is
		// already typed for callers.
		this.photoType = UtilComponent.ConvertEnumVaule<APP_DEFINE.PHOTO_GALLERY.DISPLAY_TYPE>((int)appData["type"]);
	}
}
