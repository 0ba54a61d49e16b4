/*
 * Base state shared by avatar item icons, built from the user's item record and the matching
 * master item. Item ID, description and the new flag come from those two sources. Category, name
 * and rarity are wrapped in reactive properties that are set once in the constructor. Subclasses
 * supply OpenDetail to fill the detail panel for their kind of avatar.
 */
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public abstract class BaseAvatarIconModel
    {
        private readonly int _avatarItemID;
        private readonly string _description;
        private readonly ReactiveProperty<CategoryData> _categoryData;
        private readonly StringReactiveProperty _name;
        private readonly IntReactiveProperty _rare;
        private BoolReactiveProperty _newFlg = new BoolReactiveProperty();

        protected BaseAvatarIconModel(UserHallTopIndexResponse.UserAvatarItemInfo userAvatarItemInfoResponse, MstAvatarItem mstAvatarItem)
        {
            _avatarItemID = userAvatarItemInfoResponse.AvatarItemID;
            _description = mstAvatarItem.Description;
            _newFlg.Value = userAvatarItemInfoResponse.NewFlg;

            _categoryData = new ReactiveProperty<CategoryData>(new CategoryData(mstAvatarItem.Category, mstAvatarItem.AvatarItemID, mstAvatarItem.PositionGroup));
            _name = new StringReactiveProperty(mstAvatarItem.Name);
            _rare = new IntReactiveProperty(mstAvatarItem.Rare);
        }

        public int AvatarItemID { get { return _avatarItemID; } }

        public string Description { get { return _description; } }

        /// <summary>
        /// Unlike the other members, NewFlg is exposed writable; IdolIconModel.OverwriteData clears
        /// it.
        /// </summary>
        public IReactiveProperty<bool> NewFlg { get { return _newFlg; } }

        /// <summary>
        /// Each read of this getter, and of the two below, builds a new ReadOnlyReactiveProperty
        /// over the backing property.
        /// </summary>
        public ReadOnlyReactiveProperty<CategoryData> CategoryData { get { return _categoryData.ToReadOnlyReactiveProperty(); } }

        public ReadOnlyReactiveProperty<string> Name { get { return _name.ToReadOnlyReactiveProperty(); } }

        public ReadOnlyReactiveProperty<int> Rare { get { return _rare.ToReadOnlyReactiveProperty(); } }

        public abstract void OpenDetail(float positionX);
    }
}
