/*
 * Wraps each entry of the action node's item_data list in an ItemDataResponse, in server order. An
 * empty list gives an empty ItemData.
 */
namespace Rabbit.Hall.Friend {
	using System.Collections.Generic;

	public class FriendLikeResponse {
		private readonly List<ItemDataResponse> _itemData = new List<ItemDataResponse>();

		public FriendLikeResponse(AppData response) {
			var action = response["action"];
			foreach (AppData e in action["item_data"]) {
				_itemData.Add(new ItemDataResponse(e));
			}
		}

		public List<ItemDataResponse> ItemData => _itemData;
	}
}
