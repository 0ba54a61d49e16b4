/*
 * Pages through the rabitter entries visible at the current time, 15 per page. ViewActionPrep
 * creates the data and view dictionaries before any listing. Each appearance and each more-button
 * tap runs CreateRabitterList. It adds entries up to the current page limit, passes the whole
 * gathered list to dataListView, and repositions the layout in a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RabbiterModalController : ModalController
{
		// 1ページに表示するラビッターのリスト数(変更する場合はプレファブも変更すること)
		private const int PAGE_VIEW_ITEM_COUNT = 15;
		// ラビッターリスト自動調整
		public UITable tbItem;
		public UIGrid gridItem;
		// ラビッターリストスクロールビュー
		public UIScrollView scrollView;
		// ラビッターリスト
		public DataViewListComponent dataListView;
		public GameObject objMoreReadButton;
		// 読み込みラビッター情報
		private IDictionary<int, MstRabitterData> rabitterDatas;
		private IDictionary<int, RabitterDataView> rabitterDataViews;
		// 表示しているリスト数
		private int count = 0;
		// 現在のページ番号
		private int pageNo = 1;
		// 初めての表示
		protected bool isFirst = true;

		protected override void ViewActionPrep ()
		{
				rabitterDatas = new Dictionary<int, MstRabitterData> ();
				rabitterDataViews = new Dictionary<int, RabitterDataView> ();

				ViewPreped ();
		}

		protected override void ViewActionWillApper ()
		{
				base.ViewActionWillApper ();
				// ラビッターリストの作成
				CreateRabitterList ();
	
		}

		/// ラビッターリストの作成
		private void CreateRabitterList ()
		{
				// The read ID is saved only while count is 0, which is the first entry of the
				// first call; later pages never reach this because count is never reset.
				foreach (var r in Cache.mst.GetViewRabitterData(AppDateTime.Now)) {
						// 最初の表示のオブジェクトを一番新しいものにしておく
						if (count == 0) {
								// ラビッター既読ID保存
								Cache.kvsUser.eventRabitterReadId = r.rabitterId;
						}
						// The limit is 15 × pageNo. Page 1 stops at 15. After OnMoreRabitter,
						// pageNo is 2 and the loop starts from the top again: the first 15 are
						// already held, so they are skipped without counting, and adding goes on
						// until count reaches 30.
						if (PAGE_VIEW_ITEM_COUNT * pageNo <= count) {
								break;
						}
						if (!rabitterDatas.ContainsKey (r.rabitterId)) {
								rabitterDatas.Add (r.rabitterId, r);
								count++;
						}
				}
				// The argument is true once every visible entry is loaded. For example, with 20
				// entries, 15 loaded keeps the button shown and 20 loaded hides it.
				CheckMoreRabitterButton (Cache.mst.GetViewRabitterData(AppDateTime.Now).Count <= rabitterDatas.Count);
				// ラビッターリストの表示
				dataListView.InitSetting (PREFAB_PATH.PARTS.RABITTER.RABITTER_DATA_VIEW, CreateRabitterDataView, gridItem);
				// The whole accumulated list is passed again, not just the new page.
				// ラビッターリストの作成
				dataListView.InitData (new List<MstRabitterData> (rabitterDatas.Values));
				StartCoroutine (WaitCreateRabitter ());
	
		}

		/// ラビッターリストデータの作成
		private void CreateRabitterDataView (PrefabBehaviour prefabComponent, object data)
		{
				var rabitterData = data as MstRabitterData;
				var rabitterDataView = prefabComponent as RabitterDataView;
				rabitterDataView.Init (rabitterData);
				rabitterDataView.ViewWillApper ();
		}


		/// <summary>
		/// Repositions the table, waits a frame, and resets the scroll only on the first listing,
		/// so later pages keep the user's scroll position.
		/// </summary>
		protected IEnumerator WaitCreateRabitter ()
		{
				tbItem.Reposition ();
				yield return null;
				if (isFirst) {
						isFirst = false;
						scrollView.ResetPosition ();
						yield return null;
				}
				yield return null;
		}

		/// Twitter連携
		public void OnTwitterLink ()
		{
				Application.OpenURL (MST_CONFING.TWITTER_EVENT_URL);
		}

		/// ラビッターを連続で取得
		public void OnMoreRabitter ()
		{
				pageNo++;
				CreateRabitterList ();
		}

		/// 更に取得表示
		private void CheckMoreRabitterButton (bool isShow)
		{
				// The argument's meaning is inverted here: true hides the more button and false
				// shows it.
				UtilComponent.SetActive (objMoreReadButton, !isShow);
		}

}
