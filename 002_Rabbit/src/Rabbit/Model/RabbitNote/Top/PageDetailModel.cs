/*
 * Builds the data for one note page. ChangeCharaProfileId sets the page title from the character's
 * master profile. ChangeBoardId reads every displayable grid of a board from master data, checks
 * each one against the cleared ids in the API data, and publishes one LessonGridStatusGroupData
 * per lesson and status group. Each entry carries the cleared count for its group and whether the
 * lesson's whole main route is cleared; LessonGridModel later turns these entries into cells.
 */
using System.Collections.Generic;
using System.Linq;
using Rabbit.Data.RabbitNote;
using UniRx;
using UnityEngine;

namespace Rabbit.Model.RabbitNote.Top
{
	/// <summary>
	/// リアバニうれP・育成ノートページクラス.
	/// </summary>
	public class PageDetailModel : IPageDetailModel
	{
		private ReactiveProperty<List<LessonGridStatusGroupData>> _lessonGridStatusGroupList;
		private ReactiveProperty<string> _noteTitle;

		private RabbitNoteTopApiData apiData;

		public PageDetailModel (RabbitNoteTopApiData apiData)
		{
			this.apiData = apiData;
			_lessonGridStatusGroupList = new ReactiveProperty<List<LessonGridStatusGroupData>> ();
			_noteTitle = new ReactiveProperty<string> ();
		}

		public ReactiveProperty<List<LessonGridStatusGroupData>> LessonGridStatusGroupList {
			get { return _lessonGridStatusGroupList; }
		}

		public ReactiveProperty<string> NoteTitle {
			get { return _noteTitle; }
		}

		/// <summary>
		/// キャラクタのプロフィールIDを変更する.
		/// </summary>
		/// <param name="charaProfileId">Chara profile identifier.</param>
		public void ChangeCharaProfileId (int charaProfileId)
		{
			// Single throws unless exactly one master profile has this id.
			var data = Cache.mst.charaProfile
				.Single (mst => mst.Value.charaProfileId.Equals (charaProfileId)).Value;

			_noteTitle.Value = string.Format (MST_MESSAGE.RABBIT_NOTE.FORMAT_NOTE_TITLE, data.name);
		}

		/// <summary>
		/// 表示するボードIDを変更する.
		/// </summary>
		/// <param name="boardId">Board identifier.</param>
		public void ChangeBoardId (int boardId)
		{
			// ジャンプ世界.1であれば、mst_growth_board_gridからboard_idが1のデータをすべて取得.
			var dataList = Cache.mst.growthBoardGridData
				.Where (mst => mst.Value.board_id.Equals (boardId))
				.ToList ();

			// lesson_id単位でリストを変換する.
			var lessonDictionary = new Dictionary<int, List<MstGrowthBoardGridData>> ();
			foreach (var kvp in dataList) {
				// Grids whose display start date is still in the future are dropped here, so they
				// count toward neither totals nor cleared numbers.
				if (kvp.Value.display_start_date > AppDateTime.Now) {
					// 表示開始日 > 現在時刻ならデータ作らない
					continue;
				}

				if (!lessonDictionary.ContainsKey (kvp.Value.lesson_id)) {
					lessonDictionary.Add (kvp.Value.lesson_id, new List<MstGrowthBoardGridData> ());
				}

				lessonDictionary [kvp.Value.lesson_id].Add (kvp.Value);
			}

			var lessonGridGroupByIconTypeDictionary = new Dictionary<int, Dictionary<Defines.LessonGridStatusGroup, int>> (); // key: lesson_id, val{key: マスの状態グループ, val: クリア済みの数}
			var isMainClearDictionary = new Dictionary<int, bool> ();

			var totalGridNum = 0;
			var clearGridNum = 0;

			// lesson_id単位でループさせる.
			foreach (var kvp in lessonDictionary) {
				// 総数を取得する.
				// grid_typeが1のマスをカウントする.
				totalGridNum = kvp.Value
					.Where (mst => mst.grid_type.Equals (1))
					.Count ();
				clearGridNum = 0;

				foreach (var data in kvp.Value) {
					// A null cleared-id list means no grid on the board is cleared.
					var isClear = apiData.clearGridUniqueIdList != null && apiData.clearGridUniqueIdList.Contains (data.grid_unique_id);
					var statusGroup = Defines.ConvertGroup (data.icon_type);

					// 総数を計算する.
					if (isClear) {
						switch (data.grid_type) {
						case 1:
							clearGridNum += 1;
							break;
						}
					}

					// Grids of the None group still count toward the main-route totals above, but
					// they get no group entry.
					if (statusGroup.Equals (Defines.LessonGridStatusGroup.None)) {
						continue;
					}

					if (!lessonGridGroupByIconTypeDictionary.ContainsKey (kvp.Key)) {
						lessonGridGroupByIconTypeDictionary.Add (kvp.Key, new Dictionary<Defines.LessonGridStatusGroup, int> ());
					}

					// key: 現在のstatus_group, val: そのデータの数
					if (!lessonGridGroupByIconTypeDictionary [kvp.Key].ContainsKey (statusGroup)) {
						// A group is registered with 0 even when none of its grids is cleared, so
						// it still gets a cell.
						lessonGridGroupByIconTypeDictionary [kvp.Key].Add (statusGroup, 0);
					}

					if (isClear) {
						lessonGridGroupByIconTypeDictionary [kvp.Key] [statusGroup] += 1;
					}
				}

				// レッスンメインルート確認
				var isMainClear = totalGridNum.Equals (clearGridNum);
				// The main route counts as cleared when every grid_type 1 grid is cleared; a
				// lesson with no such grid gives 0 equals 0 and counts as cleared.
				isMainClearDictionary.Add (kvp.Key, isMainClear);
			}

			var lessonData = new List<LessonGridStatusGroupData> ();
			// Only lessons with at least one non-None group appear; their groups are ordered by
			// enum value, and the first one is flagged isFirst.
			foreach (var lesson in lessonGridGroupByIconTypeDictionary) {
				var isFirst = true;
				var isClear = isMainClearDictionary [lesson.Key];

				var values = lesson.Value.OrderBy (val => val.Key).ToList ();
				foreach (var val in values) {
					var data = new LessonGridStatusGroupData (boardId, lesson.Key, val.Key, val.Value, isFirst, isClear);
					isFirst = false;
					lessonData.Add (data);
				}

				// 選択肢分(3個)の「該当なし」データを作る
				if (isClear && values.Count < 3) {
					// A cleared lesson is padded with None entries up to three, so a lesson with
					// two groups gets one None entry.
					for (int i = 0; i < (3 - values.Count); i++) {
						var data = new LessonGridStatusGroupData (boardId, lesson.Key, Defines.LessonGridStatusGroup.None);
						lessonData.Add (data);
					}
				}
			}

			_lessonGridStatusGroupList.Value = lessonData;
		}
	}
}
