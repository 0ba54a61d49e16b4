/*
 * Pools AttributeIconPresenter instances through UniRx's ObjectPool. Init must run before Rent or
 * Return. Rent takes an idle presenter or instantiates one from the prefab, initialises it with
 * the model and returns its transform. Return parks the transform under _root and gives its
 * presenter back to the pool.
 */
using Rabbit.Model.Hall;
using Rabbit.Presenter.Hall;
using UniRx.Toolkit;
using UnityEngine;


namespace Rabbit.Helper.Hall
{
  public class AttributeIconPool : MonoBehaviour, IAttributeIconPool
  {
    [SerializeField]
    private GameObject _prefab;
    
    [SerializeField]
    private Transform _root;

    private Pool _pool;

    public void Init()
    {
      _pool = new Pool(this);
    }

    public Transform Rent(AttributeIconModel attributeIconModel)
    {
      var avatarAttributeIconPresenter = _pool.Rent();
      avatarAttributeIconPresenter.Init(attributeIconModel);
      return avatarAttributeIconPresenter.transform;
    }
    
    public void Return(Transform tr)
    {
      tr.SetParent(_root);
      _pool.Return(tr.GetComponent<AttributeIconPresenter>());
    }

    private class Pool : ObjectPool<AttributeIconPresenter>
    {
      private readonly AttributeIconPool _parent;
      public Pool( AttributeIconPool parent )
      {
        _parent = parent;
      }
      protected override AttributeIconPresenter CreateInstance()
      {
        // The pool calls this only when it has no idle instance to hand out.
        return Object.Instantiate(_parent._prefab).transform.GetComponent<AttributeIconPresenter>();
      }
    }
  }
}
