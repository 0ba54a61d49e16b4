/*
 * Coordinates the hall top and preview screen. It tracks the current mode, the unread-talk flag
 * and the number of located ornaments, and routes mode changes to the stage, category,
 * device-status and tutorial observers. Construction wires one located-count callback into the
 * stage and every normal avatar model. Init must then be called to follow hall-live mode changes
 * and push the starting TOP mode to the stage. Saving serializes the current edit, sends it as
 * JSON and writes the result into the cached response, while loading and undo reset the category
 * model and refill it from a server slot or slot 0.
 */
namespace Rabbit.Model.Hall.TopAndPreview {
    using System.Collections.Generic;
    using UnityEngine;
    using UniRx;

    public class MenuModel {

        /// <summary>
        /// Emits the response's whole avatar-set list each time ShowSlotModal is called.
        /// </summary>
        private readonly UniRx.Subject<List<UserHallTopIndexResponse.AvatarSet>> _onShowSlotModal = new UniRx.Subject<List<UserHallTopIndexResponse.AvatarSet>>();
        private readonly UniRx.Subject<bool> _onChangePanorama = new UniRx.Subject<bool>();
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        private readonly InputGuardModel _inputGuardModel;
        private readonly IDeviceStatusModel _deviceStatusModel;
        private readonly CategoryModel _categoryModel;
        private readonly StageModel _stageModel;
        private readonly NormalAvatarModel[] _normalAvatarModels;
        private readonly HallLiveModel _hallLiveModel;
        private readonly AvatarSetSerializer _avatarSetSerializer;
        private readonly IUserHallEditRepository _editRepository;
        private readonly IUserHallEditGetRepository _editGetRepository;

        /// <summary>
        /// Kept for the whole screen; the save methods overwrite entries of its AvatarSetResponse,
        /// which UndoAvatarSet and ShowSlotModal later read.
        /// </summary>
        private readonly UserHallTopIndexResponse _response;
        private readonly ReactiveProperty<bool> _unread;
        private readonly ReactiveProperty<MODE> _mode;
        private readonly ReactiveProperty<int> _locatedCount;
        private readonly IObserver<APP_DEFINE.PANEL_ID> _onTutorialPanelIdChangedAsObserver;

        public MenuModel(UserHallTopIndexResponse response, InputGuardModel inputGuardModel, IDeviceStatusModel deviceStatusModel, CategoryModel categoryModel, StageModel stageModel, NormalAvatarModel[] normalAvatarModels, HallLiveModel hallLiveModel, AvatarSetSerializer avatarSetSerializer, IObserver<APP_DEFINE.PANEL_ID> tutorialObserver, IUserHallEditRepository editRepository, IUserHallEditGetRepository editGetRepository) {
            // Unread starts true when the response reports an unread talk count above zero;
            // nothing in this class changes it afterwards.
            this._unread = new ReactiveProperty<bool>(response.TalkUnreadResponse > 0);
            this._mode = new ReactiveProperty<MODE>(MODE.TOP);
            this._locatedCount = new ReactiveProperty<int>();

            this._response = response;

            this._inputGuardModel = inputGuardModel;
            this._deviceStatusModel = deviceStatusModel;
            this._categoryModel = categoryModel;
            this._stageModel = stageModel;
            this._normalAvatarModels = normalAvatarModels;
            this._hallLiveModel = hallLiveModel;
            this._onTutorialPanelIdChangedAsObserver = tutorialObserver;

            this._avatarSetSerializer = avatarSetSerializer;
            this._editRepository = editRepository;
            this._editGetRepository = editGetRepository;

            // The stage and every normal avatar model share this one callback, so all their
            // placements count against the single total held in _locatedCount.
            this._stageModel.SetChangeLocatedCount(ChangeLocatedCount);
            for (int i = 0; i < this._normalAvatarModels.Length; i++) {
                this._normalAvatarModels[i].SetChangeLocatedCount(ChangeLocatedCount);
            }

        }

        public IReadOnlyReactiveProperty<bool> Unread
        {
            get { return this._unread; }
        }

        public IReadOnlyReactiveProperty<MODE> Mode {
            get { return this._mode; }
        }

        public IReadOnlyReactiveProperty<int> LocatedCount {
            get { return this._locatedCount; }
        }

        /// <summary>
        /// Unlike the other properties this returns the input guard's own writable property, so
        /// setting it toggles the input guard directly.
        /// </summary>
        public IReactiveProperty<bool> Animating {
            get { return this._inputGuardModel.Guard; }
        }

        public IReadOnlyReactiveProperty<bool> FullScreen {
            get { return this._stageModel.Locating; }
        }

        public IObservable<List<UserHallTopIndexResponse.AvatarSet>> OnShowSlotModalAsObservable {
            get { return this._onShowSlotModal; }
        }

        public IObservable<bool> OnChangePanoramaAsObservable {
            get { return this._onChangePanorama; }
        }

        public void Init() {
            this._hallLiveModel.OnModeChangedAsObservable.Subscribe(this.SetMode).AddTo(this._disposables);

            // Only the switch into locating mode closes the category panel; Locating turning false
            // does nothing here.
            this._stageModel.Locating.Where(e => { return e; }).Subscribe(e => { this._categoryModel.ForceClose(); }).AddTo(this._disposables);

            // Sends the initial TOP mode to the stage without the tutorial and device-status side
            // effects of SetMode.
            this._stageModel.SetMode(this._mode.Value);
        }

        public void SetMode(MODE mode) {
            // The device is active by default; only PREVIEW and HALL_LIVE_START turn it off below,
            // and modes outside the listed cases send no tutorial panel.
            this._deviceStatusModel.Active.Value = true;

            switch (mode) {
            case MODE.TOP:
                this._onTutorialPanelIdChangedAsObserver.OnNext(APP_DEFINE.PANEL_ID.TUTORIAL_HALL_TOP_AND_PREVIEW_TOP);
                break;
            case MODE.PREVIEW:
                this._deviceStatusModel.Active.Value = false;
                this._onTutorialPanelIdChangedAsObserver.OnNext(APP_DEFINE.PANEL_ID.TUTORIAL_HALL_TOP_AND_PREVIEW_SET);
                this._categoryModel.ForceOpen();
                break;
            case MODE.MUSIC_SELECT:
                this._onTutorialPanelIdChangedAsObserver.OnNext(APP_DEFINE.PANEL_ID.TUTORIAL_HALL_TOP_AND_PREVIEW_LIVE_SELECT);
                break;
            case MODE.HALL_LIVE_START:
                this._deviceStatusModel.Active.Value = false;
                this._onTutorialPanelIdChangedAsObserver.OnNext(APP_DEFINE.PANEL_ID.TUTORIAL_HALL_TOP_AND_PREVIEW_LIVE_SWITCH);
                break;
            case MODE.HALL_LIVE_END:
                // Live end sends no tutorial panel and is stored and passed on as TOP, so Mode
                // never holds HALL_LIVE_END.
                mode = MODE.TOP;
                break;
            case MODE.FRIEND:
                this._onTutorialPanelIdChangedAsObserver.OnNext(APP_DEFINE.PANEL_ID.TUTORIAL_HALL_TOP_AND_PREVIEW_FRIEND);
                break;
            }

            this._mode.Value = mode;
            this._stageModel.SetMode(mode);

            // The category panel stays open only in PREVIEW; every other mode, including a mapped
            // HALL_LIVE_END, closes it.
            if (mode != MODE.PREVIEW) {
                this._categoryModel.ForceClose();
            }
        }

        public void Reset() {
            this._categoryModel.Reset();
        }

        public void ShowHallLive() {
            this._hallLiveModel.Open();
        }

        public void ShowSlotModal() {
            this._onShowSlotModal.OnNext(this._response.AvatarSetResponse);
        }

        public void Overwrite() {
            this._categoryModel.OverwriteData();
        }

        public IObservable<UserHallEditSetResponse> SaveAvatarSet() {
            // Saves to slot 0 under slot 0's current name; on a response only the cached wear info
            // is updated, and AvatarSetResponse is not replaced here.
            UserHallTopIndexResponse.AvatarSet avatarSet = this._avatarSetSerializer.Serialize();
            string dataJson = JsonUtility.ToJson(avatarSet);
            string name = this._response.AvatarSetResponse[0].Name;
            return this._editRepository.GetResponse(0, name, dataJson).Do(e => { this._response.UpdateCharaWearInfo(e.CharaWearInfo); });
        }

        public void OnCompleteSaveAvatarSet(int slotNumber, UserHallEditSetResponse editSetResponse) {
            // Serializes the current edit again, stamps it with the server's date, slot and name,
            // and stores it at slotNumber, which must be a valid index into AvatarSetResponse.
            UserHallTopIndexResponse.AvatarSet avatarSet = this._avatarSetSerializer.Serialize();
            avatarSet.UpdateDate = editSetResponse.UpdateDate;
            avatarSet.SlotNumber = slotNumber;
            avatarSet.Name = editSetResponse.SlotName;
            this._response.AvatarSetResponse[slotNumber] = avatarSet;
            this._categoryModel.UpdateUserAvatarItemInfo(editSetResponse.UserAvatarItemInfo);
            this._categoryModel.UpdateCostume(editSetResponse.CharaWearInfo);
        }

        public IObservable<Unit> SaveAvatarSetToSlot(int slotNumber, string name) {
            // The set is serialized once before the request so the stored copy matches what was
            // sent; only the first response is used, after which all dialogs are hidden and the
            // result is reduced to Unit.
            UserHallTopIndexResponse.AvatarSet avatarSet = this._avatarSetSerializer.Serialize();
            string dataJson = JsonUtility.ToJson(avatarSet);
            return this._editRepository.GetResponse(slotNumber, name, dataJson).First().Do(e => {
                avatarSet.UpdateDate = e.UpdateDate;
                avatarSet.SlotNumber = slotNumber;
                avatarSet.Name = e.SlotName;
                this._response.AvatarSetResponse[slotNumber] = avatarSet;
                this._categoryModel.UpdateUserAvatarItemInfo(e.UserAvatarItemInfo);
                DialogManager.HideAll();
            }).AsUnitObservable();
        }

        public void LoadAvatarSet(int slotNumber) {
            // Fetches the slot, shows the loader, waits for the avatar cache to load every item id
            // in the set, then hides the loader; the SelectMany result selector passes the fetched
            // response through. The subscription is made here, so callers get no completion
            // signal.
            Observable.FromCoroutine<UserHallEditGetResponse>((observer, cancellationToken) => this._editGetRepository.GetResponseCoroutine(observer, cancellationToken, slotNumber))
                .Do(_ => { Rabbit.Hall.AvatarCache.GetInstance().ShowLoader(); })
                .SelectMany(e => Rabbit.Hall.AvatarCache.GetInstance().CacheAvatarAsObservable(e.GetAvatarItemIdList()), (response, unit) => response)
                .Do(_ => { Rabbit.Hall.AvatarCache.GetInstance().HideLoader(); })
                .First().Subscribe(e => {
                    // Clears category state before applying the loaded costume and set; the true
                    // flag here differs from the false used by UndoAvatarSet.
                    this.Reset();
                    this._categoryModel.UpdateCostume(e.CharaWearInfo);
                    this._categoryModel.UpdateData(e.AvatarSet, true);
                    DialogManager.HideAll();
                });
        }

        /// <summary>
        /// 着せ替え編集を常元に戻す
        /// </summary>
        public void UndoAvatarSet() {
            // Restores from the cached response, whose wear info and slot 0 may already have been
            // overwritten by earlier saves.
            this.Reset();
            this._categoryModel.UpdateCostume(this._response.CharaWearInfoResponse);
            this._categoryModel.UpdateData(this._response.AvatarSetResponse[0], false);
        }

        public void SetPanorama(bool value) {
            // Device status is inactive while the panorama is shown and active otherwise.
            this._deviceStatusModel.Active.Value = !value;
            this._onChangePanorama.OnNext(value);
        }

        /// <summary>
        /// 配置アイテム上限を超えた時のメッセージモーダル生成
        /// </summary>
        private void CreateNoticeMessageModal() {
            // Shows the SET_MAX_LOCATED message; called only when ChangeLocatedCount rejects a
            // change.
            MessageDialogController messageDialogController = DialogManager.Show<MessageDialogController>(false);
            messageDialogController.SetMessage(MST_MESSAGE.SET_MAX_LOCATED, 0);
        }

        /// <summary>
        /// Returns true when the change is rejected because the new total would exceed
        /// MAX_ORNAMENT_LOCATE_COUNT; the notice is shown and the count stays. Otherwise it applies
        /// the change and returns false. With a limit of 10 and a count of 9, +1 gives 10 and is
        /// accepted, while +2 gives 11 and is rejected. Negative values always pass.
        /// </summary>
        private bool ChangeLocatedCount(int changeValue) {
            int maxLocatedComeCount = MST_CONFING.MAX_ORNAMENT_LOCATE_COUNT;
            if (this._locatedCount.Value + changeValue > maxLocatedComeCount) {
                //  配置コメ上限を超えたら終了
                this.CreateNoticeMessageModal();
                return true;
            } else {
                this._locatedCount.Value += changeValue;
                return false;
            }
        }
    }
}
