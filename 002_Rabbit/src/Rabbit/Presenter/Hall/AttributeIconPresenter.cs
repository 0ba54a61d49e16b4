/*
 * Keeps a hall attribute icon's name label in step with the model's Name stream.
 */
using Rabbit.Model.Hall;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall
{
    public class AttributeIconPresenter : MonoBehaviour
    {
        [SerializeField]
        private UILabel _lblname = null;

        private AttributeIconModel _attributeIconModel;
        public void Init(AttributeIconModel attributeIconModel)
        {
            _attributeIconModel = attributeIconModel;
            _attributeIconModel.Name.Subscribe(e =>
            {
                _lblname.text = e;
            });
        }
    }
}
