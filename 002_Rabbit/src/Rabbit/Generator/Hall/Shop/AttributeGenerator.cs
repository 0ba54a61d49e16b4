/*
 * Creates attribute icons for the shop. Each call instantiates the prefab, fills its presenter
 * with the attribute, and returns the presenter's transform.
 */
using Rabbit.Presenter.Hall.Shop;
using UnityEngine;

namespace Rabbit.Generator.Hall.Shop
{
    public class AttributeGenerator : MonoBehaviour
    {
        [SerializeField] private GameObject _attributePrefab;

        public Transform Generate(MstAvatarAttribute attribute)
        {
            var attributeObject = Instantiate(_attributePrefab);
            // The prefab must carry an AttributePresenter, or GetComponent returns null and Init
            // fails.
            var presenter = attributeObject.GetComponent<AttributePresenter>();
            presenter.Init(attribute);
            return presenter.transform;
        }
    }
}
