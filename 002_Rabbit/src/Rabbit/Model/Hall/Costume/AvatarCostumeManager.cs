/*
 * Keeps a character's costume list, the previewed costume and the server-side wear state in step
 * for the backstage costume screen. Init subscribes to character selection, sort changes and the
 * idol model's wear request. Character selection and sort changes rebuild the list through the
 * costume factory; once the list is built, the manager picks the current costume and loads its
 * avatar, detail and motions. The response passed in is kept as local state and patched after each
 * successful wear request, so later list builds and previews see the new item and worn entries.
 * Three disposable groups separate screen-lifetime, per-list and per-previewed-costume
 * subscriptions so each can be dropped on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using Rabbit.Model.Hall.Common;

namespace Rabbit.Model.Hall.Costume
{
    public class AvatarCostumeManager
    {
        private readonly IAvatarCostumeFactory _avatarCostumeFactory;
        private readonly IAvatarMotionFactory _avatarMotionFactory;
        private readonly IHallBackstageChangeCostumeRepository _changeCostumeRepository;
        private readonly AvatarCostumeDetailModel _avatarCostumeDetailModel;
        private readonly AvatarCostumeSortModel _avatarCostumeSortModel;
        private readonly IdolModel _idolModel;

        /// <summary>
        /// Snapshot of the user's avatar item entries and each character's worn item; read to
        /// choose the default costume and patched in place by OnWearCostume.
        /// </summary>
        private HallBackstageGetCostumeResponse _response;

        private readonly CompositeDisposable _disposables = new CompositeDisposable();
        /// <summary>
        /// Holds the list-build subscription and each list model's OnSelected and OnWeared
        /// subscriptions; cleared at the start of every rebuild so models from an older list stop
        /// driving the preview.
        /// </summary>
        private readonly CompositeDisposable _costumeListDisposables = new CompositeDisposable();
        /// <summary>
        /// Holds the motion-build subscription and each motion's OnMotion subscription for the
        /// previewed costume; cleared whenever another costume starts loading.
        /// </summary>
        private readonly CompositeDisposable _costumeDisposables = new CompositeDisposable();

        /// <summary>
        /// Costume shown in the preview; null until the first list is built, then replaced by the
        /// matching model of each new list.
        /// </summary>
        private AvatarCostumeModel _currentAvatarCostume;

        public AvatarCostumeManager(
            IAvatarCostumeFactory avatarCostumeFactory,
            IAvatarMotionFactory avatarMotionFactory,
            IHallBackstageChangeCostumeRepository changeCostumeRepository,
            AvatarCostumeDetailModel avatarCostumeDetailModel,
            AvatarCostumeSortModel avatarCostumeSortModel, IdolModel idolModel,
            HallBackstageGetCostumeResponse response)
        {
            _avatarCostumeFactory = avatarCostumeFactory;
            _avatarMotionFactory = avatarMotionFactory;
            _changeCostumeRepository = changeCostumeRepository;
            _avatarCostumeDetailModel = avatarCostumeDetailModel;
            _avatarCostumeSortModel = avatarCostumeSortModel;
            _idolModel = idolModel;
            _response = response;
        }

        public void Init(IdolIconManager idolIconManager)
        {
            // アイドルが切り替わるごとにアバターリストを更新する
            idolIconManager.SelectedCharaProfileId
                .Subscribe(e =>
                {
                    // アバターのキャッシュを削除する
                    Rabbit.Hall.AvatarCache.GetInstance().ClearPerPanel();

                    // The list result arrives asynchronously; the preview switches once it is
                    // built (OnCostumeListUpdated).
                    OnCostumeListUpdated(e);
                })
                .AddTo(_disposables);
            // ソートが切り替わるごとにアバターリストを更新する
            _avatarCostumeSortModel.OnSortChanged
                .Subscribe(_ =>
                {
                    // A sort change keeps the selected character, so the list is rebuilt for the
                    // current value of SelectedCharaProfileId.
                    OnCostumeListUpdated(idolIconManager.SelectedCharaProfileId.Value);
                })
                .AddTo(_disposables);
            //アイドルのモデルから着用要求をうけつけたらアバターを着用するようにする
            _idolModel.OnWear.Subscribe(_ =>
            {
                OnWearCostume();
            })
                .AddTo(_disposables);
        }

        /// <summary>
        /// 着替えるときに呼び出される
        /// </summary>
        private void OnWearCostume()
        {
            // Single throws unless exactly one master entry has the previewed item's id, and
            // _currentAvatarCostume must already be set, so a wear request before the first list
            // build fails here.
            MstAvatarItem mstAvatarItem =
                    Cache.mst.AvatarItem.Single(e => e.Value.AvatarItemID == _currentAvatarCostume.AvatarItemId).Value;
            // The request is sent only when the user's item entries contain this item; otherwise a
            // dialog shows the item name inside the not-exist message.
            if (_response.UserAvatarItemInfo.Any(e => e.AvatarItemID == mstAvatarItem.AvatarItemID))
            {
                int charaProfileId = mstAvatarItem.CharaProfileID;
                int costumeId = mstAvatarItem.CostumeID;

                Observable
                    .FromCoroutine<UserAvatarItemInfoResponse>((observer, cancellationToken) =>
                        _changeCostumeRepository.GetResponseCoroutine(observer, cancellationToken, charaProfileId,
                            costumeId))
                    .Subscribe(e =>
                    {
                        _idolModel.SetJumpMotion();
                        // SetWeared(true) raises OnWeared, which makes OnWearedCostumeChanged
                        // clear the worn mark on every other model of the current list.
                        _currentAvatarCostume.SetWeared(true);

                        // Removing before adding keeps one entry per item id and one worn entry
                        // per character, which the Single lookups in UpdateCostumeList and
                        // OnCostumeChanged depend on.
                        _response.UserAvatarItemInfo.RemoveAll(l => l.AvatarItemID == e.AvatarItemID);
                        _response.UserAvatarItemInfo.Add(e);

                        _response.CharaWearInfo.RemoveAll(l =>
                            l.CharaProfileId == charaProfileId);
                        _response.CharaWearInfo.Add(new CharaWearInfoResponse(charaProfileId, e.AvatarItemID));

                    })
                    .AddTo(_disposables);
            }
            else
            {
                DialogManager.Show<MessageDialogController>(false)
                        .SetMessage(String.Format(MST_MESSAGE.HALL.HALL_COSTUME_NOT_EXIST, mstAvatarItem.Name), 0);
            }
        }

        /// <summary>
        /// リストが更新された時に呼び出される
        /// </summary>
        /// <param name="charaProfileId"></param>
        private void OnCostumeListUpdated(int charaProfileId)
        {
            // Clear disposes any pending build and the old models' subscriptions but leaves the
            // group usable for the new ones.
            _costumeListDisposables.Clear();

            _avatarCostumeFactory.Reset();
            _avatarMotionFactory.Reset();

            Observable
                .FromCoroutine<List<AvatarCostumeModel>>((observer, cancellationToken) =>
                    _avatarCostumeFactory.CreateCoroutine(observer, cancellationToken, charaProfileId, _response,
                        _avatarCostumeSortModel.Sort, _avatarCostumeSortModel.Descending,
                        () => _avatarCostumeDetailModel.IsChanging))
                .Subscribe(costumeModels =>
                {
                    UpdateCostumeList(charaProfileId, costumeModels);
                    // UpdateCostumeList runs first so OnCostumeChanged receives the model from the
                    // new list, not one from the previous list.
                    OnCostumeChanged(_currentAvatarCostume);
                })
                .AddTo(_costumeListDisposables);
        }

        /// <summary>
        /// リストの変更通知からアバターを更新する
        /// </summary>
        /// <param name="charaProfileId"></param>
        /// <param name="avatarCostumeModels"></param>
        private void UpdateCostumeList(int charaProfileId, List<AvatarCostumeModel> avatarCostumeModels)
        {
            // Same character, e.g. a sort change for character 5 with item 12 previewed, rebinds
            // to the new list's model with id 12. Another character uses its worn item from
            // CharaWearInfo, otherwise the first model. Each Single throws if the id is absent,
            // and First throws on an empty list.
            if(_currentAvatarCostume != null && _currentAvatarCostume.CharaProfileId == charaProfileId)
            {
                _currentAvatarCostume =
                    avatarCostumeModels.Single(e => e.AvatarItemId == _currentAvatarCostume.AvatarItemId);
            }
            else if (_response.CharaWearInfo.Any(e => e.CharaProfileId == charaProfileId))
            {
                int currentAvatarItemId =
                    _response.CharaWearInfo.Single(e => e.CharaProfileId == charaProfileId).AvatarItemId;
                _currentAvatarCostume = avatarCostumeModels.Single(e => e.AvatarItemId == currentAvatarItemId);
            }
            else
            {
                _currentAvatarCostume = avatarCostumeModels.First();
            }

            avatarCostumeModels.Foreach(
                costumeModel => costumeModel.OnSelected.Subscribe(e => OnCostumeChanged(costumeModel))
                    .AddTo(_costumeListDisposables));
            avatarCostumeModels.Foreach(
                costumeModel => costumeModel.OnWeared.Subscribe(e => OnWearedCostumeChanged(e, avatarCostumeModels))
                    .AddTo(_costumeListDisposables));
        }

        /// <summary>
        /// サムネイルから着用したら一旦着ているアバター以外の着用表示をはずす
        /// </summary>
        /// <param name="avatarItemId"></param>
        /// <param name="avatarCostumeModels"></param>
        private void OnWearedCostumeChanged(int avatarItemId, List<AvatarCostumeModel> avatarCostumeModels)
        {
            // The filter drops the worn item, so every remaining model gets SetWeared(false),
            // which raises no event and so starts no further OnWeared calls; the worn model is
            // left unchanged.
            avatarCostumeModels.Where(e => !(e.AvatarItemId == avatarItemId))
                .Foreach(e => e.SetWeared(e.AvatarItemId == avatarItemId));
        }

        private void OnCostumeChanged(AvatarCostumeModel avatarCostumeModel)
        {
            // IsChanging is set before the asynchronous avatar load, and earlier motion
            // subscriptions are dropped before loading begins.
            _avatarCostumeDetailModel.IsChanging = true;
            _costumeDisposables.Clear();
            Rabbit.Hall.AvatarCache.GetInstance().GetAvatar<Rabbit.Hall.SpineResource>(avatarCostumeModel.AvatarItemId, spineResource =>
            {
                _avatarMotionFactory.Reset();
                _avatarCostumeDetailModel.Reset();

                // 着ているアバターかどうか
                bool wearFlag = _response.UserAvatarItemInfo.Any(e => e.AvatarItemID == avatarCostumeModel.AvatarItemId);
                // 選択中のアバターをまず更新する
                _idolModel.SetSkeletonDataAsset(avatarCostumeModel.AvatarItemId, spineResource, !wearFlag);
                _idolModel.SetStandbyMotion();

                //着ていないアバターの場合、プレビューとなるアバターの情報しか作らない
                if (wearFlag)
                {
                    var userAvatarItemInfo =
                        _response.UserAvatarItemInfo.Single(e => e.AvatarItemID == avatarCostumeModel.AvatarItemId);
                    _avatarCostumeDetailModel.Update(userAvatarItemInfo);
                }
                else
                {
                    _avatarCostumeDetailModel.Update(avatarCostumeModel.AvatarItemId);
                }


                // When reached from OnCostumeListUpdated, _currentAvatarCostume is already this
                // model, so it is deselected and then reselected.
                if (_currentAvatarCostume != null)
                    _currentAvatarCostume.SetSelected(false);
                _currentAvatarCostume = avatarCostumeModel;
                _currentAvatarCostume.SetSelected(true);

                // Stays null for items without a user entry, and the motion factory then receives
                // null.
                UserAvatarItemInfoResponse currentUserAvatarItemInfo = null;
                if (_response.UserAvatarItemInfo.Any(e => e.AvatarItemID == _currentAvatarCostume.AvatarItemId))
                {
                    currentUserAvatarItemInfo =
                        _response.UserAvatarItemInfo.Single(e => e.AvatarItemID == _currentAvatarCostume.AvatarItemId);
                }

                //モーションの更新
                Observable
                    .FromCoroutine<List<AvatarMotionModel>>((observer, cancellationToken) =>
                        _avatarMotionFactory.CreateCoroutine(observer, cancellationToken, _currentAvatarCostume.AvatarItemId, currentUserAvatarItemInfo))
                    .Subscribe(OnCreateAvatarMotions)
                    .AddTo(_costumeDisposables);
            });
        }

        private void OnCreateAvatarMotions(List<AvatarMotionModel> avatarMotions)
        {
            // Each motion's OnMotion is forwarded to the idol model; these subscriptions live in
            // _costumeDisposables and end at the next costume change.
            avatarMotions.AsSafeEnumerable().Foreach(e =>
            {
                e.OnMotion.Subscribe(_idolModel.SetUnlockMotion).AddTo(_costumeDisposables);
            });
        }
    }
}
