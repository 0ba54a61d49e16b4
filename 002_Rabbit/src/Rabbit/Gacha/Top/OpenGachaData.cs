/*
 * Holds one open gacha's per-user pull counters and flags, read from its response entry, while the
 * event variant also adds the count of the item the user holds.
 */
namespace Rabbit.Gacha.Top {
	public class OpenGachaData {
		public AppData Response { get; private set; }

		public int Once { get; private set; }
		public int TotalOnce { get; private set; }
		public string LastDateOnce { get; private set; }

		public int Multiple { get; private set; }
		public int TotalMultiple { get; private set; }
		public string LastDateMultiple { get; private set; }

		public int OnceCount { get; private set; }
		public int MultipleCount { get; private set; }
		public bool OneFreeFlg { get; private set; }

		public bool BonusFlg { get; private set; }

		/// <summary>
		/// Keeps the raw entry in Response for GachaData, and casts each field directly from the
		/// entry.
		/// </summary>
		public OpenGachaData (AppData response) {
			this.Response = response;

			this.Once = (int)response["once"];
			this.TotalOnce = (int)response["total_once"];
			this.LastDateOnce = (string)response["last_date_once"];
			this.Multiple = (int)response["multiple"];
			this.TotalMultiple = (int)response["total_multiple"];
			this.LastDateMultiple = (string)response["last_date_multiple"];
			this.OnceCount = (int)response["once_count"];
			this.MultipleCount = (int)response["multiple_count"];
			// Flags are true only for the value 1, and any other number reads as false.
			this.OneFreeFlg = (int)response["one_free_flg"] == 1;
			this.BonusFlg = (int)response["bonus_flg"] == 1;
		}
	}

	public class OpenEventGachaData : OpenGachaData {
		/// <summary>
		/// Count of the event's pull item held by the user, used by GetShortCoin as the balance for
		/// item gachas.
		/// </summary>
		public int HaveCount { get; private set; }
		public OpenEventGachaData (AppData response) : base(response) {
			this.HaveCount = (int)response["have_count"];
		}
	}
}
