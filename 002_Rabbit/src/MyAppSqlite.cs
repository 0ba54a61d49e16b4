/*
 * Defines the app's SQLite database singletons on top of AppSqlite, each naming its own database
 * file and storage folder. MyAppSqlite adds a cached version field and a default temporary folder.
 * User, local and system databases switch to the save folder, while master and resource stay in
 * the temporary one and also supply a decryption key from configuration. Master, system and
 * resource read their data version lazily from a version table and keep it cached until Reset.
 */
using UnityEngine;
using System;

//===========================
// <summary>アプリ全体用Sqliteのクラス</summary>
//===========================
public class MyAppSqlite : AppSqlite
{
    /// <summary>
    /// -1 means the version has not been read yet; the Version getters treat any other value as
    /// already cached.
    /// </summary>
    protected int version = -1;

    public MyAppSqlite() : base() { }

	public override string Directory { get { return APP_DEFINE.FILE.TEMP_PATH; } }
    /// <summary>
    /// Putting the cache back to -1 makes the next Version read query the database again.
    /// </summary>
    public override void Reset() { version = -1; base.Reset(); }
}

public sealed class UserSqlite : MyAppSqlite
{
    /// <summary>
    /// Created on first access to Instance and kept for the rest of the run.
    /// </summary>
    private static UserSqlite instance;

    private UserSqlite() : base() { }

	public override string Name { get { return APP_DEFINE.FILE.GetFilePathDb(APP_DEFINE.FILE.FILE_NAME.DB_USER, false); } }
	public override string Directory { get { return APP_DEFINE.FILE.SAVE_PATH; } }

    public static UserSqlite Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new UserSqlite();
            }
            return instance;
        }
    }
}

public sealed class LocalSqlite : MyAppSqlite
{
    private static LocalSqlite instance;

    private LocalSqlite() : base() { }

	public override string Name { get { return APP_DEFINE.FILE.GetFilePathDb(APP_DEFINE.FILE.FILE_NAME.DB_LOCAL, false); } }
	public override string Directory { get { return APP_DEFINE.FILE.SAVE_PATH; } }

    public static LocalSqlite Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new LocalSqlite();
            }
            return instance;
        }
    }
}

public sealed class MasterSqlite : MyAppSqlite
{
    /// <summary>
    /// Created when the type is initialised, so the null check in Instance does not normally fire.
    /// </summary>
    private static MasterSqlite instance = new MasterSqlite();

    private MasterSqlite() : base() { }

	public override string Name { get { return APP_DEFINE.FILE.GetFilePathDb(APP_DEFINE.FILE.FILE_NAME.DB_MASTER, false); } }

	public override string EncryptionKey { get { return APP_CONFIG.SECURITY.KEY_DB_DECRYPT_STR; } }
	public static MasterSqlite Instance
	{
		get
		{
			if (instance == null) { instance = new MasterSqlite(); }
			return instance;
		}
	}
	public override int Version
	{
		get
		{
			// With no database file the cached value is returned unchanged, which is -1 unless a
			// read happened earlier.
			if(!Exists) { return version; }
			if(!version.Equals(-1)) { return version; }
			// Set to 0 before the query so a failed read leaves 0 cached and is not retried until
			// Reset. For example, a first call on an existing file goes -1, then 0, then the
			// stored value such as 3, and later calls return 3 without querying.
			version = 0;
			try
			{
				AppData data = GetAllRecords("m_version");
				// Reads the version column of the row keyed MASTER from the m_version table.
				version = (int)(data["MASTER"]["version"]);
			}
			catch(AppException exception) 
			{
				// The exception is handed to AppErrorMonoManager.RemoveException and the getter
				// goes on to return 0.
				AppErrorMonoManager.RemoveException(exception);
			}
			return version;
		}
	}
}

public sealed class SystemSqlite : MyAppSqlite
{
    private static SystemSqlite instance = new SystemSqlite();

    private SystemSqlite() : base() { }

	public override string Name { get { return APP_DEFINE.FILE.GetFilePathDb(APP_DEFINE.FILE.FILE_NAME.DB_SYSINFO, false); } }
	public override string Directory { get { return APP_DEFINE.FILE.SAVE_PATH; } }
	public static SystemSqlite Instance
	{
		get
		{
			if (instance == null) { instance = new SystemSqlite(); }
			return instance;
		}
	}
	public override int Version
	{
		get
		{
			if(!Exists) { return version; }
			// Same caching rule as the master database, reading the SYSTEM row of sys_version.
			if(!version.Equals(-1)) { return version; }
			version = 0;
			try
			{
				AppData data = GetAllRecords("sys_version");
				version = (int)(data["SYSTEM"]["version"]);
			}
			catch(AppException exception)
			{
				AppErrorMonoManager.RemoveException(exception);
			}
			return version;
		}
	}
}

public sealed class ResourceSqlite : MyAppSqlite
{
    private static ResourceSqlite instance;

    private ResourceSqlite() : base() { }
	public override string Name { get { return APP_DEFINE.FILE.GetFilePathDb(APP_DEFINE.FILE.FILE_NAME.DB_RESOURCE, false); } }

	public override string EncryptionKey { get { return APP_CONFIG.SECURITY.KEY_DB_DECRYPT_STR; } }

	public static ResourceSqlite Instance
	{
		get
		{
			if (instance == null) { instance = new ResourceSqlite(); }
			return instance;
		}
	}
	public override int Version
	{
		get
		{
			if (!Exists) { return version; }
			// Same caching rule again, reading the RESOURCE row of resource_version.
			if (!version.Equals(-1)) { return version; }
			version = 0;
			try
			{
				AppData data = GetAllRecords("resource_version");
				version = (int)(data["RESOURCE"]["version"]);
			}
			catch (AppException exception)
			{
				AppErrorMonoManager.RemoveException(exception);
			}
			return version;
		}
	}
}
