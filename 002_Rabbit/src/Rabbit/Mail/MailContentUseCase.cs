/*
 * Builds the display state for one mail entry (title, deadline text, read, expired and lock flags,
 * and left/right arrow visibility) and exposes each as a read-only reactive property. The
 * constructor fixes the item count and whether items can scroll. Init must run before
 * UpdateDeadline, because the tab type it stores decides which deadline is shown; Init also hooks
 * the centering callback and replaces the raw title with the formatted one. The observable methods
 * wrap the input's events. Lock presses refresh the deadline and return a toggle action, selects
 * attach an expired-mail message, and arrow presses step the shared item index and recompute both
 * arrows.
 */
using UnityEngine;
using UniRx;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Text.RegularExpressions;

namespace Rabbit.Mail
{
    public class MailContentUseCase : IMailContentOutput
    {
        readonly IMailContentInput _input;

        readonly MailData _mailData;

        readonly ReactiveProperty<string> _mailTitle;

        readonly ReactiveProperty<string> _deadline = new ReactiveProperty<string>();

        readonly ReactiveProperty<bool> _isRead = new ReactiveProperty<bool>();

        readonly ReactiveProperty<bool> _isExpired = new ReactiveProperty<bool>();

        readonly ReactiveProperty<bool> _isLock;

        readonly ReactiveProperty<bool> _leftArrowActive;

        readonly ReactiveProperty<bool> _rightArrowActive;

        readonly MailGuardUseCase _mailGuardUseCase;

        readonly int _itemCount;

        readonly UICenterOnChild _centerOnChild;

        readonly bool _canScrollItem;

        readonly AppData _mstMailData;

        TimeSpan _period;

        int _itemIndex;

        TAB_TYPE _tabType;

        public MailContentUseCase(IMailContentInput input, MailData mailData, MailGuardUseCase guardUseCase, UICenterOnChild centerOnChild, bool rightArrowActive, AppData mstMailData)
        {
            _input = input;
            _mailData = mailData;
            _mailGuardUseCase = guardUseCase;
            _centerOnChild = centerOnChild;
            _mstMailData = mstMailData;
            _mailTitle = new ReactiveProperty<string>(_mailData.Title);
            _isLock = new ReactiveProperty<bool>(mailData.IsLock);
            _leftArrowActive = new ReactiveProperty<bool>();
            _rightArrowActive = new ReactiveProperty<bool>(rightArrowActive);

            // The count is zero when ItemData cast to string is null or empty; otherwise it is
            // ItemData's Count value.
            _itemCount = string.IsNullOrEmpty((string)mailData.ItemData) ? 0 : mailData.ItemData.Count.Value;
            // The arrow arithmetic treats items as pages of three, so scrolling is possible only
            // with four or more items.
            _canScrollItem = _itemCount > 3;
        }

        public IReadOnlyReactiveProperty<string> MailTitle
        {
            get
            {
                return _mailTitle;
            }
        }

        public IReadOnlyReactiveProperty<string> Deadline
        {
            get
            {
                return _deadline;
            }
        }

        public IReadOnlyReactiveProperty<bool> IsRead
        {
            get
            {
                return _isRead;
            }
        }

        public IReadOnlyReactiveProperty<bool> IsExpired
        {
            get
            {
                return _isExpired;
            }
        }

        public IReadOnlyReactiveProperty<bool> IsLock
        {
            get
            {
                return _isLock;
            }
        }

        public IReadOnlyReactiveProperty<bool> LeftArrowActive
        {
            get
            {
                return _leftArrowActive;
            }
        }

        public IReadOnlyReactiveProperty<bool> RightArrowActive
        {
            get
            {
                return _rightArrowActive;
            }
        }

        public MailData MailData
        {
            get
            {
                return _mailData;
            }
        }

        public TimeSpan Period
        {
            get
            {
                return _period;
            }
        }

        public bool CanScrollItem
        {
            get
            {
                return _canScrollItem;
            }
        }

        public string SendUserName
        {
            get
            {
                return MST_MESSAGE.MAIL.MAIL_SEND_USER_NAME_FROM;
            }
        }

        public void Init(TAB_TYPE tabType)
        {
            _tabType = tabType;
            _isRead.Value = _tabType == TAB_TYPE.READ;
            _isExpired.Value = _tabType == TAB_TYPE.EXPIERD;

            // 表示中のアイテムが変わった際
            _centerOnChild.onCenter = (GameObject e) => {
                // The centered child's name is parsed as the page index, so int.Parse throws if
                // the name is not an integer.
                _itemIndex = int.Parse(e.name);
                // The last page index is (_itemCount - 1) / 3. With 7 items that is 2, so the
                // right arrow shows on pages 0 and 1. With 0 items, -1 / 3 truncates to 0, so the
                // right arrow stays hidden.
                _rightArrowActive.Value = ((_itemCount - 1) / 3) > _itemIndex;
                _leftArrowActive.Value = _itemIndex > 0;
            };

            _mailTitle.Value = FormatMessage(_mailData.Title);
        }

        string FormatMessage(string message)
        {
            string formatedMessage = string.Empty;
            string formatId = string.Empty;
            // Captures the text after "content_id=" as one arbitrary character followed by any run
            // of digits.
            var reg = new Regex(@"content_id=(?<id>.\d*)");
            var matches = reg.Matches(message);
            var hoge = message;
            foreach (Match match in matches) {
                if (!match.Success) {
                    continue;
                }

                var group = match.Groups["id"];
                formatId = group.Value;

                formatedMessage = string.Empty;
                // A missing or empty master entry leaves that placeholder in the text unchanged.
                if (_mstMailData.ContainsKey(formatId)) {
                    formatedMessage = (string)_mstMailData[formatId];
                }
                if (string.IsNullOrEmpty(formatedMessage)) {
                    continue;
                }

                // マスターデータへ変換
                var rep = new Regex(string.Format(@"content_id={0}(?!\d)", formatId));
                // The (?!\d) lookahead stops id 1 from also replacing the first part of
                // content_id=12.
                hoge = rep.Replace(hoge, formatedMessage);
            }

            // Runs after the content ids are replaced, so a variable key that appears inside
            // inserted master text is substituted too; each key is swapped for its value by plain
            // string replacement.
            foreach (KeyValuePair<object, object> variable in _mailData.Variable) {
                hoge = hoge.Replace((string)variable.Key, (string)_mailData.Variable[(string)variable.Key]);
            }

            return hoge;
        }

        public void UpdateDeadline()
        {
            // A tab type other than the three handled ones leaves span at zero, which ends in the
            // expired message.
            var span = TimeSpan.Zero;
            var format = string.Empty;
            switch (_tabType) {
                // 未開封
                case TAB_TYPE.UNREAD:
                    span = _mailData.OpenDeadline - AppDateTime.Now;
                    format = MST_MESSAGE.MAIL.MAIL_OPEN_PERIOD;
                    break;

                // 開封済み
                case TAB_TYPE.READ:
                    span = _mailData.HistoryDeadline - AppDateTime.Now;
                    format = MST_MESSAGE.MAIL.MAIL_HISTORY_PERIOD;
                    break;

                // 削除待ち
                case TAB_TYPE.EXPIERD:
                    span = _mailData.DeletingDeadline - AppDateTime.Now;
                    format = MST_MESSAGE.MAIL.MAIL_DELETING_PERIOD;
                    break;
            }

            _period = span;
            string message;
            // Shows only the largest nonzero unit. For example, 1 day 5 hours shows days, and 0
            // days 3 hours shows hours. A positive span under an hour shows minutes, with 30
            // seconds rounded up to 1 so it never reads zero. A zero or negative span shows the
            // expired text.
            if (span.Days > 0) {
                message = string.Format(MST_MESSAGE.MAIL.MAIL_DEADLINE_DAY_FORMAT, format, span.Days);
            } else if (span.Hours > 0) {
                message = string.Format(MST_MESSAGE.MAIL.MAIL_DEADLINE_HOUR_FORMAT, format, span.Hours);
            } else if (span.TotalSeconds > 0) {
                int min = span.Minutes == 0 ? 1 : span.Minutes;
                message = string.Format(MST_MESSAGE.MAIL.MAIL_DEADLINE_MINUTE_FORMAT, format, min);
            } else {
                message = string.Format(MST_MESSAGE.MAIL.MAIL_DEADLINE_EXPIRED);
            }
            // A lock wraps whichever message was chosen above.
            if (_isLock.Value) {
                message = string.Format(MST_MESSAGE.MAIL.MAIL_LOCK_DURING_FORMAT, message);
            }
            _deadline.Value = message;
        }

        public IObservable<Tuple<MailContentUseCase, bool, Action>> OnLockAsObservable()
        {
            // Do refreshes the deadline before the tuple is built, while _isLock still holds the
            // old value. The tuple carries the requested new lock state and an action that flips
            // _isLock for the subscriber to call. Publish and RefCount share one upstream
            // subscription among all subscribers.
            return _input.OnLockAsObservable()
                .Do(_ => UpdateDeadline())
                .Select(_ => new Tuple<MailContentUseCase, bool, Action>(this, !_isLock.Value, () => { _isLock.Value = !_isLock.Value; }))
                .Publish()
                .RefCount();
        }

        public IObservable<Tuple<MailData, string, bool>> OnSelectAsObservable()
        {
            // The message is null when the mail is locked or not expired, and otherwise the
            // expired modal text; the tuple also carries the current lock flag.
            return _input.OnSelectAsObservable()
                .Select(_ => {
                    if (_isLock.Value) {
                        return null;
                    }
                    else if (_mailData.IsExpired) {
                        return MST_MESSAGE.MAIL.MAIL_EXPIRED_MODAL_MESSAGE;
                    } else {
                        return null;
                    }
                })
                .Select(e => new Tuple<MailData, string, bool>(_mailData, e, _isLock.Value));
        }

        public IObservable<int> OnLeftArrowAsObservable()
        {
            // The index is changed and emitted before both arrow flags are recomputed from it,
            // using the same page arithmetic as the centering callback.
            return _input.OnLeftArrowAsObservable()
                .Select(_ => _itemIndex = _itemIndex - 1)
                .Do(_ => _rightArrowActive.Value = ((_itemCount - 1) / 3) > _itemIndex)
                .Do(_ => _leftArrowActive.Value = _itemIndex > 0);
        }

        public IObservable<int> OnRightArrowAsObservable()
        {
            return _input.OnRightArrowAsObservable()
                .Select(_ => _itemIndex = _itemIndex + 1)
                .Do(_ => _rightArrowActive.Value = ((_itemCount - 1) / 3) > _itemIndex)
                .Do(_ => _leftArrowActive.Value = _itemIndex > 0);
        }
    }
}
