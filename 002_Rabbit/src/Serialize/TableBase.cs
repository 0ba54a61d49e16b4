/*
 * Unity serializes the list of KeyAndValue entries. GetTable turns that list into a Dictionary on
 * its first call and then returns the cached Dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Serialize {
    [Serializable]
	//Key,Valueを保存するクラス
	public class TableBase<TKey,TValue,Type> where Type : KeyAndValue<TKey, TValue>
	{
		[SerializeField]
		private List<Type> list;
        
        private Dictionary<TKey, TValue> table;

        public Dictionary<TKey, TValue> GetTable() {
            // Built only once, so later changes to the list are not reflected. A duplicate key in
            // the list makes Add throw.
            if (table == null)
            {
                Dictionary<TKey, TValue> temp = new Dictionary<TKey, TValue>();
                foreach (Type obj in list)
                {
                    KeyAndValue<TKey, TValue> v = obj;
                    temp.Add(v.Key, v.Value);
                }
                this.table = temp;
            }
            return this.table;
        }
        public List<Type> GetList()
        {
            return this.list;
        }
	}

	//Key,Valueを保存する棚のクラス、Wrapper
	[Serializable]
	public class KeyAndValue<TKey,TValue>
	{
	    /// <summary>
	    /// Public fields, so Unity's serializer stores them.
	    /// </summary>
	    public TKey Key;
	    public TValue Value;
	    
	    //コンストラクタ
	    public KeyAndValue(TKey key , TValue value)
	    {
	        Key = key;
	        Value = value;
	    }
	    
	    //Dictionary.KeyValuePairを渡された場合用のコンストラクタ
	    public KeyAndValue(KeyValuePair<TKey,TValue> pair)
	    {
	        Key = pair.Key;
	        Value = pair.Value;
	    }
	}
}
