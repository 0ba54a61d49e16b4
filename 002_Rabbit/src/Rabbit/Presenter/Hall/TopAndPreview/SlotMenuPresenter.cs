/*
 * Drives the slot menu dialog from a SlotMenuModel. Init labels the two buttons, ties whether they
 * can be clicked to the model's Selected flag, and turns the model's save and load checks into
 * dialogs. Button clicks play a sound and call the model, which replies through those observables
 * with a slot number and an observer that the opened dialog reports back to. The model's own Init
 * is called last, after every subscription exists.
 */
using System;
using System.Linq;
using Rabbit.Model.Hall.TopAndPreview;
using UnityEngine;
using UniRx;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
    /// <summary>
    /// SlotMenuPresenter.
    /// </summary>
    public class SlotMenuPresenter : MonoBehaviour
    {
        /// <summary>
        /// Groups the inspector-set parts of one menu button: the collider that takes clicks, a
        /// mask object shown while the button is disabled, and its caption.
        /// </summary>
        [Serializable]
        public class Button
        {
            [SerializeField] private BoxCollider _boxCollider;
            [SerializeField] private GameObject _mask;
            [SerializeField] private UILabel _label;

            /// <summary>
            /// BoxColliderを取得します.
            /// </summary>
            public BoxCollider BoxCollider
            {
                get
                {
                    return _boxCollider;
                }
            }

            /// <summary>
            /// Maskを取得します.
            /// </summary>
            public GameObject Mask
            {
                get
                {
                    return _mask;
                }
            }

            /// <summary>
            /// Labelを取得します.
            /// </summary>
            public UILabel Label
            {
                get
                {
                    return _label;
                }
            }
        }

        [SerializeField] private Button[] _buttons;
        
        private SlotMenuModel _slotMenuModel;
        
        /// <summary>
        /// このPresenterを初期化します.
        /// </summary>
        /// <param name="slotMenuModel">初期化に利用するModel</param>
        public void Init(SlotMenuModel slotMenuModel)
        {
            _slotMenuModel = slotMenuModel;

            // The array needs at least two entries: index 0 is the set button and index 1 the
            // overwrite button.
            _buttons[0].Label.text = MST_MESSAGE.HALL.SLOT_MENU_SET;
            _buttons[1].Label.text = MST_MESSAGE.HALL.SLOT_MENU_OVERWRITE;
            
            // While nothing is selected, each button's collider is off and its mask is shown, so
            // it cannot be clicked; a selection turns the colliders back on and hides the masks.
            _slotMenuModel
                .Selected
                .Subscribe(e => {
                    Array.ForEach(_buttons, button => {
                        button.BoxCollider.enabled = e;
                        button.Mask.SetActive(!e);
                    });
                }).AddTo(this);
            
            // Unlike the close signal, the save and load checks are not limited by First, so every
            // check the model emits opens a new dialog.
            _slotMenuModel
                .OnCheckSaveAsObservable
                .Subscribe(e => {
                    OnCheckSave(e.Item1, e.Item2, e.Item3);
                })
                .AddTo(this);
            
            _slotMenuModel
                .OnCheckLoadAsObservable
                .Subscribe(e => {
                    OnCheckLoad(e.Item1, e.Item2);
                })
                .AddTo(this);
            
            _slotMenuModel
                .OnCloseAsObservable
                .First()
                .Subscribe(_ => {
                    DialogManager.Hide();
                    }).AddTo(this);
            
            // Runs after the subscriptions, so anything the model emits while initialising already
            // reaches the handlers above.
            _slotMenuModel.Init();
        }

        /// <summary>
        /// 読込ボタンをクリックした時の処理
        /// </summary>
        public void OnClickLoadButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _slotMenuModel.CheckLoad();
        }

        /// <summary>
        /// 保存ボタンをクリックした時の処理
        /// </summary>
        public void OnClickSaveButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _slotMenuModel.CheckSave();
        }

        /// <summary>
        /// 閉じるボタンをクリックした時の処理
        /// </summary>
        public void OnClickCloseButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);
            _slotMenuModel.Close();
        }
        
        /// <summary>
        /// The slot's current name is passed twice, as both the old and the new name, so the save
        /// dialog starts from the existing name; the observer is handed on for that dialog to
        /// report the slot number, name and texture to save.
        /// </summary>
        private void OnCheckSave(int slotNumber, string slotName, IObserver<Tuple<int, string, Texture2D>> onSaveAvatarSetObserver)
        {
            DialogManager
                .Show<HallSlotSaveDialogController>()
                .SetData(slotNumber, slotName, slotName, onSaveAvatarSetObserver);
        }
        
        private void OnCheckLoad(int slotNumber, IObserver<int> onLoadAvatarSetObserver)
        {
            DialogManager
                .Show<HallSlotLoadDialogController>()
                .SetData(slotNumber, onLoadAvatarSetObserver);
        }
    }
}
