/*
 * Holds an attribute id and name fixed at construction and exposes them as read-only reactive
 * properties for binding.
 */
using UniRx;

namespace Rabbit.Model.Hall
{
    public class AttributeIconModel : IAttributeIconModel
    {
        private readonly ReactiveProperty<int> _attributeId;
        private readonly ReactiveProperty<string> _name;

        public AttributeIconModel(int id, string name)
        {
            _attributeId = new ReactiveProperty<int>(id);
            _name = new ReactiveProperty<string>(name);
        }

        public IReadOnlyReactiveProperty<int> AttributeId => _attributeId;
        public IReadOnlyReactiveProperty<string> Name => _name;
    }
}
