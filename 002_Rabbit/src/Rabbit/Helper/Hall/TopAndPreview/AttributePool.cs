/*
 * Recycles attribute objects through a UniRx ObjectPool of Transforms, which creates a new copy of
 * _prefab only when the pool is empty. Rent initialises the AttributePresenter with the
 * attribute's name. Return parks the object under _root before handing it back.
 */
using Rabbit.Model.Hall.TopAndPreview;
using Rabbit.Presenter.Hall.TopAndPreview;
using UniRx.Toolkit;
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    public class AttributePool : MonoBehaviour
    {
        [SerializeField] GameObject _prefab;
        [SerializeField] Transform _root;
        Pool _pool;

        private class Pool : ObjectPool<Transform>
        {
            readonly AttributePool _parent;

            public Pool(AttributePool parent)
            {
                _parent = parent;
            }

            protected override Transform CreateInstance()
            {
                return Instantiate(_parent._prefab).transform;
            }
        }

        void Start()
        {
            // The pool exists only from Start on, so Rent or Return before then finds _pool null.
            _pool = new Pool(this);
        }

        public Transform Rent(AttributeData attributeData)
        {
            var w = _pool.Rent();
            w.GetComponent<AttributePresenter>().Init(attributeData.Name);
            return w;
        }

        public void Return(Transform tr)
        {
            tr.SetParent(_root);
            _pool.Return(tr);
        }
    }
}
