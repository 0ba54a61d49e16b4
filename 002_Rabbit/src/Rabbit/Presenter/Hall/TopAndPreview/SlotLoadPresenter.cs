/*
 * Binds a slot-load confirmation dialog to its SlotLoadModel. Init fills the fixed captions and
 * then reacts to the first slot number, thumbnail, close and close-all signal the model emits. The
 * two button handlers play a sound and forward the click to the model. Init must run before either
 * button is clicked, since both use the model it stores. AddTo ties each subscription to this
 * component, so it ends when the component's GameObject is destroyed.
 */
using System;
using Rabbit.Model.Hall.TopAndPreview;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
    public class SlotLoadPresenter : MonoBehaviour
    {
        [SerializeField] private UILabel _title;
        [SerializeField] private UILabel _caution;
        [SerializeField] private UITexture _thumbnail;
        [SerializeField] private UILabel _lblDoneButton;
        [SerializeField] private UILabel _lblCancelButton;
        
        private SlotLoadModel _slotLoadModel;

        public void Init(SlotLoadModel slotLoadModel)
        {
            _slotLoadModel = slotLoadModel;

            _caution.text = MST_MESSAGE.HALL.SLOT_LOAD_CAUTION;
            _lblDoneButton.text = MST_MESSAGE.HALL.AVATAR_SET_LOAD;
            _lblCancelButton.text = MESSAGE_DEFINE.BUTTON.CANCEL;
            
            // First keeps only the first slot number, so later changes to it do not retitle the
            // dialog.
            _slotLoadModel
                .SlotNumber
                .First()
                .Subscribe(e => {
                    _title.text = string.Format(MST_MESSAGE.HALL.SLOT_LOAD_TITLE_FORMAT, e);
                    }).AddTo(this);

            _slotLoadModel
                .Thumbnail
                .First()
                .Subscribe(e => {
                    _thumbnail.SetTextureForScreenshot(e);
                    }).AddTo(this);

            // The close signal hides only the top dialog, while the all-close signal hides every
            // dialog; First means each is acted on once.
            _slotLoadModel
                .OnCloseAsObservable
                .First()
                .Subscribe(_ => {
                    DialogManager.Hide();
                    }).AddTo(this);
            
            _slotLoadModel
                .OnAllCloseAsObservable
                .First()
                .Subscribe(_ => {
                    DialogManager.HideAll();
                    }).AddTo(this);
        }

        public void OnClickLoadButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _slotLoadModel.Load();
        }
        
        public void OnClickCancelButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);
            _slotLoadModel.Close();
        }
    }
}
