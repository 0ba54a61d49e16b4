/*
 * Base for pooled Unity components. While IsInUse is set, LateUpdate asks the subclass whether the
 * object has expired and, if so, hands this GameObject's T component to Pool.Put.
 */
using UnityEngine;

public abstract class OtoPoolableComponent<T> : MonoBehaviour where T : Component
{
    protected internal OtoComponentPool<T> Pool;
    protected internal bool IsInUse;

    protected OtoPoolableComponent()
    {}

    public virtual void Awake()
    { }

    public virtual void Start()
    {
        if (!IsInUse)
        {
            return;
        }
    }

    public virtual void LateUpdate()
    {
        if (!IsInUse)
        {
            return;
        }
        if (_isExpired)
        {
            var poolableGameObject = gameObject.GetComponent<T>();
            Pool.Put(poolableGameObject);
        }
    }

    /// <summary>
    /// Subclasses decide when the object is finished. It is polled every frame while IsInUse is
    /// true.
    /// </summary>
    protected abstract bool _isExpired { get; }
}
