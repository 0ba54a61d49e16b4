/*
 * Fills a mail detail view from an IMailMessageOutput. The button captions and sender name are
 * copied once. Title, body and lock state arrive through observables and are written to the labels
 * and the lock icon whenever they emit. Every subscription is tied to this component with AddTo,
 * so it ends when the component is destroyed. When OnDeleteAsObservable emits, the scene manager
 * moves on with a new MailDisplayOption. Init should run once, after the serialized references are
 * assigned.
 */
using Rabbit;
using System;
using UniRx;
using UnityEngine;

namespace Rabbit.Mail
{
    /// <summary>
    /// どこにでもアタッチできるメールの理由部分
    /// </summary>
    public class MailMessagePresenter : MonoBehaviour
    {
        [SerializeField] private UILabel _lblSendUser;
        [SerializeField] private UILabel _lblTitle;
        [SerializeField] private UILabel _lblOpenDate;
        [SerializeField] private UILabel _lblContent;
        [SerializeField] private UILabel _lblLockButton;
        [SerializeField] private UILabel _lblDeleteButton;
        [SerializeField] private UISprite _lockIcon;
        [SerializeField] private UITable _tableListParent;//scrollViewのリスト
        [SerializeField] private UIScrollView _scrollView;

        IMailMessageOutput _output;

        public void Init(IMailMessageOutput output)
        {
            _lblDeleteButton.text = output.ButtonDelete;
            _lblLockButton.text = output.LockButton;
            _lblSendUser.text = output.SendUserName;

            _output = output;
            //タイトル
            _output.Title.Subscribe(e =>
            {
                _lblTitle.text = e;

            }).AddTo(this);
            //本文
            _output.Content.Subscribe(e =>
            {
                _lblContent.text = e;

            }).AddTo(this);
            //ロック状態
            _output.IsLock.Subscribe(e =>
            {
                // A false lock state selects the off sprite name, and a true value selects the on
                // sprite name.
                _lockIcon.spriteName = e == false ? "lock_off_2" : "lock_on_2";

            }).AddTo(this);
            //削除を押した時点で行う表示用
            _output.OnDeleteConfirmAsObservable().Subscribe(_ =>
            {
            }).AddTo(this);
            //削除に成功したらお知らせボックスに戻る
            _output.OnDeleteAsObservable().Subscribe(_ =>
            {
                AppMgrs.scene.Next(new MailDisplayOption());
            }).AddTo(this);
            //ロック成功
            _output.OnLockAsObservable().Subscribe(_ =>
            {
            }).AddTo(this);
            //ロック解除
            _output.OnUnlockAsObservable().Subscribe(_ =>
            {
            }).AddTo(this);
            //ロックできないとき
            _output.OnCanNotLockAsObservable().Subscribe(_ =>
            {
            }).AddTo(this);
            //ロックを解除しますか？
            _output.OnConfirmUnlockAsObservable().Subscribe(_ =>
            {
            }).AddTo(this);
            //ロック解除できないとき
            _output.OnUnlockExpiredAsObservable().Subscribe(_ =>
            {

            }).AddTo(this);


            // The table is repositioned before the scroll view resets, so the reset measures the
            // table's new layout rather than the old one.
            _tableListParent.Reposition();
            _scrollView.ResetPosition();
        }
    }
}
