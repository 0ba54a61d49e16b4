/*
 * Holds one master row of an appeal event: its ids, its combo multiplier and the all-clear reward
 * list decoded from JSON text. The row is parsed in the constructor, so each scalar key must exist
 * with the expected type.
 */
using System.Collections.Generic;

/// <summary>
/// エモイベントデータマスター.
/// </summary>
public class MstEventAppealData
{
	public MstEventAppealData( AppData appData )
	{
		this.appData = appData;

		appealEventId = (int)appData["appeal_event_id"];
		eventId = (int)appData["event_id"];
		comboMagnification = (int)appData["combo_magnification"];

        // Accepts a JSON array or object of rewards, using object values in enumeration order.
        // Other JSON kinds, or null or empty text, leave the list empty, and unlike mission
        // rewards no story entry is appended.
        string jsonText = (string)appData["all_clear_reward"];
        allClearReward = new List<AppealEventRewardApiData>();
        if( !string.IsNullOrEmpty( jsonText ) ) {
            AppData rewardData = MiniJsonData.Deserialize(jsonText);
            if(rewardData.IsArray) {
                foreach (AppData item in rewardData) {
                    AppealEventRewardApiData rewardApiData = new AppealEventRewardApiData(item, null);
                    allClearReward.Add(rewardApiData);
                }
            }
            else if(rewardData.IsMap) {
                foreach (KeyValuePair<object, object> entry in rewardData) {
                    AppData item = entry.Value as AppData;
                    AppealEventRewardApiData rewardApiData = new AppealEventRewardApiData(item, null);
                    allClearReward.Add(rewardApiData);
                }
            }
            else {
                allClearReward.Clear();
            }
        }
	}

	#region Property
	public AppData appData { get; protected set; }					//!< JSONデータ
	public int appealEventId { get; private set; }					//!< エモイベントID
	public int eventId { get; private set; }						//!< イベントID
	public int comboMagnification{ get; private set; }				//!< コンボ倍率
	public List<AppealEventRewardApiData> allClearReward { get; private set; }		//!< 全員クリア報酬
	#endregion
}
