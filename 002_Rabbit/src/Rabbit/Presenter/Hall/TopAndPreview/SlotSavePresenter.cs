/*
 * Runs the overwrite-slot dialog for a SlotSaveModel. Init captures the current avatar set into a
 * texture and shows it beside the slot's previous thumbnail, along with the old and new slot
 * names. It then reacts once each to the model's slot number, thumbnail, close, close-all and
 * change-name signals. Save hands the captured texture back to the model. The change-name button
 * asks the model, which answers through OnChangeNameAsObservable, and that answer opens a name
 * input dialog in place of this one.
 */
using System;
using Rabbit.Helper.Hall.TopAndPreview;
using Rabbit.Model.Hall.TopAndPreview;
using UnityEngine;
using UniRx;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
    /// <summary>
    /// SlotSavePresenter.
    /// </summary>
    public class SlotSavePresenter : MonoBehaviour
    {
        [SerializeField] private UILabel _title;
        [SerializeField] private UILabel[] _slotNames;
        [SerializeField] private UITexture _previousThumbnail;
        [SerializeField] private UITexture _currentThumbnail;
        [SerializeField] private AvatarSetCapture _capture;
        [SerializeField] private UILabel _lblChangeButton;
        [SerializeField] private UILabel _lblDoneButton;
        [SerializeField] private UILabel _lblCancelButton;
        
        private SlotSaveModel _slotSaveModel;

        /// <summary>
        /// このPresenterを初期化します.
        /// </summary>
        /// <param name="slotSaveModel">初期化に利用するModel</param>
        public void Init(SlotSaveModel slotSaveModel)
        {
            _slotSaveModel = slotSaveModel;

            _lblChangeButton.text = MST_MESSAGE.HALL.SLOT_CHANGE;
            _lblDoneButton.text = MST_MESSAGE.HALL.SLOT_OVERWRITE;
            _lblCancelButton.text = MESSAGE_DEFINE.BUTTON.CANCEL;
            
            // The capture is initialised before ToTexture2D is read; the resulting texture is both
            // what the dialog shows and what OnClickSaveButton later saves.
            _capture.Init();
            _currentThumbnail.SetTextureForScreenshot(_capture.ToTexture2D());
            
            // The array needs at least two labels: index 0 holds the old name and index 1 the new
            // one.
            _slotNames[0].text = _slotSaveModel.OldName;
            _slotNames[1].text = _slotSaveModel.NewName;
            
            _slotSaveModel
                .SlotNumber
                .First()
                .Subscribe(e =>
                {
                    _title.text = string.Format(MST_MESSAGE.HALL.SLOT_OVERWRITE_TITLE_FORMAT, e);
                }).AddTo(this);

            _slotSaveModel
                .Thumbnail
                .First()
                .Subscribe(e =>
                {
                    _previousThumbnail.SetTextureForScreenshot(e);
                }).AddTo(this);

            _slotSaveModel
                .OnCloseAsObservable
                .First()
                .Subscribe(_ => {
                    DialogManager.Hide();
                    }).AddTo(this);
            
            _slotSaveModel
                .OnAllCloseAsObservable
                .First()
                .Subscribe(_ => {
                    DialogManager.HideAll();
                    }).AddTo(this);
            
            _slotSaveModel
                .OnChangeNameAsObservable
                .First()
                .Subscribe(e => {
                    // The old name is read from the label set above rather than from the tuple,
                    // which supplies the slot number, the new name and the save observer.
                    DisplayChangeNameModal(e.Item1, _slotNames[0].text, e.Item2, e.Item3);
                    }).AddTo(this);
        }

        /// <summary>
        /// 保存ボタンがクリックされた時の処理
        /// </summary>
        public void OnClickSaveButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            // The cast returns the texture captured in Init, because that is the texture this
            // widget was given.
            _slotSaveModel.Save((Texture2D)_currentThumbnail.mainTexture);
        }

        /// <summary>
        /// 閉じるボタンがクリックされた時の処理
        /// </summary>
        public void OnClickCancelButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);
            _slotSaveModel.Close();
        }

        /// <summary>
        /// 名前を確認するボタンがクリックされた時の処理
        /// </summary>
        public void OnClickChangeNameButton() 
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _slotSaveModel.SelectChangeButton();
        }

        /// <summary>
        /// 名前を確認するためのモーダルを表示する.
        /// </summary>
        public void DisplayChangeNameModal(int number, string oldName, string newName, IObserver<Tuple<int, string, Texture2D>> onSaveAvatarSetAsObserver)
        {
            // This dialog is hidden first so the name input takes its place; the observer is
            // passed on so that dialog can complete the save.
            DialogManager.Hide();
            DialogManager
                .Show<HallSlotInputNameDialogController>()
                .SetData(number, oldName, newName, onSaveAvatarSetAsObserver);
        }
    }
}
