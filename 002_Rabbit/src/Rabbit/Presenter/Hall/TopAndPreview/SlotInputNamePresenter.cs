/*
 * Handles the name-entry step of saving an avatar set to a slot. The model's close or decide event
 * fires once, hides this dialog and opens the slot save dialog. That dialog gets the slot number,
 * the old name, the chosen name and the model's save observer.
 */
using Rabbit.Model.Hall.TopAndPreview;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
    public class SlotInputNamePresenter : MonoBehaviour
    {
        [SerializeField]
        private UIInput _uiInput;

        [SerializeField]
        private UILabel _lblDoneButton;

        private SlotInputNameModel _slotInputNameModel;

        public void Init(SlotInputNameModel model)
        {
            _slotInputNameModel = model;
            _lblDoneButton.text = MESSAGE_DEFINE.BUTTON.DONE;
            _uiInput.label.text = _slotInputNameModel.NewName;
            // Closing goes back to the save dialog with the model's NewName, so any typed text is
            // dropped.
            _slotInputNameModel.OnCloseAsObservable.First()
                .Subscribe(_ =>
                {
                    DialogManager.Hide();
                    DisplaySlotSaveModal(_slotInputNameModel.SlotNumber, _slotInputNameModel.OldName, _slotInputNameModel.NewName, _slotInputNameModel.OnSaveAvatarSetAsObserver);
                })
                .AddTo(this);
            _slotInputNameModel.OnDecideAsObservable.First()
                .Subscribe(_ =>
                {
                    DialogManager.Hide();
                    //入力した名前に変更
                    if (_slotInputNameModel.NewName != _uiInput.label.text)
                    {
                        DisplaySlotSaveModal(_slotInputNameModel.SlotNumber, _slotInputNameModel.OldName, _uiInput.label.text, _slotInputNameModel.OnSaveAvatarSetAsObserver);
                    }
                    //入力されな、値に変更なしの場合
                    else
                    {
                        DisplaySlotSaveModal(_slotInputNameModel.SlotNumber, _slotInputNameModel.OldName, _slotInputNameModel.NewName, _slotInputNameModel.OnSaveAvatarSetAsObserver);
                    }
                })
                .AddTo(this);
        }

        public void OnClickClose()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL, null);
            _slotInputNameModel.Close();
        }

        public void OnClickDecide()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
            _slotInputNameModel.Decide();
        }

        /// <summary>
        /// The observer is passed through unchanged, so the save dialog reports the slot number,
        /// name and texture tuple to whatever the model connected it to.
        /// </summary>
        public void DisplaySlotSaveModal(int number, string oldName, string newName, IObserver<Tuple<int, string, Texture2D>> onSaveAvatarSetObserver)
        {
            DialogManager.Show<HallSlotSaveDialogController>().SetData(number, oldName, newName, onSaveAvatarSetObserver);
        }
    }
}
