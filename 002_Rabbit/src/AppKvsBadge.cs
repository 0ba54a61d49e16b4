/*
 * Shows a badge for a key only when the server has a date for it that is later than the date
 * stored for it locally in the user SQLite "badge" store, or when no local date exists yet.
 * Turning a badge off stores the current app time for that key.
 */
using UnityEngine;
using System;

public class AppKvsBadge : AppKvsBase
{
    public static class KEY
    {
        public static readonly string HOME = "HOME";
    }

    private AppData serverBadgedate = null;//サーバーから取得したバッジ日付データ

    public AppKvsBadge() : base(UserSqlite.Instance, "badge")
    {
    }
    public bool isBadgeHome { get { return IsBadge(KEY.HOME); } }


    public void UpdateServerBadgeDate(AppData appData) { }

    private bool IsBadge(string key)
    {
        if(serverBadgedate == null)//サーバー上で定義されてなきゃお話にならない
            return false;

        if(!serverBadgedate.ContainsKey(key))
        {
            return false;
        }

        if(!kvsData.ContainsKey(key))//クライアントにデータがないなら表示させる
            return true;

        // A badge turned off at 10:00 comes back once the server date for that key is later than
        // 10:00.
        return (System.DateTime)serverBadgedate[key] > GetDate(key);
    }

    public bool SetBadgeOff(string key)
    {
        return SetDateNow(key);
    }

    /// <summary>データがない場合はDateTime.MinValueを返す</summary>
    private System.DateTime GetDate(string key)
    {
        if(!kvsData.ContainsKey(key))
            return System.DateTime.MinValue;

        return (System.DateTime)kvsData[key];
    }


    private bool SetDateNow(string key)
    {
        return SetString(key, AppDateTime.GetDateTime().ToString(), true);
    }

}
