/*
 * Coordinates idol icon creation and selection. Init starts the factory coroutine, mirrors the
 * list's animating flag onto the input guard, and seeds the selected profile id from local
 * storage. Once the icons arrive, each icon's selection toggles the list's open state. A selection
 * that leaves the list closed commits its id both to SelectedCharaProfileId and to local storage.
 * All subscriptions are collected in one CompositeDisposable.
 */
using System.Collections.Generic;
using Rabbit.Model.Hall.Common;
using Rabbit.Model.Hall.Costume;
using UniRx;
using UnityEngine;

namespace Rabbit.Model.Hall.Costume
{
    public class IdolIconManager
    {
        private readonly IIdolIconFactory _idolIconFactory;
        private readonly InputGuardModel _inputGuardModel;
        private readonly IdolIconListModel _idolIconListModel;

        private readonly ReactiveProperty<int> _selectedCharaProfileId = new ReactiveProperty<int>();

        public IReadOnlyReactiveProperty<int> SelectedCharaProfileId
        {
            get { return _selectedCharaProfileId; }
        }

        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        public IdolIconManager(IIdolIconFactory idolIconFactory, InputGuardModel inputGuardModel, IdolIconListModel idolIconListModel)
        {
            _idolIconFactory = idolIconFactory;
            _inputGuardModel = inputGuardModel;
            _idolIconListModel = idolIconListModel;
        }

        public void Init(List<UserAvatarItemInfoResponse> userAvatarItemInfo)
        {
            Observable.FromCoroutine<List<IdolIconModel>>(
                    (observer, cancellationToken) =>
                        _idolIconFactory.CreateCoroutine(observer, cancellationToken, userAvatarItemInfo)
                )
                .Subscribe(OnCreateIdolIcons)
                .AddTo(_disposables);

            _idolIconListModel.Animating.Subscribe(e => _inputGuardModel.Guard.Value = e).AddTo(_disposables);

            // Stored values of 1 or less fall back to profile 1. For example, 0 gives 1 and 4
            // stays 4.
            var willBeSelectedCharaProfiledId = AppKvsLocal.instance.costumeIdolType <= 1 ? 1 : AppKvsLocal.instance.costumeIdolType;
            _selectedCharaProfileId.Value   = willBeSelectedCharaProfiledId;
        }

        private void OnCreateIdolIcons(List<IdolIconModel> idolIconModels)
        {
            idolIconModels.ForEach(e =>
            {
                e.OnSelected.Subscribe(l =>
                {
                    // SwitchOpen runs first, so Open holds the state after this tap. A tap that
                    // closes the list commits the id; a tap that opens it only records the id in
                    // the list model.
                    _idolIconListModel.SwitchOpen(l);

                    if (!_idolIconListModel.Open.Value.Item1)
                    {
                        _selectedCharaProfileId.Value = l;
                        AppKvsLocal.instance.costumeIdolType           = _selectedCharaProfileId.Value;
                    }
                }).AddTo(_disposables);
            });

            var costumeIdolType = AppKvsLocal.instance.costumeIdolType;
            var willBeSelectedCharaProfiledId = costumeIdolType <= 1 ? 1 : costumeIdolType;
            // Runs after the selection subscriptions are in place and resets the list to closed at
            // the stored, clamped id, using the same rule as Init.
            _idolIconListModel.Init(willBeSelectedCharaProfiledId);
        }
    }
}
