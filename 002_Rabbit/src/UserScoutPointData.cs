/*
 * Reads a user's scout point counts from AppData by fixed keys using direct casts. createDate and
 * updateDate are not assigned and stay null.
 */
using UnityEngine;

public class UserScoutPointData {	

    public UserScoutPointData( AppData appData )
    {
        this.userId = (string)appData["user_id"];
        this.currentCount = (int)appData["current_count"];
        this.totalCount = (int)appData["total_count"];
        this.delFlg = (int)appData["del_flg"];
	}
    //----------------------------------------------------------------
    public string userId { get; private set; }
    public int currentCount { get; private set; }
    public int totalCount { get; private set; }
    public int delFlg { get; private set; }
    public string createDate { get; private set; }
    public string updateDate { get; private set; }
}
