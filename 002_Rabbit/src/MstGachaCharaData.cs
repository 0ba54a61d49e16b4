/// <summary>
/// Exposes one gacha character row through getters that read appData on each access. isSecret is
/// true when secret_flg is above zero. gachaId reads the gacha_chara_data_id column.
/// </summary>
public class MstGachaCharaData
{
	/// <summary>
	/// APIレスポンスデータ
	/// </summary>
	public AppData appData { get; protected set; }

	public int gachaCharaDataId { get { return (int)appData["gacha_chara_data_unique_id"]; } }
	public int gachaId	  	{ get { return (int)appData["gacha_chara_data_id"]; } }
	public int charaId	  	{ get { return (int)appData["chara_id"]; } }
	public int lv          { get { return (int)appData["lv"]; } }
	public int ratio		{ get { return (int)appData["ratio"]; } }
	public bool isSecret		{ get { return ((int)appData["secret_flg"]) > 0; } }
	public int openBroochFrameCount { get { return (int)appData["open_brooch_frame_count"]; } }

	public MstGachaCharaData(AppData appData)
	{
		this.appData = appData;
	}
}
