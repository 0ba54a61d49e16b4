/*
 * Shows one page of mail at a time and handles locking, unlocking and paging for that page. Update
 * takes a server response and wraps each mail in a MailContentUseCase from the factory, then
 * signals the view through the clear, finish and update subjects. The lock, unlock, selection and
 * navigation streams merge per-item or navigation events and call repository coroutines. They keep
 * _lockCount and _offset in step, and feed each new page back through Update. Every request and
 * dialog sets the shared guard and releases it when the step ends.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using UniRx;

namespace Rabbit.Mail
{
    public class MailListUseCase : IMailListOutput
    {
        /// <summary>
        /// Used only in Update, to create one content use case per mail; each one gets the same
        /// guard, the current tab type and the page's master data.
        /// </summary>
        private readonly IMailFactory _factory;
        private readonly IMailRepository _repository;
        /// <summary>
        /// Shared with every content use case. It is set before each server request or confirmation
        /// dialog and cleared when that request or dialog ends.
        /// </summary>
        private readonly MailGuardUseCase _guardUseCase;
        private readonly IMailNavigationInput _backNavigationInput;
        private readonly IMailNavigationInput _nextNavigationInput;
        /// <summary>
        /// Replaced on each Update. The merged lock and select streams read whatever items it holds
        /// when they are subscribed.
        /// </summary>
        private readonly List<MailContentUseCase> _contentUseCaseList = new List<MailContentUseCase>();
        private readonly ReactiveProperty<bool> _isEmpty = new ReactiveProperty<bool>();
        private readonly ReactiveProperty<bool> _hasNext = new ReactiveProperty<bool>();
        private readonly ReactiveProperty<bool> _hasBack = new ReactiveProperty<bool>();
        private readonly Subject<Unit> _finishSubject = new Subject<Unit>();
        private readonly Subject<Unit> _clearSubject = new Subject<Unit>();
        private readonly Subject<Unit> _updateSubject = new Subject<Unit>();
        /// <summary>
        /// Carries the text "count/limit" that UpdateLockCount builds.
        /// </summary>
        private readonly Subject<string> _updateLockCountSubject = new Subject<string>();
        /// <summary>
        /// Item2 true makes OnReloadAsObservable unlock the mail on the server before it fetches
        /// the page again; false only fetches the page again.
        /// </summary>
        private readonly Subject<Tuple<MailData, bool>> _reloadSubject = new Subject<Tuple<MailData, bool>>();

        /// <summary>
        /// Stays null until the first Update. MstMailData, OnBackAsObservable and the ascending
        /// branch of GetLimit read it, so Update has to run before any of them.
        /// </summary>
        private MailResponse _mailResponse;

        /// <summary>
        /// Paging position sent to GetMailTopResponseCoroutine. The navigation streams move it by
        /// MAIL_DISPLAY_COUNT_PER_PAGE, except the ascending first page, which sits at 0 and holds
        /// only the remainder.
        /// </summary>
        private int _offset;
        /// <summary>
        /// Seeded from the response in Update, then overwritten by the count each lock or unlock
        /// request returns. IsLockable compares it with LOCKED_MAIL_COUNT_LIMIT.
        /// </summary>
        private int _lockCount;

        private SortOption _sortOption;

        /// <summary>
        /// Swaps the meaning of back and next, the sort order of the page and the page-size rule in
        /// GetLimit.
        /// </summary>
        private bool _isDesc;

        /// <summary>
        /// Called with true only after an expired mail is unlocked through
        /// OnConfirmUnlockAsObservable. It may stay null, because it is invoked with ?.
        /// </summary>
        private Action<bool> _updateExpiredTabCallback;

        public MailListUseCase(IMailFactory factory,
                               IMailRepository repository,
                               MailGuardUseCase guardUseCase,
                               IMailNavigationInput backNavigationInput,
                               IMailNavigationInput nextNavigationInput)
        {
            _factory = factory;
            _repository = repository;
            _guardUseCase = guardUseCase;
            _backNavigationInput = backNavigationInput;
            _nextNavigationInput = nextNavigationInput;
        }

        public IReadOnlyReactiveProperty<bool> IsEmpty
        {
            get
            {
                return _isEmpty;
            }
        }

        public IReadOnlyReactiveProperty<bool> HasNext
        {
            get
            {
                return _hasNext;
            }
        }

        public IReadOnlyReactiveProperty<bool> HasBack
        {
            get
            {
                return _hasBack;
            }
        }

        public string Back
        {
            get
            {
                return MST_MESSAGE.MAIL.BACK_MAIL;
            }
        }

        public string Next
        {
            get
            {
                return MST_MESSAGE.MAIL.NEXT_MAIL;
            }
        }

        public string NoMail
        {
            get
            {
                return MST_MESSAGE.MAIL.NO_MAIL_TEXT;
            }
        }

        public SortOption SortOption
        {
            get
            {
                return _sortOption;
            }
        }

        public AppData MstMailData
        {
            get
            {
                return _mailResponse.MstMailData;
            }
        }

        /// <summary>
        /// Lets delete-all go ahead when at least one mail on the page is unlocked; on an empty
        /// page it is false.
        /// </summary>
        public bool CanDeleteAll
        {
            get
            {
                return _contentUseCaseList.Any(e => !e.IsLock.Value);
            }
        }

        /// <summary>
        /// Optional; without it, confirming the unlock of an expired mail simply skips the tab
        /// callback.
        /// </summary>
        public void Init(Action<bool> updateExpiredTabCallback)
        {
            _updateExpiredTabCallback = updateExpiredTabCallback;
        }

        /// <summary>
        /// Back and next depend on direction. With 10 per page and 25 mails in descending order:
        /// offset 0 gives back false and next true (25 &gt; 10), and offset 20 gives back true and
        /// next false (25 &gt; 30 fails). In ascending order the two are swapped. Clear fires
        /// before the list is rebuilt, and finish and update fire after, so listeners see the new
        /// items.
        /// </summary>
        public void Update(MailResponse mailResponse, int offset, SortOption sortOption, bool isDesc)
        {
            _mailResponse = mailResponse;
            _offset = offset;
            _sortOption = sortOption;
            _lockCount = mailResponse.LockCount;
            _isDesc = isDesc;

            // データが空かどうか
            _isEmpty.Value = _mailResponse.MailDataList.Count <= 0;

            // 前に移動できるか
            _hasBack.Value = isDesc ? _offset > 0 : _mailResponse.MailAllCount > _offset + MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE;

            // 次に移動できるか
            _hasNext.Value = isDesc ? _mailResponse.MailAllCount > _offset + MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE : _offset > 0;

            // 削除して
            _clearSubject.OnNext(Unit.Default);

            // Descending order puts the highest MailUniqueId first; ascending puts the lowest
            // first.
            var list = isDesc ? _mailResponse.MailDataList.OrderByDescending(e => e.MailUniqueId) : _mailResponse.MailDataList.OrderBy(e => e.MailUniqueId);

            // リストの更新
            _contentUseCaseList.Clear();
            // Items created here are not in any merged stream subscribed earlier, so callers need
            // to take those streams again after each update.
            list.Foreach(e => _contentUseCaseList.Add(_factory.Create(e, _guardUseCase, _sortOption.TabType, mailResponse.MstMailData)));

            // 完了通知
            _finishSubject.OnNext(Unit.Default);

            _updateSubject.OnNext(Unit.Default);
        }

        /// <summary>
        /// Sends text such as "3/10" for a count of 3 and a limit of 10. Each item then refreshes
        /// its deadline display.
        /// </summary>
        public void UpdateLockCount(int count)
        {
            // ロックカウントの更新
            _updateLockCountSubject.OnNext(string.Format("{0}/{1}", count, MST_CONFING.LOCKED_MAIL_COUNT_LIMIT));

            // デッドラインの更新
            _contentUseCaseList.ForEach(e => e.UpdateDeadline());
        }

        public IObservable<Unit> OnUpdateAsObservable()
        {
            return _updateSubject;
        }

        /// <summary>
        /// Adds the current _lockCount to each selection, between the mail data and the item's
        /// flag, so the receiver sees the count at the moment of selection.
        /// </summary>
        public IObservable<Tuple<MailData, string, int, bool>> OnSelectAsObservable()
        {
            //選択時の遷移
            return _contentUseCaseList.Select(e => e.OnSelectAsObservable()).Merge()
                                      .Select(e => new Tuple<MailData, string, int, bool>(e.Item1, e.Item2, _lockCount, e.Item3));
        }

        /// <summary>
        /// Handles lock requests (Item2 true) that pass IsLockable. The guard stays up until the
        /// repository coroutine completes. The returned count is stored before the item's Item3
        /// callback runs, and the dialog then shows that new count.
        /// </summary>
        public IObservable<Unit> OnLockAsObservable()
        {
            // ロック
            return _contentUseCaseList.Select(e => e.OnLockAsObservable()).Merge()
                                      .Where(e => e.Item2)
                                      .Where(e => IsLockable(e.Item1.Period))
                                      .Do(_ => _guardUseCase.SetGuard(true))
                                      .SelectMany(e => Observable.FromMicroCoroutine<int>((observer, token) => _repository.GetMailLockResponseCoroutine(observer, e.Item1.MailData, token)).DoOnCompleted(() => _guardUseCase.SetGuard(false)), (a, lockCount) => new { a.Item2, LockCount = lockCount, a.Item3 } )
                                      .Do(e => _lockCount = e.LockCount)
                                      .Do(e => e.Item3.Invoke())
                                      .Do(e => UpdateLockCount(e.LockCount))
                                      .Do(e =>
                                      {
                                          // The message is built after _lockCount has been
                                          // updated, so it shows the count after the lock.
                                          var message = new StringBuilder().Append(MST_MESSAGE.MAIL.MAIL_LOCK_MAIL_MODAL_MESSAGE)
                                                                           .AppendLine()
                                                                           .AppendLine()
                                                                           .AppendFormat(MST_MESSAGE.MAIL.MAIL_LOCK_COUNT_MODAL_MESSAGE, _lockCount, MST_CONFING.LOCKED_MAIL_COUNT_LIMIT)
                                                                           .ToString();
                                          DialogManager.Show<MessageDialogController>()
                                                       .SetMessage(message);
                                      })
                                      .AsUnitObservable();
        }

        /// <summary>
        /// Handles unlock requests (Item2 false) for mails whose period has not run out. Expired
        /// mails go to OnConfirmUnlockAsObservable instead. The returned count is stored, the
        /// item's callback runs, and the dialog shows the count after the unlock.
        /// </summary>
        public IObservable<Unit> OnUnlockAsObservable()
        {
            // アンロック
            return _contentUseCaseList.Select(e => e.OnLockAsObservable()).Merge()
                                      .Where(e => !e.Item2)
                                      .Where(e => IsUnlockable(e.Item1.Period))
                                      .Do(_ => _guardUseCase.SetGuard(true))
                                      .SelectMany(e => Observable.FromMicroCoroutine<int>((observer, token) => _repository.GetMailUnlockResponseCoroutine(observer, e.Item1.MailData, token)).DoOnCompleted(() => _guardUseCase.SetGuard(false)), (m, lockCount) => new { m, LockCount = lockCount })
                                      .Do(e => _lockCount = e.LockCount)
                                      .Do(e => e.m.Item3.Invoke())
                                      .Do(e => UpdateLockCount(e.LockCount))
                                      .Do(e =>
                                      {
                                          var message = new StringBuilder().Append(MST_MESSAGE.MAIL.MAIL_UNLOCK_MAIL_MODAL_MESSAGE)
                                                                           .AppendLine()
                                                                           .AppendLine()
                                                                           .AppendLine()
                                                                           .AppendFormat(MST_MESSAGE.MAIL.MAIL_LOCK_COUNT_MODAL_MESSAGE, _lockCount, MST_CONFING.LOCKED_MAIL_COUNT_LIMIT)
                                                                           .ToString();
                                          DialogManager.Show<MessageDialogController>()
                                                       .SetMessage(message);
                                      })
                                      .AsUnitObservable();

        }

        /// <summary>
        /// Handles lock requests that IsLockable rejects. No server call is made; the count text
        /// and deadlines are refreshed and a dialog explains the refusal.
        /// </summary>
        public IObservable<Unit> OnCanNotLockAsObservable()
        {
            return _contentUseCaseList.Select(e => e.OnLockAsObservable()).Merge()
                                      .Where(e => e.Item2)
                                      .Where(e => !IsLockable(e.Item1.Period))
                                      .Do(_ => UpdateLockCount(_lockCount))
                                      .Do(_ =>
                                      {
                                          var message = string.Empty;

                                          // IsLockable fails on the count limit or on a period of
                                          // zero or less. So when the count is under the limit,
                                          // the period must be the reason.
                                          if (_lockCount >= MST_CONFING.LOCKED_MAIL_COUNT_LIMIT)
                                          {
                                              // ロック数上限
                                              message = MST_MESSAGE.MAIL.MAIL_LOCK_ALERT_LIMIT_MODAL_MESSAGE;
                                          }
                                          else
                                          {
                                              // 制限時間
                                              message = MST_MESSAGE.MAIL.MAIL_EXPIRED_MODAL_MESSAGE;
                                          }

                                          DialogManager.Show<MessageDialogController>()
                                                       .SetMessage(message);
                                      })
                                      .AsUnitObservable();
        }

        /// <summary>
        /// Handles unlock requests for mails whose period has run out. The guard stays up while a
        /// two-button dialog asks for confirmation. The server unlock is not done here; it is sent
        /// through _reloadSubject.
        /// </summary>
        public IObservable<Unit> OnConfirmUnlockAsObservable()
        {
            return _contentUseCaseList.Select(e => e.OnLockAsObservable()).Merge()
                                      .Where(e => !e.Item2)
                                      .Where(e => !IsUnlockable(e.Item1.Period))
                                      .Do(_ => UpdateLockCount(_lockCount))
                                      .Do(e =>
                                      {
                                          _guardUseCase.SetGuard(true);
                                          DialogManager.Show<ButtonStandardDialogController>()
                                                       .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                                                       .SetMessage(MST_MESSAGE.MAIL.MAIL_LOCK_ALERT_MODAL_MESSAGE)
                                                       .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE,
                                                                        APP_DEFINE.SE_ID.DONE,
                                                                        _ =>
                                                                        {
                                                                            // Shows _lockCount - 1 because the unlock has not
                                                                            // yet run. It is the count expected once the reload
                                                                            // unlocks the mail.
                                                                            var message = new StringBuilder().Append(MST_MESSAGE.MAIL.MAIL_UNLOCK_MAIL_MODAL_MESSAGE)
                                                                                                             .AppendLine()
                                                                                                             .AppendLine()
                                                                                                             .AppendLine()
                                                                                                             .AppendFormat(MST_MESSAGE.MAIL.MAIL_LOCK_COUNT_MODAL_MESSAGE, _lockCount - 1, MST_CONFING.LOCKED_MAIL_COUNT_LIMIT)
                                                                                                             .ToString();
                                                                            // Both buttons of the result dialog get this same
                                                                            // event. Either one lowers the guard, queues the
                                                                            // reload that unlocks this mail, and notifies the
                                                                            // expired tab.
                                                                            var decideButtonEvent = new DialogController.ButtonEvent(__ =>
                                                                            {
                                                                                _guardUseCase.SetGuard(false);
                                                                                _reloadSubject.OnNext(new Tuple<MailData, bool>(e.Item1.MailData, true));
                                                                                _updateExpiredTabCallback?.Invoke(true);
                                                                            });
                                                                            DialogManager.Show<MessageDialogController>()
                                                                                         .SetMessage(message)
                                                                                         .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, decideButtonEvent)
                                                                                         .SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, decideButtonEvent);
                                                                        })
                                                       .SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL,
                                                                        APP_DEFINE.SE_ID.CANCEL,
                                                                        _ =>
                                                                        {
                                                                            // Declining the first dialog only lowers the guard;
                                                                            // nothing is unlocked or reloaded.
                                                                            _guardUseCase.SetGuard(false);
                                                                        });
                                      })
                                      .AsUnitObservable();
        }

        public IObservable<string> OnUpdateLockCountAsObservable()
        {
            return _updateLockCountSubject;
        }

        public IObservable<Unit> OnCreateFinishAsObservable()
        {
            return _finishSubject;
        }

        public IObservable<Unit> OnClearAsObservable()
        {
            return _clearSubject;
        }

        /// <summary>
        /// In descending order, back moves the offset down one page and stops at 0. In ascending
        /// order, an offset of 0 jumps to the remainder and any other offset moves up one page.
        /// With 10 per page and 25 mails in ascending order, offsets go 0 to 5 to 15. GetLimit then
        /// fetches 5 at offset 0 and 10 at the others. The guard is lowered when the page arrives,
        /// and Update then redraws it.
        /// </summary>
        public IObservable<Unit> OnBackAsObservable()
        {
            return _backNavigationInput.OnBackAsObservable()
                                       .Do(_ => _guardUseCase.SetGuard(true))
                                       .Do(_ =>
                                       {
                                           // MAIL総数をMST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGEで割った余りを計算します
                                           var minimumOffset = _mailResponse.MailAllCount % MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE;
                                           // An exact multiple would give a remainder of 0, which
                                           // would repeat offset 0. It is replaced by a full page,
                                           // matching the short-page rule in GetLimit.
                                           minimumOffset = minimumOffset == 0 ? MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE : minimumOffset;

                                           // (オフセット値 - MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE)の値を計算して返します (0未満の場合は 0 を返します)
                                           var previousOffset = Mathf.Max(_offset - MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE, 0);

                                           // 初期値の場合はminimumOffsetを代入
                                           _offset = _offset == 0 ? minimumOffset : _offset + MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE;

                                           // 最新順か古い順かを判定(isDesc = true : previousOffset　, isDesc = false : _offset)
                                           _offset = _isDesc ? previousOffset : _offset;
                                       })
                                       .SelectMany(_ => Observable.FromMicroCoroutine<MailResponse>((observer, token) => _repository.GetMailTopResponseCoroutine(observer, _offset, GetLimit(), _sortOption, token)))
                                       .Do(_ => _guardUseCase.SetGuard(false))
                                       .Do(e => Update(e, _offset, _sortOption, _isDesc))
                                       .AsUnitObservable();
        }

        /// <summary>
        /// The reverse of OnBackAsObservable. Descending moves forward one page; ascending moves
        /// back one page and stops at 0. So in the 25-mail example, 15 goes to 5 and then to 0,
        /// where GetLimit asks for the 5-mail remainder.
        /// </summary>
        public IObservable<Unit> OnNextAsObservable()
        {
            return _nextNavigationInput.OnNextAsObservable()
                                       .Do(_ => _guardUseCase.SetGuard(true))
                                       .Do(_ => _offset = _isDesc ? _offset + MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE
                                                                    : Math.Max(_offset - MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE, 0))
                                       .SelectMany(_ => Observable.FromMicroCoroutine<MailResponse>((observer, token) => _repository.GetMailTopResponseCoroutine(observer, _offset, GetLimit(), _sortOption, token)))
                                       .Do(_ => _guardUseCase.SetGuard(false))
                                       .Do(e => Update(e, _offset, _sortOption, _isDesc))
                                       .AsUnitObservable();
        }

        /// <summary>
        /// Reloads the page at the current offset and sort order. The lock count text is sent only
        /// after Update has rebuilt the items, so the new items also get their deadlines refreshed.
        /// </summary>
        public IObservable<Unit> OnReloadAsObservable()
        {
            return _reloadSubject.Do(_ => _guardUseCase.SetGuard(true))
                                 .SelectMany(e =>
                                  {
                                      if (e.Item2)
                                      {
                                          // The count returned by the unlock replaces _lockCount
                                          // before the page is fetched. Update then sets it again
                                          // from the page response.
                                          return Observable.FromMicroCoroutine<int>((observer, token) => _repository.GetMailUnlockResponseCoroutine(observer, e.Item1, token))
                                                           .Do(m => _lockCount = m)
                                                           .AsUnitObservable();
                                      }
                                      else
                                      {
                                          // Emits one value right away, so the fetch of the page
                                          // still runs when no unlock is asked for.
                                          return Observable.ReturnUnit();
                                      }
                                  })
                                 .SelectMany(_ => Observable.FromMicroCoroutine<MailResponse>((observer, token) => _repository.GetMailTopResponseCoroutine(observer, _offset, GetLimit(), _sortOption, token)))
                                 .Do(_ => _guardUseCase.SetGuard(false))
                                 .Do(e => Update(e, _offset, _sortOption, _isDesc))
                                 .Do(_ => UpdateLockCount(_lockCount))
                                 .AsUnitObservable();
        }

        //ロックができるかどうか
        private bool IsLockable(TimeSpan period)
        {
            // Checked first: at or above the limit a lock is refused whatever the period.
            // OnCanNotLockAsObservable relies on this order to choose its message.
            if (_lockCount >= MST_CONFING.LOCKED_MAIL_COUNT_LIMIT)
            {
                return false;
            }

            // A period of zero or less means the mail has expired and cannot be locked.
            if (period.TotalSeconds <= 0)
            {
                return false;
            }

            return true;
        }

        //アンロックができるかどうか
        private bool IsUnlockable(TimeSpan period)
        {
            // Unlike locking, the count limit does not apply here. Only an expired period sends
            // the request to the confirmation flow.
            if (period.TotalSeconds <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every page holds a full MAIL_DISPLAY_COUNT_PER_PAGE except the ascending page at offset
        /// 0. That page holds only the remainder: with 10 per page and 25 mails it returns 5. When
        /// the total is an exact multiple, it returns a full MAIL_DISPLAY_COUNT_PER_PAGE.
        /// </summary>
        private int GetLimit()
        {
            if (_isDesc)
            {
                return MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE;
            }

            // Ascending offsets above 0 were reached from the remainder page, so they always cover
            // a full page.
            if (_offset != 0)
            {
                return MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE;
            }

            var remainder = _mailResponse.MailAllCount % MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE;
            return remainder == 0 ? MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE : remainder;
        }
    }
}
