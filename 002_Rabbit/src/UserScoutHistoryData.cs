/*
 * Reads one scout history record from AppData by fixed keys using direct casts. createDate and
 * updateDate are never assigned by the constructor and stay null.
 */
using UnityEngine;

public class UserScoutHistoryData {	

    public UserScoutHistoryData( AppData appData )
    {
        this.scoutHistoryId = (string)appData["scout_history_id"];
        this.userId = (string)appData["user_id"];
        this.charaId = (int)appData["chara_id"];
        this.scoutId = (int)appData["scout_id"];
        // pickup_flg and del_flg are kept as raw integers; nothing here turns them into booleans.
        this.pickupFlg = (int)appData["pickup_flg"];
        this.scoutPoint = (int)appData["scout_point"];
        this.delFlg = (int)appData["del_flg"];
	}
    //----------------------------------------------------------------
    public string scoutHistoryId { get; private set; }
    public string userId { get; private set; }
    public int charaId { get; private set; }
    public int scoutId { get; private set; }
    public int pickupFlg { get; private set; }
    public int scoutPoint { get; private set; }
    public int delFlg { get; private set; }
    public string createDate { get; private set; }
    public string updateDate { get; private set; }
}
