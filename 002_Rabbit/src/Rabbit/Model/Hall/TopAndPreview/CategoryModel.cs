/*
 * Holds the hall's avatar icon models grouped by category and decides which group
 * AvatarIconListModel shows. It also tracks whether the category panel is open and which sound to
 * play when it toggles. Init selects the Idol group and places every icon; later calls update the
 * icons in place from server responses. OnUpdate fires after Init and after OverwriteData, and
 * Category is force-notified on every switch, even to the same category.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class CategoryModel
    {
        /// <summary>
        /// Its Guard property is exposed as Animating, so callers read and write the shared input
        /// guard through this model.
        /// </summary>
        private readonly InputGuardModel _inputGuardModel;
        private readonly AvatarIconListModel _avatarIconListModel;
        private readonly List<NormalAvatarIconModel> _normalAvatarIconModels;
        private readonly List<StageItemIconModel> _stageItemIconModels;
        private readonly List<IdolIconModel> _idolIconModels;
        /// <summary>
        /// Holds the panel's open state. ChangeCategory and ForceOpen only ever set it to true, and
        /// only ForceClose sets it to false.
        /// </summary>
        private readonly ReactiveProperty<bool> _opened = new ReactiveProperty<bool>();
        private readonly ReactiveProperty<CATEGORY> _category = new ReactiveProperty<CATEGORY>();
        /// <summary>
        /// Holds the last requested toggle sound. A plain Value assignment in UniRx notifies only
        /// when the value changes, so two closes in a row with the same ID emit only once.
        /// </summary>
        private readonly ReactiveProperty<APP_DEFINE.SE_ID> _toggleSe = new ReactiveProperty<APP_DEFINE.SE_ID>();
        private readonly Subject<Unit> _updateSubject = new Subject<Unit>();

        public CategoryModel(InputGuardModel inputGuardModel, AvatarIconListModel avatarIconListModel, List<NormalAvatarIconModel> normalAvatarIconModels, List<StageItemIconModel> stageItemIconModels, List<IdolIconModel> idolIconModels)
        {
            _inputGuardModel       = inputGuardModel;
            _avatarIconListModel   = avatarIconListModel;
            _normalAvatarIconModels = normalAvatarIconModels;
            _stageItemIconModels   = stageItemIconModels;
            
            // Keeps idols sorted by their master CharaProfileID. The indexer throws if an icon's
            // item ID has no master entry.
            _idolIconModels        = idolIconModels.OrderBy(m=>Cache.mst.AvatarItem[m.AvatarItemID].CharaProfileID).ToList();
        }

        public IReactiveProperty<bool>      Animating  => _inputGuardModel.Guard;
        public IReadOnlyReactiveProperty<bool>      Open       => _opened;
        public IReadOnlyReactiveProperty<CATEGORY>      Category   => _category;
        public IReadOnlyReactiveProperty<APP_DEFINE.SE_ID>    ToggleSe   => _toggleSe;
        public IObservable<Unit>          OnUpdate   => _updateSubject;

        /// <summary>
        /// Fills the list with idols first, then places every icon, then signals OnUpdate.
        /// </summary>
        public void Init()
        {
            Change(CATEGORY.Idol);
            
            _idolIconModels        .ForEach(e => e.Locate());
            _stageItemIconModels   .ForEach(e => e.Locate());
            _normalAvatarIconModels.ForEach(e => e.Locate());

            _updateSubject.OnNext(Unit.Default);
        }

        /// <summary>
        /// For Idol, only icons with WearFlg set are counted, so an unworn new idol does not flag
        /// the category. Every stage item icon counts, and for other categories the normal icons
        /// are filtered by their CategoryData.
        /// </summary>
        public bool ContainsNewAvatar(CATEGORY category)
        {
            var ret = false;
            switch (category)
            {
                case CATEGORY.Idol:
                    ret = _idolIconModels.Where(e=>e.WearFlg).Any(e => e.NewFlg.Value);
                    break;
                case CATEGORY.StageItem:
                    ret = _stageItemIconModels.Any(e => e.NewFlg.Value);
                    break;
                default:
                    ret = _normalAvatarIconModels.Where(e=>e.CategoryData.Value.Category == category).Any(e => e.NewFlg.Value);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Pushes the matching subset of icons to the list model. For a normal category such as
        /// Frame, only icons whose CategoryData says Frame are passed.
        /// </summary>
        private void Change(CATEGORY category)
        {
            switch (category)
            {
                case CATEGORY.Idol:
                    _avatarIconListModel.SetIdolIcons(_idolIconModels);
                    break;
                case CATEGORY.StageItem:
                    _avatarIconListModel.SetStageItemIcons(_stageItemIconModels);
                    break;
                default:
                    _avatarIconListModel.SetNormalAvatarIcons(_normalAvatarIconModels.Where(e => e.CategoryData.Value.Category == category).ToList());
                    break;
            }
            // The forced notify makes subscribers react even when the same category is chosen
            // again.
            _category.SetValueAndForceNotify(category);
        }

        /// <summary>
        /// While the panel is closed, a call only opens it and sets the open sound, leaving the
        /// category unchanged. While it is open, a call sets the close sound and switches to the
        /// requested category.
        /// </summary>
        public void ChangeCategory(CATEGORY category)
        {
            if (!_opened.Value)
            {
                _opened    .Value = true;
                _toggleSe  .Value = APP_DEFINE.SE_ID.HALL_CATEGORY_OPEN;
            }
            else
            {
                _toggleSe.Value = APP_DEFINE.SE_ID.HALL_CATEGORY_CLOSE;
                Change(category);
            }
        }

        public void ForceOpen()
        {
            // The forced notify fires subscribers even if the panel is already open, which a plain
            // assignment would not do.
            _opened.SetValueAndForceNotify(true);
            _stageItemIconModels.Foreach(e=>e.ResetCorrectVectorGetter());
        }

        public void ForceClose()
        {
            _opened.SetValueAndForceNotify(false);
        }

        public void Reset()
        {
            _idolIconModels        .ForEach(e=>e.Reset());
            _stageItemIconModels   .ForEach(e=>e.Reset());
            _normalAvatarIconModels.ForEach(e=>e.Reset());
        }

        public void OverwriteData()
        {
            _idolIconModels        .ForEach(e=>e.OverwriteData());
            _stageItemIconModels   .ForEach(e=>e.OverwriteData());
            _normalAvatarIconModels.ForEach(e=>e.OverwriteData());
            
            _updateSubject.OnNext(Unit.Default);
        }

        /// <summary>
        /// Idol and normal icons each take at most one BodyList entry, and a duplicate ID there
        /// throws. Stage item icons take the list of all matching entries, which may be empty or
        /// hold several. playEffect reaches only the normal icons.
        /// </summary>
        public void UpdateData(UserHallTopIndexResponse.AvatarSet avatarSet, bool playEffect)
        {
            _idolIconModels.ForEach(e =>
            {
                var body = avatarSet.BodyList.SingleOrDefault(l => e.AvatarItemID == l.AvatarItemID);
                e.UpdateData(body);
            });
            _stageItemIconModels.ForEach(e =>
            {
                var body = avatarSet.BodyList.Where(l => e.AvatarItemID == l.AvatarItemID).ToList();
                e.UpdateData(body);
            });
            _normalAvatarIconModels.ForEach(e =>
            {
                var body = avatarSet.BodyList.SingleOrDefault(l => e.AvatarItemID == l.AvatarItemID);
                e.UpdateData(body, playEffect);
            });

            // Re-sends the idol list so a visible Idol page reflects the new data. Other
            // categories are not pushed to the list model here.
            if (_category.Value == CATEGORY.Idol)
            {
                Change(CATEGORY.Idol);
            }
        }

        /// <summary>
        /// An idol is marked worn when any entry in the wear info carries its item ID. The master
        /// lookup throws unless exactly one value matches.
        /// </summary>
        public void UpdateCostume(List<CharaWearInfoResponse> charaWareInfo)
        {
            _idolIconModels.ForEach(e =>
            {
                var mstAvatarItem = Cache.mst.AvatarItem.Single(l => l.Value.AvatarItemID == e.AvatarItemID).Value;
                var isWear        = charaWareInfo.Any(l => l.AvatarItemId == mstAvatarItem.AvatarItemID);
                e.SetWeared(isWear);
            });
        }
        
        /// <summary>
        /// Only idols whose ID appears in the given list are updated, and a duplicate ID in that
        /// list makes Single throw.
        /// </summary>
        public void UpdateUserAvatarItemInfo(List<UserHallTopIndexResponse.UserAvatarItemInfo> userAvatarItemInfo)
        {
            _idolIconModels.Where(e => userAvatarItemInfo.Any(l => l.AvatarItemID == e.AvatarItemID)).Foreach(e =>
            {
                e.UpdateAvatarItemExp(userAvatarItemInfo.Single(l=>l.AvatarItemID == e.AvatarItemID));
            });
        }
    }
}
