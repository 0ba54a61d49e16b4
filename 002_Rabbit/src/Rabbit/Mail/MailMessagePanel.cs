/*
 * Drives the mail content panel. Preparation preloads the mail all-get banner image. For mail
 * opened from the unread tab it first requests the read response, then builds the guard and
 * message use cases; other tabs build them at once. When the view appears, the presenters are
 * bound to those use cases, and a MailAllGetDialogController dialog is shown with the read
 * response if one arrived. Going back either returns plainly or opens the mail top panel again
 * with the same sort option.
 */
using UnityEngine;
using System;
using Rabbit.Mail;
using UniRx;

namespace Rabbit.Mail
{
    public class MailMessagePanel : PanelController
    {
        [SerializeField] MailMessageController _messageController;
        [SerializeField] MailMessagePresenter _messagePresenter;
        [SerializeField] MailGuardPresenter _guardPresenter;

        MailMessageUseCase _messageUseCase;
        MailGuardUseCase _guardUseCase;
        AppData _messageList;
        readonly MailMessageRepository _repository = new MailMessageRepository();

        public MailMessagePanel()
        {
        }

        MailMessagePanelDisplayOption _displayOption
        {
            get { return panelDispOpt as MailMessagePanelDisplayOption; }
        }

        protected override void ViewActionPrep()
        {
            PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MAIL_ALL_GET_BANNER]);
            if (_displayOption.SortOption.TabType == TAB_TYPE.UNREAD)
            {
                // Do runs Init before First passes the response on, so the use cases exist when
                // ViewPreped is called; First ends the stream after one value, and AddTo ties the
                // subscription to this component's lifetime.
                Observable.FromMicroCoroutine<AppData>((observer, token) => _repository.GetMailReadResponseCoroutine(observer, _displayOption.MailData, token))
                    .Do(_ => Init(_))
                    .First()
                    .Subscribe(_ => ViewPreped())
                    .AddTo(this);
            }
            else
            {
                Init(null);
                ViewPreped();
            }
        }

        /// <summary>
        /// messageList is the read response, or null when none was requested; the guard use case is
        /// created first because the message use case is given it.
        /// </summary>
        void Init(AppData messageList)
        {
            _messageList = messageList;
            _guardUseCase = new MailGuardUseCase();
            _messageUseCase = new MailMessageUseCase(_messageController, _displayOption.MailData, _repository, _guardUseCase, _displayOption.LockCount, _displayOption.IsLock, _displayOption.MstMailData);
            _messageUseCase.Init();
        }

        protected override void ViewActionWillApper()
        {
            _guardPresenter.Init(_guardUseCase);
            _messagePresenter.Init(_messageUseCase);

            if (_messageList != null)
            {
                DialogManager.Show<MailAllGetDialogController>(false).SetData(_messageList);
            }
            base.ViewActionWillApper();
        }

        public override void OnBack()
        {
            // The base back runs only when the lock state was not changed on this screen and the
            // mail was not opened from the unread tab; otherwise a new MailTopPanelDisplayOption
            // carrying the stored sort option is passed to the scene manager.
            if (_displayOption.IsLock == _messageUseCase.IsLock.Value && _displayOption.SortOption.TabType != TAB_TYPE.UNREAD)
            {
                base.OnBack();
            }
            else
            {
                AppMgrs.scene.Next(new MailTopPanelDisplayOption(_displayOption.SortOption));
            }
        }
    }
}
