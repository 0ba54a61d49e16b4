/*
 * Exposes debug settings (server type, log-to-file, log-all and thread use) as typed properties
 * over a key-value store that AppKvsBase keeps in LocalSqlite under "debug". It is a lazily
 * created singleton reached through instance. Every setting has a companion *_IS_SET flag: each
 * value setter first marks its flag true and then stores the value, so callers can tell an
 * explicitly chosen false or zero from one never written. Reset drops the cached instance before
 * resetting the base, so the next instance access builds a new object.
 */
using UnityEngine;

public sealed class AppKvsDebug : AppKvsBase
{

	public static class KEY
	{
		public static readonly string SERVER_TYPE = "SERVER_TYPE";
		public static readonly string SERVER_TYPE_IS_SET = "SERVER_TYPE_IS_SET";
		public static readonly string LOG_FILE_FLG = "LOG_FILE_FLG";
		public static readonly string LOG_FILE_FLG_IS_SET = "LOG_FILE_FLG_IS_SET";
		public static readonly string LOG_ALL_FLG = "LOG_ALL_FLG";
		public static readonly string LOG_ALL_FLG_IS_SET = "LOG_ALL_FLG_IS_SET";
		public static readonly string USE_THREAD_FLG = "USE_THREAD_FLG";
		public static readonly string USE_THREAD_FLG_IS_SET = "USE_THREAD_FLG_IS_SET";

	}


	private static AppKvsDebug _instance = null;

	private AppKvsDebug()
		: base(LocalSqlite.Instance, "debug")
	{}

	/// <summary>
	/// Built on first access; after Reset the field is null again, and the next read constructs a
	/// fresh object over the same store.
	/// </summary>
	public static AppKvsDebug instance
	{
		get
		{
			if (_instance != null)
			{
				return _instance;
			}
			_instance = new AppKvsDebug();
			return _instance;
		}
	}

	/// <summary>
	/// Starts from the base defaults and writes 0 into each IS_SET flag, so a fresh store reports
	/// every setting as not yet chosen.
	/// </summary>
	protected override TreeData GetDefaultData()
	{
		TreeData data = base.GetDefaultData();
		data[KEY.SERVER_TYPE_IS_SET] = (TreeData)0;
		data[KEY.LOG_FILE_FLG_IS_SET] = (TreeData)0;
		data[KEY.LOG_ALL_FLG_IS_SET] = (TreeData)0;
		data[KEY.USE_THREAD_FLG_IS_SET] = (TreeData)0;
		return data;
	}

	public override void Reset()
	{
		_instance = null;
		base.Reset();
	}

	public APP_DEFINE.ACCESS.SERVER_TYPE serverType
	{
		get
		{
			// With no stored value this returns int.MinValue cast to SERVER_TYPE, so check
			// serverTypeIsSet before trusting the result.
			return (APP_DEFINE.ACCESS.SERVER_TYPE)GetInt(KEY.SERVER_TYPE, int.MinValue);
		}
		set
		{
			this.serverTypeIsSet = true;
			SetInt(KEY.SERVER_TYPE, (int) value);
		}
	}

	public bool serverTypeIsSet
	{
		get
		{
			return GetBool(KEY.SERVER_TYPE_IS_SET, false);
		}
		set
		{
			SetBool(KEY.SERVER_TYPE_IS_SET, value);
		}
	}

	public bool isLogFile
	{
		get
		{
			return GetBool(KEY.LOG_FILE_FLG, false);
		}
		set
		{
			this.isLogFileIsSet = true;
			SetBool(KEY.LOG_FILE_FLG, value);
		}
	}

	public bool isLogFileIsSet
	{
		get
		{
			return GetBool(KEY.LOG_FILE_FLG_IS_SET, false);
		}
		set
		{
			SetBool(KEY.LOG_FILE_FLG_IS_SET, value);
		}
	}

	public bool isLogAll
	{
		get
		{
			return GetBool(KEY.LOG_ALL_FLG, false);
		}
		set
		{
			this.isLogAllIsSet = true;
			SetBool(KEY.LOG_ALL_FLG, value);
		}
	}
	
	public bool isLogAllIsSet
	{
		get
		{
			return GetBool(KEY.LOG_ALL_FLG_IS_SET, false);
		}
		set
		{
			SetBool(KEY.LOG_ALL_FLG_IS_SET, value);
		}
	}

	public bool isUseThread
	{
		get
		{
			return GetBool(KEY.USE_THREAD_FLG, false);
		}
		set
		{
			this.isUseThreadIsSet = true;
			SetBool(KEY.USE_THREAD_FLG, value);
		}
	}

	public bool isUseThreadIsSet
	{
		get
		{
			return GetBool(KEY.USE_THREAD_FLG_IS_SET, false);
		}
		set
		{
			SetBool(KEY.USE_THREAD_FLG_IS_SET, value);
		}
	}
}
