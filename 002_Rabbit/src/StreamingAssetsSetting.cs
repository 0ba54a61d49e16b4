/// <summary>
/// Lists StreamingAssets files that CopyPresetFilesCoroutine copies when they are missing:
/// FILE_PATHS into the temp folder and DB_FILE_PATHS into the save folder.
/// </summary>
public static class StreamingAssetsSetting
{
	// StreamingAssetsからコピーするファイル
	public static string[] FILE_PATHS = { 
        "cri_acb/LOGO_VOICE.acb",
        "cri_acb/SE_01.acb",
        "cri_acf/RabbitAcf.acf",
        "cri_acb/BGM_TITLE.acb"
    };
    public static string[] DB_FILE_PATHS = { 
        "db/local.db",
        "db/user.db",
        "db/system.db",
    };
}
