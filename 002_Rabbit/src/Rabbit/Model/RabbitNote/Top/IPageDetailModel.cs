using System.Collections.Generic;
using UniRx;
using Rabbit.Data.RabbitNote;

namespace Rabbit.Model.RabbitNote.Top
{
	/// <summary>
	/// 詳細モデル.
	/// </summary>
	public interface IPageDetailModel
	{
		/// <summary>
		/// 各レッスンのグリッドの状態
		/// </summary>
		ReactiveProperty<List<LessonGridStatusGroupData>> LessonGridStatusGroupList { get; }

		/// <summary>
		/// ノートのタイトル.
		/// </summary>
		ReactiveProperty<string> NoteTitle { get; }

		/// <summary>
		/// キャラクター変更.
		/// </summary>
		/// <param name="charaProfileId">変更するキャラクター.</param>
		void ChangeCharaProfileId(int charaProfileId);

		/// <summary>
		/// ボードID変更通知.
		/// </summary>
		/// <param name="boardID">ボードID.</param>
		void ChangeBoardId(int boardID);
	}
}
