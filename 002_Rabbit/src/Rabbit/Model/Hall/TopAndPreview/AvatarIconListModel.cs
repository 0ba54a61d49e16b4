/*
 * Holds three reactive icon lists for the hall screen, and at most one of them is non-null at a
 * time. Each setter first nulls all three through Clear and then publishes its own list.
 * Subscribers therefore see the other lists drop to null before the new list arrives. A separate
 * subject passes list-state values on to observers without storing them.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class AvatarIconListModel
    {
        private readonly ReactiveProperty<List<IdolIconModel>> _idolIconModels = new ReactiveProperty<List<IdolIconModel>>();
        public IReadOnlyReactiveProperty<List<IdolIconModel>> IdolIconModels => _idolIconModels;

        private readonly ReactiveProperty<List<StageItemIconModel>> _stageItemIconModels = new ReactiveProperty<List<StageItemIconModel>>();
        public IReadOnlyReactiveProperty<List<StageItemIconModel>> StageItemIconModels => _stageItemIconModels;

        private readonly ReactiveProperty<List<NormalAvatarIconModel>> _normalAvatarIconModels = new ReactiveProperty<List<NormalAvatarIconModel>>();
        public IReadOnlyReactiveProperty<List<NormalAvatarIconModel>> NormalAvatarIconModels => _normalAvatarIconModels;

        private readonly Subject<AvatarIconListState> _avatarIconListStateSubject = new Subject<AvatarIconListState>();
        public IObservable<AvatarIconListState> OnAvatarIconListStateChanged => _avatarIconListStateSubject;

        public void SetNormalAvatarIcons(List<NormalAvatarIconModel> normalAvatarIconModels)
        {
            Clear();
            _normalAvatarIconModels.Value = normalAvatarIconModels;
        }

        public void SetStageItemIcons(List<StageItemIconModel> stageItemIconModels)
        {
            Clear();
            _stageItemIconModels.Value = stageItemIconModels;
        }

        public void SetIdolIcons(List<IdolIconModel> idolIconModels)
        {
            Clear();
            // Only idol icons with WearFlg true are published, so an input of five icons with two
            // worn yields a list of two.
            _idolIconModels.Value = idolIconModels.Where(e => e.WearFlg == true).ToList();
        }

        private void Clear()
        {
            // Assigning null to a list that is already null raises no notification, because
            // ReactiveProperty skips values equal to the current one.
            _normalAvatarIconModels.Value = null;
            _stageItemIconModels.Value = null;
            _idolIconModels.Value = null;
        }

        public void SetAvatarIconListState(AvatarIconListState avatarIconListState)
        {
            // A Subject keeps no current value, so an observer that subscribes later never
            // receives states sent before it.
            _avatarIconListStateSubject.OnNext(avatarIconListState);
        }
    }
}
