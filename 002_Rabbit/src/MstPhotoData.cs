/// <summary>
/// 写真データ
/// </summary>
public class MstPhotoData
{
	public AppData appData { get; private set; }

	public int photoId { get; private set; }
	public int storyId { get; private set; }
	public int photoGroupId { get; private set; }
	public string photoName { get; private set; }
	public int sortId { get; private set; }
	public string photoImageNameS { get; private set; }
	public string photoImageNameFull { get; private set; }


	/// <summary>
	/// Every column is copied once here, so a missing key fails construction rather than a later
	/// read.
	/// </summary>
	public MstPhotoData(AppData appData)
	{
		this.appData = appData;

		// appData is assigned first because the reads below go through this.appData.
		this.photoId = (int)this.appData["photo_id"];
		this.storyId = (int)this.appData["story_id"];
		this.photoGroupId = (int)this.appData["photo_group_id"];
		this.photoName = (string)this.appData["photo_name"];
		this.sortId = (int)this.appData["sort_id"];
		this.photoImageNameS = (string)this.appData["photo_img_name_s"];
		// Both image-name columns are kept as raw strings; no path or URL is built here.
		this.photoImageNameFull = (string)this.appData["photo_img_name_full"];
	}
}
