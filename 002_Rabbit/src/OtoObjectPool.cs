using System;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;

/// @file OtoObjectPool.cs
/// @brief ObjectPool,ComponentPoolのソースファイルです.

/// @class OtoObjectPool<T>
/// @brief Object 型のプール抽象クラスです.
public abstract class OtoObjectPool<T>
	where T : class
{
	// Object 保管用スタック
	private Stack<T> _pool;

	// 使用中のオブジェクト管理用スタック
	private List<T> _inUse;

	#region ObjectPool 入出力メソッド
	/// @name ObjectPool入出力メソッド
	/// @{

	/// @brief プールに新規のオブジェクトを追加する抽象関数です.
	protected abstract T CreateObject();

	/// @brief  プールにオブジェクトを返却する際に，自動的に非アクティブにするかどうかを取得，設定する．
	public bool isForceActiate = true;

	/// @brief 初期化します, 初期化.
	/// @param initialCapacity 最初に確保してする容量
	public OtoObjectPool(int initialCapacity = 10)
	{
		_pool = new Stack<T>(initialCapacity);
		_inUse = new List<T>(initialCapacity);
	}

	/// @brief 指定した数だけプールの中にアセットを補充します.
	/// @param count 補充する数
	public void Prefill(int count)
	{
		// 実際に必要な数を算出.
		count -= _pool.Count;
		
		// 必要な分だけ，アセットを追加
		for (var i = 0; i < count; ++i)
		{
			// 新規オブジェクトを作成.
			T obj = CreateObject();
			
			// オブジェクトの作成が成功していたら,  
			if (obj != null)
			{
				_pool.Push(obj);
			}
		}
	}
	
	///@brief デスラクトします.
	~OtoObjectPool()
	{
		
	}
	
	/// <summary>
	/// After this, Get returns null and Put does nothing, because both lists are null.
	/// </summary>
	public virtual void Destruct()
	{
		if (_inUse != null)
		{
			foreach (T obj in _inUse)
			{
				FinalizeObject(obj);
			}
			_inUse = null;
		}
		if (_pool != null)
		{
			foreach (T obj in _pool)
			{
				FinalizeObject(obj);
			}
			_pool = null;
		}
	}

	/// @brief 使用中のオブジェクトリストにオブジェクトを追加します.
	/// @param[in] obj 追加するオブジェクト
	private void _AddToInUseObject(T obj)
	{
		// Put leaves null holes in _inUse so that indices stay stable; a hole is refilled here
		// before the list grows.
		int emptyIndex = _inUse.IndexOf(null);
		if (emptyIndex != -1)
		{
			_inUse[emptyIndex] = obj;
			return;
		}
		_inUse.Add(obj);
	}
	
	/// @brief プールからオブジェクトを 1 個取得します.
	/// @return プールアセットとプールオブジェクト配列から所得したオブジェクト
	public T Get()
	{
		// Both push returns and new creations go through InitializeObject before being handed out.
		if (_pool == null) return null;
		
		// プールとプールオブジェクトのスタックにアセットがあれば，取得. なければ新規に生成.
		T obj = _pool.Count > 0 ? _pool.Pop() : CreateObject();
		
		// プールから取得したオブジェクトが null でなければ,  
		if (obj != null)
		{
			// 新規オブジェクトの初期化.
			InitializeObject(obj);
			
			// 使用中のオブジェクト管理用の配列に追加
			_AddToInUseObject(obj);
		}
		return obj;
	}
	
	/// @brief 使用中アセットリストから，指定したアセットを削除し，再利用できるようにする
	/// @param obj 削除するアセット
	public void Put(T obj)
	{
		if (_inUse == null)
		{
			return;
		}
		// An object not in use gives -1, which PutWithIndex rejects with a log.
		int index = _inUse.IndexOf(obj);
		PutWithIndex(index);
	}

	/// @brief 使用中アセットリストのインデックスから，使用中アセットリストから削除し，再利用する.
	/// @param index アセットリストのインデックス
	public void PutWithIndex(int index)
	{
		if (_inUse == null)
		{
			return;
		}
		if (index < 0 || index >= _inUse.Count)
		{
			UnityEngine.Debug.Log("out ob Lange: index=" + index +
				", inUseCount=" + _inUse.Count);
			return;
		}
		T obj = _inUse[index];
		// The slot is nulled, not removed, so other in-use indices keep pointing at the same
		// objects.
		_inUse[index] = null;
	
		OrphanObject(obj);
		_pool.Push(obj);
	}

	/// @brief 使用中オブジェクト配列を返します.
	public List<T> InUseObjects
	{
		// The list can hold null holes left by Put.
		get
		{
			return _inUse;
		}
	}

	/// @brief プール中のオブジェクトスタックを返します.
	public Stack<T> InPoolObjects
	{
		get
		{
			return _pool;
		}
	}
	#endregion

	#region ObjectPool ライフサイクルメソッド
	/// @name ObjectPoolライフサイクルメソッド
	/// @{

	/// @brief プールからアセットを取り出した際に，アセットとそして，アセットに紐づく派生クラスを使用可能な状態にします.
	/// @param obj [in] アセット
	/// @return オブジェクトの初期化をおこなった，プールのアセット
	protected virtual T InitializeObject(T obj)
	{
		return obj;
	}

	/// @brief プールにオブジェクトを返却した際に，アセットとそして，アセットに紐づく派生クラスを，再利用できるように，クリーンにアップします.
	/// @param obj [in] オブジェクト
	protected virtual void OrphanObject(T obj)
	{
	}

	/// @brief ファイナライズオブジェクト.
	/// @param obj [in] オブジェクト
	protected virtual void FinalizeObject(T obj)
	{
	}

	/// @brief 提示した文字列をフォーマットする.
	public string FormatAsLog(string caller, string msg)
	{
		string callerFullName = this.GetType().ToString() + "." + caller;
		string whole = callerFullName;
		if (msg != null)
		{
			whole = whole + ": " + msg;
		}
		return whole;
	}

	[Conditional("OTO_DEBUG_OBJECT_POOL")]
	///@brief まな版オペレーションのデバッグ自己形成.
	public void Debug(string caller)
	{
	}

	/// @brief まな版オペレーションのデバッグ自己形成.
	[Conditional("OTO_DEBUG_OBJECT_POOL")]
	public void Debug(string caller, string msg)
	{
	}

	/// @brief まな版オペレーションのデバッグ自己形成.
	[Conditional("OTO_DEBUG_OBJECT_POOL")]
	public void Debug(string caller, string msg, UnityEngine.Object obj)
	{
	}

	/// @}
	#endregion
}
