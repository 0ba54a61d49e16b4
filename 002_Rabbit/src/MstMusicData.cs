/// <summary>
/// 楽曲データ：
/// </summary>
public class MstMusicData
{
	/// <summary>
	/// Only stores the record; each property below reads and casts its key on every access, so a
	/// missing key shows up at the first read.
	/// </summary>
	public MstMusicData(AppData appData)
	{
		this.appData = appData;
	}

	public AppData appData
	{
		get;
		protected set;
	}

	public int music_id { get { return (int)this.appData["music_id"]; } }
	public string name { get { return (string)this.appData["name"]; } }
	public string record_jacket { get { return (string)this.appData["record_jacket"]; } }
	public string file_path { get { return (string)this.appData["file_path"]; } }
	public int team_id { get { return (int)this.appData["team_id"]; } }
	public int label_id { get { return (int)this.appData["label_id"]; } }
	public int production_id { get { return (int)this.appData["production_id"]; } }

	/// <summary>
	/// 該当楽曲の普通のmp3ファイル名を取得
	/// </summary>
	public string GetMp3FileName()
	{
		// Formats music_id into APP_DEFINE.FILE.FORMAT_AUDIO_NAME, so the name depends only on
		// music_id and that format.
		return string.Format(APP_DEFINE.FILE.FORMAT_AUDIO_NAME, music_id);
	}
	
	/// <summary>
	/// 該当楽曲の短いmp3ファイル名を取得
	/// </summary>
	public string GetShortMp3FileName()
	{
		// Works like GetMp3FileName but uses the short-audio format with the same music_id.
		return string.Format(APP_DEFINE.FILE.FORMAT_SHORT_AUDIO_NAME, music_id);
	}
}
