/*
 * Clones a prototype component into a generic object pool and supplies the hooks the pool calls.
 * CreateObject clones Proto, InitializeObject puts a taken clone under Proto's parent with Proto's
 * local transform, OrphanObject deactivates returned objects and FinalizeObject destroys their
 * GameObjects. A companion debug class reports the pool membership of the poolable component on
 * the same GameObject.
 */
using System;
using UnityEngine;
using OtoUtil;

/// @file  OtoComponentPool.cs
/// @brief コンポーネント配布用プール

public class OtoPoolableDebug<T> : OtoGameObjectDebug
	where T : UnityEngine.Component
{
	protected OtoPoolableComponent<T> _poolable
	{
		get
		{
			OtoPoolableComponent<T> poolable = base.GetComponent<OtoPoolableComponent<T>>();
			return poolable;
		}
	}

	protected override string _log()
	{
		return "Pool = " + _poolable.Pool + ", IsInUse = " + _poolable.IsInUse;
	}
}

public class OtoComponentPool<T> : OtoObjectPool<T>
	where T : UnityEngine.Component
{
	public OtoComponentPool(T proto, int initialCapacity = 8) : base(initialCapacity)
	{
		this.Proto = proto;
	}

	public T Proto
	{
		get;
		protected set;
	}

	public GameObject ProtoObj
	{
		get
		{
			return (Proto) ? Proto.gameObject : null;
		}
	}

	public static void DestructPools(OtoComponentPool<T>[] pools)
	{
		if (pools == null)
		{
			return;
		}
		foreach (OtoComponentPool<T> pool in pools)
		{
			if (pool == null)
			{
				continue;
			}
			// This loops over a copy because Put writes null into the InUseObjects list, and it
			// skips null slots left by earlier returns.
			foreach (T u in pool.InUseObjects.ToArray())
			{
				if (u != null)
				{
					pool.Put(u);
				}
				
			}
		}
		foreach (OtoComponentPool<T> pool in pools)
		{
			if (pool == null)
			{
				continue;
			}
			// Every pool's in-use objects are returned before any pool is destructed, and the
			// array entries are nulled once all are done.
			pool.Destruct();
		}
		
		Array.Clear(pools, 0, pools.Length);
	}

	public override void Destruct()
	{
		base.Destruct();
		this.Proto = null;
	}

	#region OtoObjectPool ライフサイクルメソッド
	/// @name OtoObjectPool ライフサイクルメソッド
	/// @{

	protected override T CreateObject()
	{
		if (Proto == null)
		{
			return null;
		}
		T obj = this.Proto.CloneAs<T>();
		return obj;
	}

	protected override T InitializeObject(T obj)
	{
		if (obj == null)
		{
			return obj;
		}
		Transform transform = obj.transform;
		if (ProtoObj != null)
		{
			Transform protoTransform = ProtoObj.transform;
			transform.parent = protoTransform.parent;
			transform.localPosition = protoTransform.localPosition;
			transform.localRotation = protoTransform.localRotation;
			transform.localScale = protoTransform.localScale;
		}
		return obj;
	}

	protected override void OrphanObject(T obj)
	{
		GameObject gameObject = obj.gameObject;
		// Deactivation happens only while isForceActiate is true, which is its default.
		if (isForceActiate)
		{
			gameObject.SetActive(false);
		}
	}
	
	///@brief 最終的にオブジェクトを行う
	///@param obj　最終的なオブジェクト
	protected override void FinalizeObject(T obj)
	{
		if (obj != null)
		{
			UnityEngine.Object.Destroy(obj.gameObject);
		}
	}
	#endregion
}
