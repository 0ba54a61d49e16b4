/*
 * Wraps one badge row from server data and resolves its badge type once, at construction.
 */
using System;

public class UserBadgeData
{
	public AppData appData
	{
		get;
		protected set;
	}

	public string badgeUniqueId => (string)appData["badge_unique_id"];

	private int badgeId => appData["badge_id"];

	private int viewFlg => appData["view_flg"];

	public APP_DEFINE.BADGE_TYPE badgeType
	{
		get;
		private set;
	}

	public bool isActive => true;

	public UserBadgeData(AppData appData)
	{
		this.appData = appData;
		// badgeType is computed once here, so a later change to appData does not change it.
		badgeType = (APP_DEFINE.BADGE_TYPE)Enum.ToObject(typeof(APP_DEFINE.BADGE_TYPE), badgeId);
	}
}
