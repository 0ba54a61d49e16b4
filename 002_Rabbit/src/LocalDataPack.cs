/*
 * Lazily created singleton whose db property returns LocalSqlite.Instance on every access.
 */
using UnityEngine;

public class LocalDataPack
{
	private static LocalDataPack _instance;

	public LocalDataPack() {}
	public LocalSqlite db { get { return LocalSqlite.Instance; } }
	
	public static LocalDataPack instance
	{
		get 
		{
			if (_instance != null) return _instance;
			_instance = new LocalDataPack();
			return _instance;
		}
	}
		
}
