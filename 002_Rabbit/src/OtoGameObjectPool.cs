using UnityEngine;

/// @file OtoGameObjectPool.cs
/// @brief ゲームオブジェクトを配布するプール

/// @class OtoPoolableGameObject
/// @brief ゲームオブジェクトを管理するプール
public class OtoPoolableGameObject : OtoPoolableComponent<Transform>
{
	/// @name PoolableComponent ライフサイクルメソッド
	/// @{

	protected override bool _isExpired
	{
		get
		{
			// The object is counted as expired once it is deactivated, including by the pool's own
			// return.
			return !gameObject.activeSelf;
		}
	}
}

/// @class OtoGameObjectPool
/// @brief ゲームオブジェクト管理用プール
public class OtoGameObjectPool : OtoComponentPool<Transform>
{
	public OtoGameObjectPool(GameObject proto, int initialCapacity = 8) : base(proto.transform, initialCapacity)
	{
		
	}

	public GameObject GetGameObject()
	{
		// Throws if the pool is destructed, because Get then returns null.
		Transform transform = Get();
		return transform.gameObject;
	}

	public void Put(GameObject obj)
	{
		Put(obj.transform);
	}
}
