/*
 * Holds the header state for a character's note: the totals of shout, beat and melody gained
 * across all boards, whether the info button shows, and the note title. Initialize rebuilds every
 * value from the board dictionary. UpdateStatus adds to one board's entry and then reruns
 * Initialize. The dictionary is held and returned by reference, so it is shared with whoever
 * passed it in or called GetDictionary.
 */
using System.Collections.Generic;
using UniRx;

namespace Rabbit.Model.RabbitNote.Map
{
	public class HeaderModel : IHeaderModel
	{
		/// <summary>
		/// シャウト
		/// </summary>
		private ReactiveProperty<int> _shout;
		/// <summary>
		/// ビート
		/// </summary>
		private ReactiveProperty<int> _beat;
		/// <summary>
		/// メロディ
		/// </summary>
		private ReactiveProperty<int> _melody;
		/// <summary>
		/// インフォボタンを表示させるか
		/// </summary>
		private ReactiveProperty<bool> _displayInfoButton;
		/// <summary>
		/// ノートのタイトル
		/// </summary>
		private ReactiveProperty<string> _noteTitle;

		/// <summary>
		/// キャラクタの名前
		/// </summary>
		private string charaName;
		/// <summary>
		/// アップステータスの辞書
		/// </summary>
		private Dictionary<int,BoardUpStatusData> boardUpStatusDictionary;



		/// <summary>
		/// The dictionary is not copied, so changes made by the caller are picked up the next time
		/// Initialize runs.
		/// </summary>
		public HeaderModel(string charaName,Dictionary<int,BoardUpStatusData> boardUpStatusDictionary)
		{
			this.charaName = charaName;
			this.boardUpStatusDictionary = boardUpStatusDictionary;

			_shout = new ReactiveProperty<int>();
			_beat = new ReactiveProperty<int>();
			_melody = new ReactiveProperty<int>();
			_displayInfoButton = new ReactiveProperty<bool>();
			_noteTitle = new ReactiveProperty<string>();
		}

		public ReactiveProperty<int> Shout { get { return _shout; } }
		public ReactiveProperty<int> Beat { get { return _beat; } }
		public ReactiveProperty<int> Melody { get { return _melody; } }
		public ReactiveProperty<bool> DisplayInfoButton { get { return _displayInfoButton; } }
		public ReactiveProperty<string> NoteTitle { get { return _noteTitle; } }

		/// <summary>
		/// 初期化処理を行います
		/// </summary>
		public void Initialize()
		{
			int shout = 0;
			int beat = 0;
			int melody = 0;

			// For example, boards {shout 3, beat 0, melody 2} and {shout 1, beat 0, melody 0} give
			// totals of shout 4, beat 0 and melody 2.
			foreach (var val in boardUpStatusDictionary)
			{
				shout += val.Value.shout;
				beat += val.Value.beat;
				melody += val.Value.melody;
			}
			_shout.Value = shout;
			_beat.Value = beat;
			_melody.Value = melody;

			//表示する値が１つでもあったら
			var isEnable = !(shout.Equals(0) && beat.Equals(0) && melody.Equals(0));
			_displayInfoButton.Value = isEnable;
			_noteTitle.Value = string.Format(MST_MESSAGE.RABBIT_NOTE.FORMAT_NOTE_TITLE, charaName);
		}

		/// <summary>
		/// ステータスを取得します
		/// </summary>
		/// <returns>ステータス</returns>
		/// <param name="board_id">ボードID</param>
		public BoardUpStatusData GetParam(int board_id)
		{
			if (!boardUpStatusDictionary.ContainsKey(board_id))
			{
				// An unknown board gives null rather than an exception, so callers must check the
				// result.
				return null;
			}

			return boardUpStatusDictionary[board_id];
		}

		/// <summary>
		/// ステータスを更新します
		/// </summary>
		/// <param name="board_id">ボードID</param>
		/// <param name="attribute">属性</param>
		public void UpdateStatus(int board_id,APP_DEFINE.CARD.ATTRIBUTE attribute,int addValue)
		{
			if (!boardUpStatusDictionary.ContainsKey(board_id))
			{
				// A board without an entry gets a fresh BoardUpStatusData before the value is
				// added.
				boardUpStatusDictionary.Add(board_id, new BoardUpStatusData(board_id));
			}

			boardUpStatusDictionary[board_id].AddValue(attribute, addValue);
			// All totals, the button flag and the title are recomputed from scratch, not adjusted
			// by addValue.
			Initialize();
		}

		/// <summary>
		/// 辞書を取得します
		/// </summary>
		/// <returns>辞書</returns>
		public Dictionary<int, BoardUpStatusData> GetDictionary()
		{
			return boardUpStatusDictionary;
		}
	}
}
