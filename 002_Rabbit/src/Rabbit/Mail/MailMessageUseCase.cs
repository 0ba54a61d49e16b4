/*
 * Drives one mail's detail screen: it exposes title, open date, body and lock state as reactive
 * properties, and turns the view's delete and lock button presses into dialogs and repository
 * calls. Init must run before display, since it rewrites the raw title and body by substituting
 * content ids and variables and appends the attached item list. The four streams built on the lock
 * button press filter on expiry, lock state and lock count, so for a given state exactly one of
 * them passes. Confirmation dialogs push into the two private subjects, whose streams then call
 * the repository, and MailGuardUseCase raises the guard while a request or a follow-up dialog is
 * pending.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UniRx;
using UnityEngine;

using SE_ID = APP_DEFINE.SE_ID;
using MODAL = APP_DEFINE.MODAL;

namespace Rabbit.Mail
{
    public class MailMessageUseCase : IMailMessageOutput
    {
        private readonly ReactiveProperty<string> _title;
        private readonly ReactiveProperty<string> _openDate;
        private readonly ReactiveProperty<string> _content;
        private readonly ReactiveProperty<bool> _isLock;
        private readonly Subject<Unit> _deleteSubject = new Subject<Unit>();
        private readonly Subject<Unit> _unlockExpiredSubject = new Subject<Unit>();
        private readonly IMailMessageInput _messageInput;
        private readonly MailData _mailData;
        private readonly IMailMessageRepository _repository;
        private readonly MailGuardUseCase _guardUseCase;
        /// <summary>
        /// Lock count last returned by the repository, compared with
        /// MST_CONFING.LOCKED_MAIL_COUNT_LIMIT to decide whether a lock request is sent or the
        /// limit alert is shown.
        /// </summary>
        private int _lockCount;
        private readonly AppData _mstMailData;

        public MailMessageUseCase(IMailMessageInput messageInput, MailData mailData, IMailMessageRepository repository, MailGuardUseCase guardUseCase, int lockCount, bool isLock, AppData mstMailData)
        {
            _messageInput = messageInput;
            _mailData = mailData;
            _repository = repository;
            _guardUseCase = guardUseCase;
            _lockCount = lockCount;
            _mstMailData = mstMailData;

            _title = new ReactiveProperty<string>(mailData.Title);
            _content = new ReactiveProperty<string>(mailData.Content);
            _isLock = new ReactiveProperty<bool>(isLock);
            // Stays empty until Init builds the label from the read date.
            _openDate = new ReactiveProperty<string>();
        }

        public IReadOnlyReactiveProperty<string> Title
            => this._title;

        public IReadOnlyReactiveProperty<string> OpenDate
            => this._openDate;

        public IReadOnlyReactiveProperty<string> Content
            => this._content;

        public IReadOnlyReactiveProperty<bool> IsLock
            => this._isLock;

        public string ButtonDelete
            => MST_MESSAGE.BUTTON.DELETE;

        public string LockButton
            => MST_MESSAGE.MAIL.MAIL_LOCK_BUTTON_TITLE;

        public string SendUserName
            => MST_MESSAGE.MAIL.SEND_USER_NAME;

        public void Init()
        {
            // A second Init call would format the already formatted body again and append the item
            // list once more. CreateMessage returns null when there are no items, and
            // concatenating null adds nothing.
            _content.Value = FormatMessage(_content.Value) + CreateMessage(_mailData.ItemData);

            var date = _mailData.MailReadDate;
            // A read date of DateTime.MinValue is treated as no date, so the current app time is
            // shown instead.
            if (date == DateTime.MinValue) { date = AppDateTime.Now; }
            _openDate.Value = MST_MESSAGE.MAIL.MAIL_OPEN_DATE + " " + date.ToString(MST_MESSAGE.FORMAT.DATE_FORMAT);
            _title.Value = FormatMessage(_mailData.Title);
        }

        /// <summary>
        /// A locked mail only gets an alert. Otherwise the decide button of the two-button dialog
        /// pushes into _deleteSubject, so nothing is deleted unless OnDeleteAsObservable is also
        /// subscribed.
        /// </summary>
        public IObservable<Unit> OnDeleteConfirmAsObservable()
            => this._messageInput.OnDeleteConfirmAsObservable()
                .Do(_ =>
                {
                    if (this._isLock.Value)
                    {
                        DialogManager.Show<MessageDialogController>()
                            .SetMessage(MST_MESSAGE.MAIL.MAIL_LOCK_ALERT_DELETE_MODAL_MESSAGE);
                    }
                    else
                    {
                        DialogManager.Show<ButtonStandardDialogController>()
                                .SetButtonType(MODAL.BUTTON_TYPE.TWO)
                                .SetMessage(MST_MESSAGE.MAIL.MAIL_DELETE_ONE_MESSAGE)
                                .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, SE_ID.DONE, __ => _deleteSubject.OnNext(Unit.Default));
                    }
                })
                .AsUnitObservable();

        /// <summary>
        /// Raises the guard before the delete request and lowers it both on error and after each
        /// response, so the screen is not left blocked when the request fails.
        /// </summary>
        public IObservable<Unit> OnDeleteAsObservable()
            => this._deleteSubject
                .Do(_ => this._guardUseCase.SetGuard(true))
                .SelectMany(_ =>
                    Observable.FromCoroutine<Unit>((observer, token) =>
                        this._repository.GetMailOneDeleteResponseCoroutine(observer, this._mailData, token)))
                .DoOnError(_ => this._guardUseCase.SetGuard(false))
                .Do(_ => this._guardUseCase.SetGuard(false))
                .AsUnitObservable();

        /// <summary>
        /// Passes only for a mail that is not expired, not locked and below the lock limit. The
        /// guard drops when the coroutine completes, and each int it emits is the new lock count,
        /// which flips IsLock, is stored and is shown with the limit. Example: with a limit of 10
        /// and a returned 4, both numbers are formatted into MAIL_LOCK_COUNT_MODAL_MESSAGE, and a
        /// later lock press on another mail can still pass because 4 &lt; 10.
        /// </summary>
        public IObservable<Unit> OnLockAsObservable()
            => this._messageInput.OnLockAsObservable()
                .Where(_ => !this._mailData.IsExpired)
                .Where(_ => !this._isLock.Value)
                .Where(_ => this._lockCount < MST_CONFING.LOCKED_MAIL_COUNT_LIMIT)
                .Do(_ => this._guardUseCase.SetGuard(true))
                .SelectMany(_ =>
                    Observable.FromMicroCoroutine<int>((observer, token) =>
                        this._repository.GetMailLockResponseCoroutine(observer, this._mailData, token))
                        .DoOnCompleted(() => this._guardUseCase.SetGuard(false)))
                .Do(_ => { this._isLock.Value = !this._isLock.Value; })
                .Do(e => { this._lockCount = e; })
                .Do(e =>
                {
                    var message = new StringBuilder()
                        .Append(MST_MESSAGE.MAIL.MAIL_LOCK_MAIL_MODAL_MESSAGE)
                        .AppendLine()
                        .AppendLine()
                        .AppendFormat(
                            MST_MESSAGE.MAIL.MAIL_LOCK_COUNT_MODAL_MESSAGE,
                            e,
                            MST_CONFING.LOCKED_MAIL_COUNT_LIMIT).ToString();
                    DialogManager.Show<MessageDialogController>()
                        .SetMessage(message);
                })
                .AsUnitObservable();

        /// <summary>
        /// Same flow as locking, but for a locked mail that has not expired, and no limit check
        /// applies to unlocking.
        /// </summary>
        public IObservable<Unit> OnUnlockAsObservable()
            => this._messageInput.OnLockAsObservable()
                .Where(_ => !this._mailData.IsExpired)
                .Where(_ => this._isLock.Value)
                .Do(_ => this._guardUseCase.SetGuard(true))
                .SelectMany(_ =>
                    Observable.FromMicroCoroutine<int>((observer, token) =>
                        this._repository.GetMailUnlockResponseCoroutine(observer, this._mailData, token))
                        .DoOnCompleted(() => this._guardUseCase.SetGuard(false)))
                .Do(_ => { this._isLock.Value = !this._isLock.Value; })
                .Do(e => { this._lockCount = e; })
                .Do(e =>
                {
                    var message = new StringBuilder()
                        .Append(MST_MESSAGE.MAIL.MAIL_UNLOCK_MAIL_MODAL_MESSAGE)
                        .AppendLine()
                        .AppendLine()
                        .AppendLine()
                        .AppendFormat(
                            MST_MESSAGE.MAIL.MAIL_LOCK_COUNT_MODAL_MESSAGE,
                            e,
                            MST_CONFING.LOCKED_MAIL_COUNT_LIMIT).ToString();
                    DialogManager.Show<MessageDialogController>()
                        .SetMessage(message);
                })
                .AsUnitObservable();

        /// <summary>
        /// Catches presses on an unlocked mail that cannot be locked. When the mail is both expired
        /// and at the limit, the expiry message is the one shown.
        /// </summary>
        public IObservable<Unit> OnCanNotLockAsObservable()
            => this._messageInput.OnLockAsObservable()
                .Where(_ => !this._isLock.Value)
                .Where(_ => this._lockCount >= MST_CONFING.LOCKED_MAIL_COUNT_LIMIT
                    || this._mailData.IsExpired)
                .Do(e =>
                {
                    string message = null;
                    if (this._mailData.IsExpired)
                    {
                        message = MST_MESSAGE.MAIL.MAIL_EXPIRED_MODAL_MESSAGE;
                    }
                    else
                    {
                        message = MST_MESSAGE.MAIL.MAIL_LOCK_ALERT_LIMIT_MODAL_MESSAGE;
                    }
                    DialogManager.Show<MessageDialogController>()
                        .SetMessage(message);
                })
                .AsUnitObservable();

        /// <summary>
        /// An expired locked mail needs confirmation before unlocking: the guard is raised while
        /// the dialog is open, cancel lowers it, and decide pushes into _unlockExpiredSubject for
        /// OnUnlockExpiredAsObservable.
        /// </summary>
        public IObservable<Unit> OnConfirmUnlockAsObservable()
            => this._messageInput.OnLockAsObservable()
                .Where(_ => this._mailData.IsExpired)
                .Where(_ => this._isLock.Value)
                .Do(e =>
                {
                    this._guardUseCase.SetGuard(true);
                    DialogManager.Show<ButtonStandardDialogController>()
                            .SetButtonType(MODAL.BUTTON_TYPE.TWO)
                            .SetMessage(MST_MESSAGE.MAIL.MAIL_LOCK_ALERT_MODAL_MESSAGE)
                            .SetDecideButton(
                                MESSAGE_DEFINE.BUTTON.DONE,
                                SE_ID.DONE,
                                _ => _unlockExpiredSubject.OnNext(Unit.Default))
                            .SetCancelButton(
                                MESSAGE_DEFINE.BUTTON.CANCEL,
                                SE_ID.CANCEL,
                                _ => _guardUseCase.SetGuard(false));
                })
                .AsUnitObservable();

        /// <summary>
        /// Unlike the other unlock path, the guard stays raised after the request. It is lowered
        /// only when a button of the result dialog is pressed, which also moves to the scene given
        /// by MailDisplayOption.
        /// </summary>
        public IObservable<Unit> OnUnlockExpiredAsObservable()
            => this._unlockExpiredSubject
                .SelectMany(_ =>
                    Observable.FromMicroCoroutine<int>((observer, token) =>
                        this._repository.GetMailUnlockResponseCoroutine(observer, this._mailData, token)))
                .Do(_ => { this._isLock.Value = !this._isLock.Value; })
                .Do(e => { this._lockCount = e; })
                .Do(e =>
                {
                    var message = new StringBuilder()
                        .Append(MST_MESSAGE.MAIL.MAIL_UNLOCK_MAIL_MODAL_MESSAGE)
                        .AppendLine()
                        .AppendLine()
                        .AppendLine()
                        .AppendFormat(
                            MST_MESSAGE.MAIL.MAIL_LOCK_COUNT_MODAL_MESSAGE,
                            e,
                            MST_CONFING.LOCKED_MAIL_COUNT_LIMIT).ToString();
                    // Shared by both buttons, so dismissing the dialog either way has the same
                    // effect.
                    DialogController.ButtonEvent transitionMail = _ =>
                    {
                        this._guardUseCase.SetGuard(false);
                            AppMgrs.scene.Next(new MailDisplayOption(), false);
                    };
                    DialogManager.Show<MessageDialogController>()
                        .SetMessage(message)
                        .SetDecideButton(
                            MESSAGE_DEFINE.BUTTON.DONE,
                            SE_ID.DONE,
                            transitionMail)
                        .SetCancelButton(
                            MESSAGE_DEFINE.BUTTON.CANCEL,
                            SE_ID.CANCEL,
                            transitionMail);
                })
                .AsUnitObservable();

        /// <summary>
        /// Replaces each content_id token with its text from _mstMailData, then replaces every key
        /// of the mail's Variable table with its value. Example: with _mstMailData["12"] set to
        /// "Event A", "See content_id=12." becomes "See Event A.".
        /// </summary>
        private string FormatMessage(string message)
        {
            var id = string.Empty;
            var content = string.Empty;

            // For content_id=12 the group captures 12. Its first character may be any character,
            // and only the characters after it must be digits.
            Regex regex = new Regex("content_id=(?<id>.\\d*)");
            MatchCollection matches = regex.Matches(message);

            string newMessage = message;
            foreach (Match match in matches)
            {
                if (!match.Success) { continue; }

                var getId = match.Groups["id"].Value;
                id = getId;

                if (this._mstMailData.ContainsKey(id))
                {
                    content = (string)this._mstMailData[id];
                }

                if (string.IsNullOrEmpty(content)) { continue; }

                // The (?!\d) lookahead stops a replacement for content_id=1 from also rewriting
                // the start of content_id=12.
                var contentRegex = new Regex(String.Format("content_id={0}(?!\\d)", id));
                newMessage = contentRegex.Replace(newMessage, content);
            }

            // Variable keys are matched as plain text, not as regex patterns, and each one is
            // replaced everywhere in the message.
            foreach (KeyValuePair<object, object> key in this._mailData.Variable)
            {
                newMessage = newMessage.Replace((string)key.Key,
                    (string)this._mailData.Variable[(string)key.Key]);
            }

            return newMessage;
        }

        private string CreateMessage(AppData itemData)
        {
            // Returns null when there are no items, so Init appends nothing. Otherwise it adds two
            // line breaks, then one line per item from MAIL_ITEM_FORMAT with the item name (its
            // newlines turned into spaces) and its drop unit.
            if (itemData.Count == null || itemData.Count <= 0) { return null; }

            var sb = new StringBuilder()
                .AppendLine()
                .AppendLine();

            foreach (AppData item in itemData)
            {
                var apiData = new ItemApiData(item);

                sb.AppendLine(string.Format(MST_MESSAGE.MAIL.MAIL_ITEM_FORMAT,
                    apiData.itemName.Replace("\n", " "),
                    apiData.dropUnit
                ));
            }

            return sb.ToString();
        }
    }
}
