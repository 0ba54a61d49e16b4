/*
 * Parses the ornament fetch reply. It builds one UserAvatarItemData for each entry of
 * "user_avatar_item_info" in reply order, and reads the ornament cap from "user_hall_status".
 */
using System.Collections.Generic;

namespace Rabbit.Model.Hall.Ornament {
	public class UserOrnamentIndexResponse {
		private readonly int _userItemMaxCount;
		private readonly List<UserAvatarItemData> _userAvatarItem = new List<UserAvatarItemData>();

		public UserOrnamentIndexResponse(AppData response) {
			_userAvatarItem = new List<UserAvatarItemData>();
			// Any entry whose item id is missing from the master cache throws, which stops the
			// whole parse.
			foreach (AppData aappData in response["action"]["user_avatar_item_info"]) {
				_userAvatarItem.Add(new UserAvatarItemData(aappData));
			}

			_userItemMaxCount = (int) response["action"]["user_hall_status"]["ornament_max"];
		}

		public List<UserAvatarItemData> UserAvatarItems => _userAvatarItem;

		public int UserItemMaxCount => _userItemMaxCount;
	}
}
