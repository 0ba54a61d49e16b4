/// <summary>
/// シナリオシーズンマスタデータ
/// </summary>
public class MstScenarioPartData
{
	/// <summary>
	/// Copies the part columns once; the part_color JSON text is kept unparsed and parsed only when
	/// a color is read.
	/// </summary>
	public MstScenarioPartData(AppData appData)
	{
		this.appData = appData;

		this.partId = (int)appData["part_id"];
		this.partNo = (int)appData["part_no"];
		this.partName = (string)appData["part_name"];
		this.partColorJson = (string)appData["part_color"];
 
		// Any nonzero part_item_flg makes isPartItem true.
		this.isPartItem = ((int)appData["part_item_flg"] == 0) ? false : true;
		this.partType = (int)appData["part_type"];
	}

	/// <summary>
	/// JSON展開したデータ
	/// </summary>
	public AppData appData { get; protected set; }
	public int partId { get; private set; }
	public int partNo { get; private set; }
	public string partName { get; private set; }
	string partColorJson { get; set; }
	public AppData partColorData {
		get {
			// Parses partColorJson again on every read and returns a new AppData. mainCol and
			// subCol each read it twice, once for the key check and once for the lookup.
			AppData result = MiniJsonData.Deserialize(this.partColorJson);
			return result;
		}
	}
	public UnityEngine.Color mainCol {
		get {
			// Falls back to grey when the JSON has no main key. Otherwise, for example,
			// {"main":{"r":255,"g":128,"b":0}} passes 255, 128 and 0 to Util.ConvertColor.
			if (!this.partColorData.ContainsKey("main")) {
				return UnityEngine.Color.grey;
			}
			AppData colorData = this.partColorData["main"];
			return Util.ConvertColor((int)colorData["r"], (int)colorData["g"], (int)colorData["b"]);
		}
	}
	
	public UnityEngine.Color subCol {
		get {
			// Works like mainCol for the sub key, with black as the fallback.
			if (!this.partColorData.ContainsKey("sub")) {
				return UnityEngine.Color.black;
			}
			AppData colorData = this.partColorData["sub"];
			return Util.ConvertColor((int)colorData["r"], (int)colorData["g"], (int)colorData["b"]);
		}
	}

    public bool isPartItem { get; private set; }
    public int partType { get; private set; }

    /// <summary>
    /// 現在のシナリオパートが開催中ならtrue
    /// </summary>
    public bool IsValidChapterData()
    {
        // A part is open when any of its chapters in Cache.mst.scenarioChapter reports
        // IsValidStoryData, so the check walks from parts to chapters to stories; a part with no
        // chapters returns false.
        foreach (var mstScenarioChapter in Cache.mst.scenarioChapter)
        {
            if (mstScenarioChapter.Value.partId != this.partId)
            {
                continue;
            }
			if (mstScenarioChapter.Value.IsValidStoryData())
			{
				return true;
			}
        }
        return false;
    }
}
