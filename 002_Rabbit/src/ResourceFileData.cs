/// <summary>
/// リソースファイルデータ
/// </summary>
public class ResourceFileData
{
	/// <summary>
	/// Download file entry read in the constructor; every key is required.
	/// </summary>
	public ResourceFileData(AppData appData)
	{
		this.fileName = (string)appData["file_name"];
		// file_type is cast straight to the enum without range checks, so unknown values pass
		// through as unnamed members.
		this.resourceType = (APP_DEFINE.FILE.RESOURCE_TYPE)((int)appData["file_type"]);
		this.md5Value = (string)appData["md5_value"];
		this.dlPoint = (int)appData["dl_point"];
		// Only exactly 1 means required; 2 or any other value reads as false.
		this.isDLMust = ((int)appData["is_dl_must"]) == 1;
		this.fileSize = (int)appData["file_size"];
	}

	/// <summary>
	/// ファイル名
	/// </summary>
	public string fileName {get;private set;}

	/// <summary>
	/// リソースタイプ
	/// </summary>
	public APP_DEFINE.FILE.RESOURCE_TYPE resourceType {get;private set;}

	/// <summary>
	/// MD5値
	/// </summary>
	public string md5Value {get;private set;}

	/// <summary>
	/// ダウンロードポイント
	/// </summary>
	public int dlPoint {get;private set;}

	/// <summary>
	/// ダウンロード必須フラグ
	/// </summary>
	public bool isDLMust{get;private set;}

	/// <summary>
	/// ファイルサイズ
	/// </summary>
	public int fileSize{get;private set;}

}
