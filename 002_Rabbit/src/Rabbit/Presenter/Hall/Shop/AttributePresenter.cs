/*
 * Shows an avatar attribute by writing its Name into the serialized label when Init is called.
 */
using UnityEngine;

namespace Rabbit.Presenter.Hall.Shop
{
    public class AttributePresenter : MonoBehaviour
    {
        //================
        // Inspector
        //================
        [SerializeField] private UILabel _attributeName;

        public void Init(MstAvatarAttribute attribute)
        {
            _attributeName.text = attribute.Name;
        }
    }
}
