/*
 * Handles the menu buttons of the pudding make screen. The DisplayUIAsObservable stream swaps
 * between the button set and the panorama view. The decide handler and the double-tap handler fire
 * the animator and switch the model's full-screen state in opposite directions. Reset asks for
 * confirmation in a two-button dialog before calling ResetPudding, and back returns to the pudding
 * factory top panel.
 */
using UniRx;
using UnityEngine;

namespace Rabbit.PuddingFactory.Make
{
    public class MenuPresenter : MonoBehaviour
    {
        [SerializeField] private GameObject _buttonObjects;
        [SerializeField] private GameObject _panoramaObject;
        [SerializeField] private UILabel _panoramaLabel;
        [SerializeField] private Animator _animator;

        private MenuModel _menuModel;

        public void Init(MenuModel model)
        {
            _menuModel = model;

            _panoramaLabel.text = MST_MESSAGE.PUDDING_FACTORY.PANORAMA_NOTICE;

            _menuModel.DisplayUIAsObservable.Subscribe(
                e=>
                {
                    _buttonObjects.SetActive(e);
                    _panoramaObject.SetActive(!e);
                })
            .AddTo(this);
        }

        /// <summary>作り直してよろしいですか？</summary>
        public void OnClickResetButton()
        {
            DialogManager.Show<ButtonStandardDialogController>()
            .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
            .SetMessage(MST_MESSAGE.PUDDING_FACTORY.RESET_NOTICE)
            .SetDecideButton(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, _ =>
                {
                    _menuModel.ResetPudding();
                })
            .SetCancelButton(MST_MESSAGE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL);
        }

        public void OnClickDecideButton()
        {
            // FrameOut here and FrameIn in OnDoubleTapPanorama form a pair, and each also gives
            // the model the matching full-screen state.
            _animator.SetTrigger("FrameOut");
            _menuModel.SetFullScreen(true);

            // The stored flag means the user event is tracked only on the first decide; once it is
            // set, later decides skip tracking.
            if (Cache.kvsUser.isPuddingFactoryDecided == false)
            {
                APP_DEFINE.METAPS.TrackUserEvent("PuddingFactory");
                Cache.kvsUser.isPuddingFactoryDecided = true;
            }
        }

        public void OnClickBackButton()
        {
            AppMgrs.page.Back(APP_DEFINE.PANEL_ID.PUDDING_FACTORY_TOP);
        }

        public void OnDoubleTapPanorama()
        {
            _animator.SetTrigger("FrameIn");
            _menuModel.SetFullScreen(false);
        }
    }
}
