/*
 * Connects the hall top and preview menu to a MenuModel. Init sets the button labels and
 * subscribes to the model's mode, full-screen, panorama, slot-modal and located-count streams,
 * turning each change into a menu animation, a dialog or a label update. The click handlers play a
 * sound effect and then either change the model's mode, open a confirmation dialog or move to
 * another scene. Several handlers do nothing until the hall tutorial panel has been seen. Init
 * must run before any handler, because every handler except the home button and the tap-mark
 * tutorial methods uses _menuModel.
 */
using System.Collections.Generic;
using DG.Tweening;
using Rabbit.Hall;
using Rabbit.Model.Hall;
using Rabbit.Model.Hall.TopAndPreview;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
    public class MenuPresenter : MonoBehaviour
    {
        [SerializeField]
        private GameObject _unreadTalkBadge;

        [SerializeField]
        private GameObject _setButtonFocus;

        [SerializeField]
        private UISprite _tapMarkSprite;

        [SerializeField]
        private MenuAnimator _menuAnimator;

        [SerializeField]
        private BoxCollider _doubleClickCollider;

        /// <summary>
        /// The length of each of the two tap-mark phases, so one loop of SetTapMarkSequence lasts
        /// twice this value; a value of 0.5 gives a one-second loop.
        /// </summary>
        [SerializeField]
        private float _tapMarkDuration;

        [SerializeField]
        private float _tapMarkAlpha;

        [SerializeField]
        private Vector3 _tapMarkScaleStart;

        [SerializeField]
        private Vector3 _tapMarkScaleGoal;

        [SerializeField]
        private UIRect _doubleClickPanelUIRect;

        [SerializeField]
        private UILabel _tutorialLabel;

        [SerializeField]
        private UILabel _doubleClickLabel;

        [SerializeField]
        private UILabel _topButtonLabel;

        [SerializeField]
        private UILabel _backButtonLabel;

        [SerializeField]
        private UILabel _saveButtonLabel;

        [SerializeField]
        private UILabel _resetButtonLabel;

        [SerializeField]
        private UILabel _homeButtonLabel;

        [SerializeField]
        private UILabel _talkButtonLabel;

        [SerializeField]
        private UILabel _liveButtonLabel;

        [SerializeField]
        private UILabel _previewButtonLabel;

        [SerializeField]
        private UILabel _shopButtonLabel;

        [SerializeField]
        private UILabel _backstageButtonLabel;

        [SerializeField]
        private UILabel _friendButtonLabel;

        [SerializeField]
        private UILabel _locatedCountLabel;

        /// <summary>
        /// Holds only the subscriptions made for the slot modal that is currently open;
        /// OnShowSlotModal clears it so handlers from an earlier modal cannot also fire.
        /// </summary>
        private readonly CompositeDisposable _disposables = new CompositeDisposable();
        private MenuModel _menuModel;
        private AvatarIconListModel _avatarIconListModel;

        /// <summary>
        /// Call once, before any click handler. The animator's animating flag is pushed into both
        /// models, and the mode and full-screen handlers skip the value current at subscription, so
        /// only later changes animate the menu.
        /// </summary>
        public void Init(MenuModel menuModel, AvatarIconListModel avatarIconListModel)
        {
            _menuModel = menuModel;
            _avatarIconListModel = avatarIconListModel;
            _topButtonLabel.text = MST_MESSAGE.HALL.AVATAR_SET_DONE;
            _backButtonLabel.text = MST_MESSAGE.HALL.BACK_UNSAVE;
            _saveButtonLabel.text = MST_MESSAGE.HALL.AVATAR_SAVE;
            _resetButtonLabel.text = MST_MESSAGE.HALL.HALL_RESET_BUTTON_TEXT;
            _homeButtonLabel.text = MST_MESSAGE.HALL.HOME_BUTTON;
            _talkButtonLabel.text = MST_MESSAGE.HALL.TALK_BUTTON;
            _liveButtonLabel.text = MST_MESSAGE.HALL.LIVE_BUTTON;
            _previewButtonLabel.text = MST_MESSAGE.HALL.PREVIEW_BUTTON;
            _shopButtonLabel.text = MST_MESSAGE.HALL.SHOP_BUTTON;
            _backstageButtonLabel.text = MST_MESSAGE.HALL.BACKSTAGE_BUTTON;
            _friendButtonLabel.text = MST_MESSAGE.HALL.FRIEND_BUTTON;
            // While the menu animates the avatar icon list is in StartAnimation; once it stops the list
            // goes to EndAnimation, and the model mirrors the flag.
            _menuAnimator.OnAnimatingAsObservable.Subscribe(e =>
            {
                _avatarIconListModel.SetAvatarIconListState(e == false ? (AvatarIconListState.EndAnimation) : AvatarIconListState.StartAnimation);
                _menuModel.Animating.Value = e;
            }).AddTo(this);
            // Only the first Unread value is applied, so the badge shows the unread state at Init
            // time and is not updated afterwards.
            _menuModel.Unread.First().Subscribe(_unreadTalkBadge.SetActive);
            _menuModel.Mode.SkipLatestValueOnSubscribe().Subscribe(OnModeChanged).AddTo(this);
            _menuModel.FullScreen.SkipLatestValueOnSubscribe().Subscribe(OnFullScreenChanged).AddTo(this);
            _menuModel.OnShowSlotModalAsObservable.Subscribe(OnShowSlotModal).AddTo(this);
            _menuModel.OnChangePanoramaAsObservable.Subscribe(OnPanoramaChanged).AddTo(this);
            // Runs after the subscriptions above, so mode, panorama or slot-modal events raised
            // during model initialisation already reach their handlers.
            _menuModel.Init();
            // Subscribed after _menuModel.Init() and without skipping, so the label at once shows
            // the count as it stands after initialisation.
            _menuModel.LocatedCount.Subscribe(e =>
            {
                var maxLocatedCount = MST_CONFING.MAX_ORNAMENT_LOCATE_COUNT;
                var format = "{0} {1}/{2}";
                // At or above the maximum, the count is wrapped in an NGUI colour tag so it is
                // drawn red. With a maximum of 30, a count of 29 shows "29/30" in plain text,
                // while 30 shows it in red.
                if (e >= maxLocatedCount)
                {
                    format = "{0} [FF0000]{1}[-]/{2}";
                }
                _locatedCountLabel.text = string.Format(format, MST_MESSAGE.LOCATED_COUNT, e, maxLocatedCount);
            }).AddTo(this);
        }

        /// <summary>
        /// Maps a mode to a menu layout. MUSIC_SELECT starts no animation and instead asks the
        /// model to show the hall live. HALL_LIVE_END goes back to the TOP layout, and any mode not
        /// listed leaves the menu as it is.
        /// </summary>
        private void OnModeChanged(MODE mode)
        {
            switch (mode)
            {
                case MODE.TOP:
                    _menuAnimator.RunChangeMenuAnimation(MenuAnimator.MENU_TYPE.TOP);
                    break;
                case MODE.PREVIEW:
                    _menuAnimator.RunChangeMenuAnimation(MenuAnimator.MENU_TYPE.PREVIEW);
                    break;
                case MODE.MUSIC_SELECT:
                    _menuModel.ShowHallLive();
                    break;
                case MODE.HALL_LIVE_START:
                    _menuAnimator.RunChangeMenuAnimation(MenuAnimator.MENU_TYPE.HALL_LIVE);
                    break;
                case MODE.HALL_LIVE_END:
                    _menuAnimator.RunChangeMenuAnimation(MenuAnimator.MENU_TYPE.TOP);
                    break;
                case MODE.FRIEND:
                    _menuAnimator.RunChangeMenuAnimation(MenuAnimator.MENU_TYPE.FRIEND);
                    break;
            }
        }

        private void OnFullScreenChanged(bool fullScreen)
        {
            if (fullScreen)
            {
                _menuAnimator.RunChangeMenuAnimation(MenuAnimator.MENU_TYPE.PREVIEW_DRAG);
            }
            else
            {
                _menuAnimator.RunChangeMenuAnimation(MenuAnimator.MENU_TYPE.PREVIEW);
            }
        }

        /// <summary>
        /// The double-click collider is enabled only while panorama is on, so a double tap, which
        /// calls OnDoubleClickScreen, is the way out of panorama.
        /// </summary>
        private void OnPanoramaChanged(bool panorama)
        {
            if (panorama)
            {
                _menuAnimator.RunChangeMenuAnimation(MenuAnimator.MENU_TYPE.PANORAMA);
            }
            else
            {
                _menuAnimator.RunChangeMenuAnimation(MenuAnimator.MENU_TYPE.TOP);
            }
            _doubleClickCollider.enabled = panorama;
        }

        /// <summary>
        /// Only the first result of the save is used. That result is handed back to the model with
        /// 0 as the first argument, the set is overwritten, the menu returns to TOP and the
        /// result's FireDate is cached.
        /// </summary>
        public void OnClickTopButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
            _menuModel.SaveAvatarSet()
                .First()
                .Subscribe(e =>
                {
                    _menuModel.OnCompleteSaveAvatarSet(0, e);
                    _menuModel.Overwrite();
                    _menuModel.SetMode(MODE.TOP);
                    Cache.yellPointNotifyDate = e.FireDate;
                });
        }

        public void OnClickPreviewButton()
        {
            _setButtonFocus.SetActive(false);
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
            _menuModel.SetMode(MODE.PREVIEW);
        }

        /// <summary>
        /// Returns silently, with no sound, until the tutorial panel is recorded as seen. The same
        /// gate guards the shop, costume, talk, friend and panorama buttons.
        /// </summary>
        public void OnClickHallLiveButton()
        {
            if (!Cache.kvsUser.IsLookedPanel(APP_DEFINE.PANEL_ID.TUTORIAL_HALL_TOP_AND_PREVIEW_SET))
            {
                return;
            }
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
            _menuModel.SetMode(MODE.MUSIC_SELECT);
        }

        /// <summary>
        /// When SystemInfo.systemMemorySize, which Unity reports in megabytes, is at or below the
        /// threshold, the whole avatar cache is cleared before leaving for the home scene.
        /// </summary>
        public void OnClickHomeButton()
        {
            if (SystemInfo.systemMemorySize <= 1100)
            {
                AvatarCache.GetInstance().ClearAll();
            }
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
            AppMgrs.scene.Next(new HomePageDisplayOption(), new HomePanelDisplayOption(), true);
        }

        /// <summary>
        /// The reset runs only if the player presses the decide button in the two-button dialog;
        /// cancel just closes the dialog.
        /// </summary>
        public void OnClickResetButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
            DialogManager.Show<ButtonStandardDialogController>()
                .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                .SetMessage(MST_MESSAGE.HALL.HALL_TOP_RESET)
                .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE,
                    values =>
                    {
                        _menuModel.Reset();
                    })
                .SetCancelButton(MST_MESSAGE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL);
        }

        /// <summary>
        /// After confirmation the unsaved avatar changes are undone before the menu returns to TOP;
        /// cancel keeps them.
        /// </summary>
        public void OnClickBackButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
            DialogManager.Show<ButtonStandardDialogController>()
                .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                .SetMessage(MST_MESSAGE.HALL.HALL_BACK_BUTTON_CAUTION)
                .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE,
                    values =>
                    {
                        _menuModel.UndoAvatarSet();
                        _menuModel.SetMode(MODE.TOP);
                    })
                .SetCancelButton(MST_MESSAGE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL);
        }

        /// <summary>
        /// Opens nothing directly: the model raises OnShowSlotModalAsObservable, which
        /// OnShowSlotModal handles.
        /// </summary>
        public void OnClickSaveButton()
        {
            _menuModel.ShowSlotModal();
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
        }

        public void OnClickShopButton()
        {
            if (!Cache.kvsUser.IsLookedPanel(APP_DEFINE.PANEL_ID.TUTORIAL_HALL_TOP_AND_PREVIEW_SET))
            {
                return;
            }
            // The panel option is passed both on its own and wrapped in a HallPageOption. The
            // sound effect plays after the scene change has been requested.
            var data = new HallShopPanelOption();
            var page = new HallPageOption(data);
            AppMgrs.scene.Next(page, data, true);
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
        }

        public void OnClickCostumeButton()
        {
            if (!Cache.kvsUser.IsLookedPanel(APP_DEFINE.PANEL_ID.TUTORIAL_HALL_TOP_AND_PREVIEW_SET))
            {
                return;
            }
            var data = new HallCostumePanelOption();
            var panel = new HallPageOption(data);
            AppMgrs.scene.Next(panel, data, true);
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
        }

        public void OnClickTalkButton()
        {
            if (!Cache.kvsUser.IsLookedPanel(APP_DEFINE.PANEL_ID.TUTORIAL_HALL_TOP_AND_PREVIEW_SET))
            {
                return;
            }
            var data = new HallTalkListPanelOption();
            var page = new HallPageOption(data);
            AppMgrs.scene.Next(page, data, true);
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
        }

        /// <summary>
        /// Toggles between FRIEND and TOP, so a second press closes the friend menu.
        /// </summary>
        public void OnClickFriendButton()
        {
            if (!Cache.kvsUser.IsLookedPanel(APP_DEFINE.PANEL_ID.TUTORIAL_HALL_TOP_AND_PREVIEW_SET))
            {
                return;
            }
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
            if (_menuModel.Mode.Value != MODE.FRIEND)
            {
                _menuModel.SetMode(MODE.FRIEND);
            }
            else
            {
                _menuModel.SetMode(MODE.TOP);
            }
        }

        public void OnClickFriendListButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
            _menuModel.SetMode(MODE.TOP);
        }

        public void OnDoubleClickScreen()
        {
            _menuModel.SetPanorama(false);
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL, null);
        }

        public void OnClickPanoramaButton()
        {
            if (!Cache.kvsUser.IsLookedPanel(APP_DEFINE.PANEL_ID.TUTORIAL_HALL_TOP_AND_PREVIEW_SET))
            {
                return;
            }
            // Resets the double-click panel's anchors before panorama turns on and enables the
            // collider.
            _doubleClickPanelUIRect.ResetAnchors();
            _menuModel.SetPanorama(true);
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
        }

        /// <summary>
        /// Each save request first stores the set through SaveAvatarSetToSlot, using the first two
        /// tuple items. The result selector keeps the original tuple instead of the save's result,
        /// so SaveTextureCoroutine still gets the slot (Item1) and the texture (Item3). When that
        /// finishes, all dialogs are hidden.
        /// </summary>
        private void OnShowSlotModal(List<UserHallTopIndexResponse.AvatarSet> avatarSetResponse)
        {
            _disposables.Clear();
            var param = new HallSlotModalDisplayOption(string.Empty, avatarSetResponse);
            param.OnSaveAvatarSetAsObservable.SelectMany(e => _menuModel.SaveAvatarSetToSlot(e.Item1, e.Item2), (a, b) => a)
                .SelectMany(e => Observable.FromMicroCoroutine<Unit>((observer, cancellationToken) => SlotLoader.SaveTextureCoroutine(observer, cancellationToken, e.Item1, e.Item3)))
                .Subscribe(_ => DialogManager.HideAll())
                .AddTo(_disposables);
            param.OnLoadAvatarSetAsObservable.Subscribe(_menuModel.LoadAvatarSet).AddTo(_disposables);
            DialogManager.Show<HallSlotDialogController>().SetData(param);
        }

        /// <summary>
        /// Shows the first tutorial hint with the set-button focus and starts the looping tap mark;
        /// OnClickPreviewButton hides the focus again.
        /// </summary>
        public void FocusSetButtonMask()
        {
            _tutorialLabel.text = MST_MESSAGE.HALL.TUTORIAL_HALL_TOP_FIRST;
            _setButtonFocus.SetActive(true);
            SetTapMarkSequence();
        }

        /// <summary>
        /// Phase one scales the mark to the start scale while fading it to _tapMarkAlpha. Phase two
        /// scales it to the goal scale while fading it to zero, both with InQuart easing.
        /// OnComplete builds a fresh sequence, so the mark pulses over and over.
        /// </summary>
        public void SetTapMarkSequence()
        {
            var sequence = DOTween.Sequence();
            sequence.Append(_tapMarkSprite.transform.DOScale(_tapMarkScaleStart, _tapMarkDuration))
                .Join(DOTween.ToAlpha(() => _tapMarkSprite.color, color => _tapMarkSprite.color = color, _tapMarkAlpha, _tapMarkDuration))
                .Append(_tapMarkSprite.transform.DOScale(_tapMarkScaleGoal, _tapMarkDuration).SetEase(Ease.InQuart))
                .Join(DOTween.ToAlpha(() => _tapMarkSprite.color, color => _tapMarkSprite.color = color, 0f, _tapMarkDuration).SetEase(Ease.InQuart))
                .OnComplete(() => SetTapMarkSequence());
            sequence.Play();
        }
    }
}
