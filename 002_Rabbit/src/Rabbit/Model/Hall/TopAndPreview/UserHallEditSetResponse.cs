/*
 * Parses the server reply to saving a hall slot: the update time, the slot name and the owned
 * avatar item info. It also reads, when present, the per-profile wear info and a yell notification
 * time.
 */
using System;
using System.Collections.Generic;

namespace Rabbit.Model.Hall.TopAndPreview
{
	public class UserHallEditSetResponse
	{
		private readonly DateTime _updateDate;
		private readonly string _slotName;
		/// <summary>
		/// 所持アバターアイテム情報
		/// </summary>
		private readonly List<UserHallTopIndexResponse.UserAvatarItemInfo> _userAvatarItemInfo = new List<UserHallTopIndexResponse.UserAvatarItemInfo>();
		/// <summary>
		/// プロフィール情報ごとの適用中アバターアイテム情報
		/// </summary>
		private readonly List<CharaWearInfoResponse> _charaWearInfo = new List<CharaWearInfoResponse>();
		/// <summary>
		/// DateTime.MinValue marks a reply that had no notify_yell_date.
		/// </summary>
		private readonly DateTime _fireDate;


		public UserHallEditSetResponse(AppData appData)
		{
			_updateDate = (DateTime)appData["action"]["update_date"];
			_slotName = (string)appData["action"]["name"];
			// update_date, name and user_avatar_item_info are read with no check, while the two
			// keys after them are checked with ContainsKey first.
			foreach (AppData e in appData["action"]["user_avatar_item_info"])
			{
				_userAvatarItemInfo.Add(new UserHallTopIndexResponse.UserAvatarItemInfo(e));
			}
			// When chara_wear_info is absent, CharaWearInfo stays an empty list, not null.
			if (appData["action"].ContainsKey("chara_wear_info"))
			{
				foreach (AppData e in appData["action"]["chara_wear_info"])
				{
					_charaWearInfo.Add(new CharaWearInfoResponse(e));
				}
			}
			_fireDate = appData["action"].ContainsKey("notify_yell_date")
			    ? (DateTime)appData["action"]["notify_yell_date"]
			    : DateTime.MinValue;
		}

		public DateTime UpdateDate
		{
			get { return _updateDate; }
		}

		public string SlotName
		{
			get { return _slotName; }
		}

		public List<UserHallTopIndexResponse.UserAvatarItemInfo> UserAvatarItemInfo
		{
			get { return _userAvatarItemInfo; }
		}
		
		public List<CharaWearInfoResponse> CharaWearInfo
		{
			get { return _charaWearInfo; }
		}

		public DateTime FireDate
		{
			get { return _fireDate; }
		}
	}
}
