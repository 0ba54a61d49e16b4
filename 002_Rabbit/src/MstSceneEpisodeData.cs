/// <summary>
/// マスタデータScene-Episodeに関するデータクラス
/// </summary>
public class MstSceneEpisodeData
{
	/// <summary>シーンエピソードID</summary>
	public int sceneEpisodeId { get; private set; }
	/// <summary>シーケンス番号</summary>
	public int sequenceNo { get; private set; }
	/// <summary>キャラクタアイコンID</summary>
	public int charaIconId { get; private set; }
	/// <summary>アイコンファイル名</summary>
	public string iconFileName { get; private set; }
	/// <summary>キャラクタアイコンタイプ</summary>
	public int charaIconType { get; private set; }
	/// <summary>スタンプ表示ID</summary>
	public int stmpId { get; private set; }
	/// <summary>メッセージ</summary>
	public string message { get; private set; }
	/// <summary>選択タイプ</summary>
	public string selectType { get; private set; }
	/// <summary>選択肢１文言</summary>
	public string select1Param { get; private set; }
	/// <summary>選択肢１選択時NEXTシーケンス番号</summary>
	public int select1NextSequenceNo { get; private set; }
	/// <summary>選択肢２文言</summary>
	public string select2Param { get; private set; }
	/// <summary>選択肢２選択時NEXTシーケンス番号</summary>
	public int select2NextSequenceNo { get; private set; }
	/// <summary>選択肢３文言</summary>
	public string select3Param { get; private set; }
	/// <summary>選択肢３選択時NEXTシーケンス番号</summary>
	public int select3NextSequenceNo { get; private set; }
	/// <summary>選択肢なし時メッセージ送り先</summary>
	public int nextSequneceNo { get; private set; }


	/// <summary>
	/// Steps link to each other by sequence number. Each of the three choices and the no-choice
	/// case carries its own target, so the order of rows does not decide what comes next.
	/// </summary>
	public MstSceneEpisodeData(AppData appData)
	{
		// Dumps the whole row to the development log before reading it, on every construction.
		AppDataDump.DumpData(appData, null, AppDebug.LogType.Devlop);
		sceneEpisodeId = (int)appData["scene_episode_id"];
		sequenceNo = (int)appData["sequence_no"];
		charaIconId = (int)appData["chara_icon_id"];
		// Some property names differ from their column keys (chara_icon_file_name, stamp_id,
		// next_sequence_no), so search by key when tracing a column.
		iconFileName = (string)appData["chara_icon_file_name"];
		charaIconType = (int)appData["chara_icon_type"];
		stmpId = (int)appData["stamp_id"];
		message = (string)appData["message"];
		// select_type is kept as a raw string; this class does not interpret it.
		selectType = (string)appData["select_type"];
		select1Param = (string)appData["select1_param"];
		select1NextSequenceNo = (int)appData["select1_next_sequence_no"];
		select2Param = (string)appData["select2_param"];
		select2NextSequenceNo = (int)appData["select2_next_sequence_no"];
		select3Param = (string)appData["select3_param"];
		select3NextSequenceNo = (int)appData["select3_next_sequence_no"];
		nextSequneceNo = (int)appData["next_sequence_no"];
	}

}
