/*
 * Decides whether each notification badge is lit by comparing two date maps keyed by badge key.
 * The on-dates come in through InitializeBadgeOnDateValues, and the off-dates are read once from
 * UserSqlite. A badge counts as on when it has an on-date and either no off-date or an off-date
 * earlier than the on-date. The public flags combine single keys, so each footer and guild flag is
 * on when any of its keys is on. Until InitializeBadgeOnDateValues has accepted a map, every flag
 * reads false and SetOff only returns true.
 */
using System;
using System.Collections.Generic;
public static class AppBadge
{
	/// <summary>
	/// On-dates handed in from outside; stays null until InitializeBadgeOnDateValues receives a
	/// map.
	/// </summary>
	private static AppData appBadgeOnDateAppDatas;
    private static TreeData _appBadgeOffDateAppDatas;
    private static TreeData appBadgeOffDateAppDatas
    {
        get
        {
            // Loaded lazily and cached: the stored record is read on first access only, and
            // anything that is not a map is replaced by TreeData.Map.
            if (_appBadgeOffDateAppDatas != null) { return _appBadgeOffDateAppDatas; }
            AppData data = UserSqlite.Instance.GetRecordByKey( string.Empty );
            _appBadgeOffDateAppDatas = new TreeData( data );
            if ( _appBadgeOffDateAppDatas.IsMap == false ) { _appBadgeOffDateAppDatas = TreeData.Map; }
            return _appBadgeOffDateAppDatas;
        }
        set { _appBadgeOffDateAppDatas = value; }
    }
    
    private static bool isBadgeCardSummonBookNormal
    {
        get { return GetIsBadgeOn( "401" ); }
    }

    public static bool isBadgeCardSummonBookEvent
    {
        get { return GetIsBadgeOn( "402" ); }
    }

    public static bool isBadgeCardSummonBook
    {
        get { return isBadgeCardSummonBookNormal || isBadgeCardSummonBookEvent; }
    }

    public static bool isBadgeFooterCard
    {
        get { return isBadgeCardSummonBook; }
    }

    private static bool isBadgePostGift
    {
        get { return GetIsBadgeOn( "101" ); }
    }

    public static bool isBadgePostMessage
    {
        get { return GetIsBadgeOn( "102" ); }
    }

    public static bool isBadgeFooterPost
    {
        get { return isBadgePostGift || isBadgePostMessage; }
    }

    public static bool isBadgeGuild
    {
        get { return isBadgeGuildBbs || isBadgeGuildPetition; }
    }

    public static bool isBadgeGuildBbs
    {
        get { return GetIsBadgeOn( "202" ); }
    }

    public static bool isBadgeGuildPetition
    {
        get { return GetIsBadgeOn( "201" ); }
    }

    public static bool SetOff(string key)
    {
        if (appBadgeOnDateAppDatas == null) { return true; }
        if (!appBadgeOnDateAppDatas.ContainsKey(key)) { return true; }

        // Works on a copy of the off map and writes this key's current on-date as its off-date.
        // Equal dates make GetIsBadgeOn report off, because it needs the off-date to be strictly
        // earlier.
        TreeData temp = new TreeData(appBadgeOffDateAppDatas);
        temp[key] = (TreeData)(string)appBadgeOnDateAppDatas[key];

        return UpdateBadgeOffData(temp);
    }

    private static bool GetIsBadgeOn(string key)
    {
        if (appBadgeOnDateAppDatas == null) { return false; }
        if (!appBadgeOnDateAppDatas.ContainsKey(key)) { return false; }
        if (!appBadgeOffDateAppDatas.ContainsKey(key)) { return true; }
        // Example: on-date 12:00 with off-date 10:00 gives true; an off-date of 12:00 or later
        // gives false.
        return (DateTime)appBadgeOffDateAppDatas[key] < (DateTime)appBadgeOnDateAppDatas[key];
    }

    private static bool UpdateBadgeOffData( TreeData appData )
    {
        if (appData == null || !appData.IsMap) { return false; }
        IDictionary<string,string> data = new Dictionary<string, string>();
        foreach (KeyValuePair<object, object> kvp in appData)
        {
            data.Add(kvp.Key.ToString(), (string)(kvp.Value as AppData));
        }
		return false;
	}

	public static void InitializeBadgeOnDateValues(AppData serverBadgeOnDate)
	{
		// A non-map argument is ignored, which leaves any earlier on-date map in place.
		if (!serverBadgeOnDate.IsMap) { return; }
		appBadgeOnDateAppDatas = serverBadgeOnDate;
		AppDataDump.DumpData(appBadgeOnDateAppDatas, "appBadgeOnDateAppDatas");
		// Reading the off map for this dump also triggers its first load.
		AppDataDump.DumpData(appBadgeOffDateAppDatas, "appBadgeOffDateAppDatas");
	}
}
