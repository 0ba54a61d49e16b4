/*
 * Holds one mail read from a server record and derives the mail's deadlines from its creation and
 * read dates. item_data and variable are parsed as JSON into AppData when given as non-empty
 * strings; otherwise the raw value is kept. A mail with no read date gets DateTime.MinValue, which
 * the deadline properties treat as unread.
 */
using System;

namespace Rabbit.Mail {
	public class MailData {
		public readonly AppData Variable;

		private readonly string _mailUniqueId;
		private readonly string _userId;
		private readonly string _title;
		private readonly string _content;
		private readonly AppData _itemData;
		private readonly DateTime _createDate;
		private readonly DateTime _mailReadDate;
		private readonly bool _isLock;

		public MailData(AppData appData) {
			_mailUniqueId = (string)appData["mail_unique_id"];
			_userId = (string)appData["user_id"];
			_title = (string)appData["title"];
			_content = (string)appData["content"];
			_createDate = (DateTime)appData["create_date"];
			// is_locked is stored as an integer; only 1 counts as locked.
			_isLock = (int)appData["is_locked"] == 1;

			if (!string.IsNullOrEmpty((string)appData["item_data"])) {
				_itemData = MiniJsonData.Deserialize((string)appData["item_data"]);
			} else {
				_itemData = appData["item_data"];
			}
			if (!string.IsNullOrEmpty((string)appData["mail_read_date"])) {
				_mailReadDate = (DateTime)appData["mail_read_date"];
			} else {
				_mailReadDate = DateTime.MinValue;
			}
			
			if (!string.IsNullOrEmpty((string)appData["variable"])) {
				Variable = MiniJsonData.Deserialize((string)appData["variable"]);
			} else {
				Variable = appData["variable"];
			} 
		}

		public string MailUniqueId {
			get { return _mailUniqueId; }
		}

		public string UserId {
			get { return _userId; }
		}

		public string Title {
			get { return _title; }
		}

		public string Content {
			get { return _content; }
		}

		public AppData ItemData {
			get { return _itemData; }
		}

		public DateTime CreateDate {
			get { return _createDate; }
		}

		public DateTime MailReadDate {
			get { return _mailReadDate; }
		}

		public bool IsLock {
			get { return _isLock; }
		}

		/// <summary>
		/// Unread mails expire this many days after creation.
		/// </summary>
		public DateTime OpenDeadline {
			get { return _createDate.AddDays(MST_CONFING.MAIL_OPEN_PERIOD);  }
		}

		public DateTime HistoryDeadline {
			get { return _mailReadDate.AddDays(MST_CONFING.MAIL_HISTORY_PERIOD); }
		}

		/// <summary>
		/// Read mails get the deleting period added after the history deadline, unread ones after
		/// the open deadline. For example, with a 30-day open period and a 7-day deleting period,
		/// an unread mail created on day 0 reaches this deadline on day 37.
		/// </summary>
		public DateTime DeletingDeadline {
			get {
				if (_mailReadDate != DateTime.MinValue) {
					return HistoryDeadline.AddDays(MST_CONFING.MAIL_DELETING_PERIOD);
				}
				return OpenDeadline.AddDays(MST_CONFING.MAIL_DELETING_PERIOD);
			}
		}

		/// <summary>
		/// Uses the history deadline once the mail is read and the open deadline while it is
		/// unread.
		/// </summary>
		public bool IsExpired {
			get {
				if (_mailReadDate != DateTime.MinValue) {
					return AppDateTime.IsPast(HistoryDeadline);
				}
				return AppDateTime.IsPast(OpenDeadline);
			}
		}
	}
}
