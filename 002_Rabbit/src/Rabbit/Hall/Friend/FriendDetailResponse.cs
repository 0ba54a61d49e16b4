/*
 * Reads the response's action node into an avatar set, a friend status number and a new flag. The
 * new flag is true only when the raw value is 1.
 */
namespace Rabbit.Hall.Friend {
	using Preview;

	public class FriendDetailResponse {
		private AvatarSet _avatarSet;
		private int _friendStatus;
		private int _newFlg;

		public FriendDetailResponse(AppData response) {
			var action = response["action"];

			_avatarSet = new AvatarSet(action["avatar_set"]);
			_friendStatus = (int)action["friend_status"];
			_newFlg = (int)action["new_flg"];
		}

		public AvatarSet AvatarSet => _avatarSet;

		public int FriendStatus => _friendStatus;

		public bool NewFlg => _newFlg == 1;
	}
}
