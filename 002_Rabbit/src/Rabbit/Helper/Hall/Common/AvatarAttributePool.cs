/*
 * Pools attribute label objects built from a prefab through UniRx's ObjectPool. Awake creates the
 * pool. Rent takes or instantiates an object and writes the name into the first UILabel among its
 * children. Return parks the transform under this object before giving it back to the pool.
 */
using UnityEngine;
using UniRx.Toolkit;

namespace Rabbit.Helper.Hall.Common
{
  public class AvatarAttributePool : MonoBehaviour
  {
    [SerializeField]
    private GameObject _avatarAttributePrefab;

    private Pool _pool;

    private void Awake()
    {
      _pool = new Pool( this );
    }

    public Transform Rent(string attributeName)
    {
      var attributeTr = _pool.Rent();
      attributeTr.GetComponentInChildren<UILabel>().text = attributeName;
      return attributeTr;
    }

    public void Return(Transform avatarAttribute)
    {
      avatarAttribute.SetParent(transform);
      _pool.Return(avatarAttribute);
    }

    private class Pool : ObjectPool<Transform>
    {
      private readonly AvatarAttributePool _parent;
      public Pool( AvatarAttributePool parent )
      {
        _parent = parent;
      }
      protected override Transform CreateInstance()
      {
        // The pool calls this only when it has no idle object to reuse.
        return Object.Instantiate(_parent._avatarAttributePrefab).transform;
      }
    }
  }
}
