/*
 * Holds the normal avatar detail panel's fields as writable reactive properties, filled by
 * AvatarDetailModel.OpenNormalAvatarDetail and observed by the view. Until the first open, name,
 * description and attribute list are null and rarity is zero.
 */
using System.Collections.Generic;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class NormalAvatarDetailMdoel
    {
        private readonly ReactiveProperty<string> _name = new ReactiveProperty<string>();
        private readonly ReactiveProperty<List<AttributeData>> _attributeDataList = new ReactiveProperty<List<AttributeData>>();
        private readonly ReactiveProperty<int> _rare = new ReactiveProperty<int>();
        private readonly ReactiveProperty<string> _description = new ReactiveProperty<string>();

        public NormalAvatarDetailMdoel()
        {
        }

        public IReactiveProperty<string> Name { get { return _name; } }

        public IReactiveProperty<List<AttributeData>> AttributeDataList { get { return _attributeDataList; } }

        public IReactiveProperty<int> Rare { get { return _rare; } }

        public IReactiveProperty<string> Description { get { return _description; } }
    }
}
