/*
 * Runs the item list dialog. Preparation requests the item list API, stores each returned entry by
 * item id and then marks the view prepared. On appearing, one row is cloned from the template for
 * each master item of type 2, with its stored quantity or 0 when the response lacks that item.
 * Pressing a row's use button posts the item id to the use API; on success the user's mofu status
 * is refreshed, the reward is handed to decideAction, and the dialog closes.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

namespace Rabbit.MofuGame
{
	/// <summary>
	/// モフアイテムリストダイアログ
	/// </summary>
	public class MofuGameItemListDialogController : BaseDialogController
	{
		[SerializeField] MofuGameItemDataView itemDataViewBase;
		[SerializeField] UIGrid grid;
		[SerializeField] UIScrollView scrollView;

		const int TARGET_ITEM_TYPE = 2;
		Dictionary<int, MofuGameItemApiData> itemApiList = new Dictionary<int, MofuGameItemApiData> ();

		public override string Path { get { return "Prefabs/Dialog/MofuGame/MofuGameItemListDialog"; } }

		protected override void ViewActionPrep ()
		{
			var api = new ApiAccess ("event/minigame/mofu/item/list", null, OnApiSuccess, ac => {
				ViewErrorApper ();
			});
			AppMgrs.access.AccessSet (api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
		}

		protected override void ViewActionWillApper ()
		{
			var targetMofuItemList = Cache.mst.EventMofuItem.Values.Where (e => e.ItemType == TARGET_ITEM_TYPE).ToList ();
			foreach (var mEventMofuItem in targetMofuItemList) {

				var itemView = Instantiate (itemDataViewBase, grid.transform);

				var itemId = mEventMofuItem.ItemId;

				int quantity =  (itemApiList.ContainsKey (itemId)) ? itemApiList [itemId].Quantity : 0;

				itemView.Init (mEventMofuItem, quantity);

				// First makes each row report at most one press to this dialog.
				itemView.OnUseItem.First ().Subscribe (OnUseItem);
			}

			grid.Reposition ();
			scrollView.ResetPosition ();
			base.ViewActionWillApper ();
		}

		void OnApiSuccess (ServerAccess access, AppData appData)
		{
			foreach (AppData data in appData["action"]["item_list"]) {
				var apiData = new MofuGameItemApiData (data);

				// Dictionary.Add throws if the response repeats an item_id.
				itemApiList.Add (apiData.ItemId, apiData);
			}
			ViewPreped ();
		}

		void OnUseItem (MstEventMofuItem mEventMofuItem)
		{
			if (IsProcess (false, true, true, true)) {
				return;
			}

			var body = new Dictionary<object,object> () {
				{ "item_id", mEventMofuItem.ItemId },
			};

			var api = new ApiAccess ("event/minigame/mofu/item/use", body, OnSuccessUseItem);

			AppMgrs.access.AccessSet (api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
		}

		void OnSuccessUseItem (ServerAccess access, AppData appData)
		{
			var action = appData ["action"];

			// The status is updated only when the response includes it.
			if (action.ContainsKey ("user_mofu_status") == true) {
				Cache.user.SetUserEventMofuStatus (action ["user_mofu_status"]);
			}
			if (decideAction != null) {
				decideAction (new object[] { new MofuGameCareRewardData (action) });
			}

			Hide ();
		}
	}
}
