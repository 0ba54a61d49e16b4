/*
 * Parses a mail list response into counts, a message list, master mail data and one MailData per
 * row of "mail_list". Optional keys that are absent leave their fields at zero or null, while
 * "expired_mail_flg" and "mail_list" are read without a key check.
 */
using System.Collections.Generic;

namespace Rabbit.Mail
{
    public class MailResponse
    {
        readonly int _mailAllCount;

        readonly int _mailUnreadCount;

        readonly AppData _messageList;

        readonly List<MailData> _mailDataList;

        readonly bool _expiredMailFlg;

        readonly int _lockCount;

        readonly AppData _mstMailData;

        public MailResponse(AppData appData)
        {
            if (appData.ContainsKey("mail_all_count")) {
                // If the key is absent, the count stays at its default of zero.
                _mailAllCount = (int)appData["mail_all_count"];
            }

            if (appData.ContainsKey("mail_unread_count")) {
                _mailUnreadCount = (int)appData["mail_unread_count"];
            }

            if (appData.ContainsKey("message_list")) {
                _messageList = appData["message_list"];
            }

            if (appData.ContainsKey("locked_mail_count")) {
                _lockCount = (int)appData["locked_mail_count"];
            }

            // The flag is true only when the value equals 1; any other number gives false.
            _expiredMailFlg = (int)appData["expired_mail_flg"] == 1;

            _mailDataList = new List<MailData>();
            // Each row is wrapped in a MailData in response order.
            foreach (AppData row in appData["mail_list"]) {
                _mailDataList.Add(new MailData(row));
            }

            if (appData.ContainsKey("m_mail_datas")) {
                // Stays null when the response has no "m_mail_datas" key.
                _mstMailData = appData["m_mail_datas"];
            }
        }

        public int MailAllCount {
            get {
                return _mailAllCount;
            }
        }

        public int MailUnreadCount {
            get {
                return _mailUnreadCount;
            }
        }

        public int LockCount {
            get {
                return _lockCount;
            }
        }

        public AppData MessageList {
            get {
                return _messageList;
            }
        }

        public List<MailData> MailDataList {
            get {
                return _mailDataList;
            }
        }

        public bool HasExpired {
            get {
                return _expiredMailFlg;
            }
        }

        public AppData MstMailData {
            get {
                return _mstMailData;
            }
        }
    }
}
