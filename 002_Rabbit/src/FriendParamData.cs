/*
 * Reads a friend's relation fields (friend flag, status and the last login and update dates) from
 * server data on top of the common user parameters, and lazily supplies a list of brooches.
 */
using System;
using System.Collections.Generic;

public class FriendParamData : UserParamData
{
	private List<UserBroochData> broochList;

	public virtual bool isFriend
	{
		get;
		private set;
	}

	public virtual int friendStatus
	{
		get;
		private set;
	}

	public virtual DateTime lastLoginDate
	{
		get;
		private set;
	}

	public virtual DateTime friendUpdateDate
	{
		get;
		private set;
	}

	public List<UserBroochData> BroochList
	{
		get
		{
			// The list is created on first read, so a getter caller never sees null, even after
			// the setter assigned null.
			if (broochList == null)
			{
				broochList = new List<UserBroochData>();
			}
			return broochList;
		}
		set
		{
			broochList = value;
		}
	}

	public FriendParamData(AppData appData)
		: base(appData)
	{
		// With no data, every property keeps its default: false, 0 and DateTime.MinValue.
		if (this.appData == null || this.appData.IsNull)
		{
			return;
		}
		if (this.appData.ContainsKey("friend_flg"))
		{
			// Only a flag value of exactly 1 marks a friend; any other value gives false.
			isFriend = (int)this.appData["friend_flg"] == 1;
		}
		if (this.appData.ContainsKey("friend_status"))
		{
			friendStatus = this.appData["friend_status"];
		}
		if (this.appData.ContainsKey("last_login_date"))
		{
			lastLoginDate = this.appData["last_login_date"];
		}
		if (this.appData.ContainsKey("friend_update_date"))
		{
			friendUpdateDate = this.appData["friend_update_date"];
		}
	}

	/// <summary>
	/// The setter is private, so this is the only way to change the status after construction; a
	/// subclass that overrides friendStatus ignores it.
	/// </summary>
	public void UpdataFriendStatus(int friendStatus)
	{
		this.friendStatus = friendStatus;
	}
}
