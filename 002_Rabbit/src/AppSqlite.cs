using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rabbit.Utils.Storage;

public class AppSqlite
{
    /// <summary>
    /// null means closed, which is what IsOpened tests and what every helper checks before opening.
    /// </summary>
    private SQLiteDB db;
    private readonly string directory;
    private readonly string name;
    private readonly string encryptionKey;
    /// <summary>
    /// Per-table schema caches filled by GetScheme and replaced with empty ones by Reset.
    /// </summary>
    private Dictionary<string, List<string>> primaryKeys;
    private Dictionary<string, List<string>> columns;

    public AppSqlite()
    {
        this.primaryKeys = new Dictionary<string, List<string>>();
        this.columns = new Dictionary<string, List<string>>();
    }
    public AppSqlite(string directory, string name, string encryptionKey = null)
        : this()
    {
        this.directory = directory;
        this.name = name;
        this.encryptionKey = encryptionKey;
    }

    /// <summary>
    /// Close defaults to forceClose true, so the finalizer closes encrypted databases too.
    /// </summary>
    ~AppSqlite()
    {
        this.Close();
    }

    public virtual string Directory
    {
        get { return this.directory; }
    }

    public virtual string Name
    {
        get { return this.name; }
    }

    public virtual string EncryptionKey
    {
        get { return this.encryptionKey; }
    }

    /// <summary>
    /// The file on disk is named by the hash of Name, not by Name itself. Exists and Open both use
    /// this path.
    /// </summary>
    public string FullPath
    {
        get { return Path.Combine(this.Directory, FileManager.Instance.ToHash(this.Name, false)); }
    }

    /// <summary>
    /// The base returns 0, so IsEnable is true only when a subclass returns a positive version and
    /// the file exists.
    /// </summary>
    public virtual int Version
    {
        get { return 0; }
    }

    public bool Exists
    {
        get { return File.Exists(this.FullPath); }
    }

    public bool IsEnable
    {
        get
        {
            if (this.Exists == false)
            {
                return false;
            }

            return Version > 0;
        }
    }

    public virtual bool IsEncrypted
    {
        get { return string.IsNullOrEmpty(this.EncryptionKey) == false; }
    }

    public bool IsOpened
    {
        get { return this.db != null; }
    }

    public virtual void Reset()
    {
        this.Close();
        this.primaryKeys = new Dictionary<string, List<string>>();
        this.columns = new Dictionary<string, List<string>>();
    }

    /// <summary>
    /// With forceClose false, an encrypted connection is left open. The helpers pass false, so only
    /// explicit Close calls, Reset and the finalizer close it. The finally block sets db to null
    /// even when closing throws.
    /// </summary>
    public void Close(bool forceClose = true)
    {
        // 暗号化している場合は基本的に閉じない（読みの方針）
        if (forceClose == false && this.IsEncrypted == true)
        {
            return;
        }

        if (this.db == null)
		{
			return;
		}

        try
        {
            this.db.Close();
        }
        catch(IOException e)
        {
            // ストレージ容量不足となった場合に表示するエラーダイアログへ遷移
            if (LocalStorage.HasCapacity (0) == false)
            {
                throw new AppException (APP_DEFINE.ERROR.FE11200,e);
            }
            else
            {
                throw ;
            }
        }
        finally
        {
            this.db = null;
        }

        
    }

    /// <summary>
    /// Does nothing if already open. If the file does not exist it returns with db still null, so
    /// callers must check db afterwards. With reset true, Rekey runs before Key with the same key.
    /// Any failure closes the connection and throws FE11200 (no storage capacity) or FE11202.
    /// </summary>
    public void Open(bool reset = false)
    {
        if (this.db == null)
        {
            if (this.Exists == false)
            {
                return;
            }

            // Assigned before db.Open so that the Close calls in the catch blocks can close the
            // handle and null it.
            db = new SQLiteDB();

            AppDebug.Log(string.Format("[DB Open] path = {0}", FullPath), AppDebug.LogType.Sql);

            try
            {
                db.Open(this.FullPath);
                if (string.IsNullOrEmpty(this.EncryptionKey) == false)
                {
                    // Key差し替え
                    if (reset == true)
                    {
                        db.Rekey(this.EncryptionKey);
                    }

                    // Key設定
                    db.Key(this.EncryptionKey);
                }
            }
            catch (IOException e)
            {
                Close();
                // ストレージ容量不足となった場合に表示するエラーダイアログへ遷移
                if (LocalStorage.HasCapacity (0) == false)
                {
                    throw new AppException (APP_DEFINE.ERROR.FE11200,e);
                }
                else
                {
                    throw new AppException (APP_DEFINE.ERROR.FE11202,e);
                }
            }
            catch (Exception e)
            {
                Close();
                throw new AppException(APP_DEFINE.ERROR.FE11202,e);
            }
        }
    }

    /// <summary>
    /// Open の別名(デバッグツール用). rekey は Open の reset と同じ.
    /// </summary>
    public void OpenDB(bool rekey = false)
    {
        this.Open(rekey);
    }

    /// <summary>
    /// Close の別名(デバッグツール用).
    /// </summary>
    public void CloseDB(bool forceClose = true)
    {
        this.Close(forceClose);
    }

    /// <summary>
    /// Every row of the table in table order, each a map of column name to string value, for
    /// wrapping in a TreeData. The connection must be open.
    /// </summary>
    public List<object> GetListAll(string tableName)
    {
        List<object> list = new List<object>();
        // CreateOuery returns null only after it has deleted the database, in which case the list
        // is empty. The connection is not opened here.
        SQLiteQuery query = this.CreateOuery("SELECT * FROM " + tableName);
        if (query == null)
        {
            return list;
        }
        while (query.Step())
        {
            Dictionary<string, object> row = new Dictionary<string, object>();
            foreach (string column in query.Names)
            {
                // Every column is read as a string, whatever its SQLite type.
                row[column] = query.GetString(column);
            }
            list.Add(row);
        }
        query.Release();
        return list;
    }

    /// <summary>
    /// Runs one statement with a single Step, so at most the first result row is produced. The
    /// connection is opened if needed and closed again with forceClose false. A failure is logged
    /// and thrown as FE11203.
    /// </summary>
    public bool Query(string sql)
    {
        bool isOpened = (this.db != null);
        if (isOpened == false)
        {
            this.Open();
        }
        
        var query = CreateOuery(sql);
        bool isSuccess = true;

        try
        {
            if (query != null)
            {
                query.Step();
            }
        }
        catch (Exception e)
        {
            isSuccess = false;

            AppDebug.LogError("[DB Query Error] sql = " + sql, AppDebug.LogType.Sql);
            throw new AppException(APP_DEFINE.ERROR.FE11203,e);
        }
        finally
        {
            if (query != null)
            {
                query.Release();
            }

            if (isOpened == false)
            {
                this.Close(false);
            }
        }

        return isSuccess;
    }

    /// <summary>
    /// A ";" is appended to sql. If preparation fails on the delete-target page, the database is
    /// deleted and null is returned. Otherwise it is marked corrupted and FE11216 to FE11219 is
    /// thrown for the user, local, master or resource database, or FE11220 for any other name.
    /// </summary>
    public SQLiteQuery CreateOuery(string sql)
    {
        try
        {
            return new SQLiteQuery(this.db, sql + ";");
        }
        catch(Exception e)
        {
            // DBCloseページにおいて、DB Corruptエラーが発生した場合は
            // 無条件でdbを削除する
            if(AppMgrs.scene.cacheFileMgr.IsDeleteTargetPage)
            {
                AppMgrs.scene.cacheFileMgr.DeleteDB(Name);
                return null;
            }
            else
            {
                AppMgrs.scene.cacheFileMgr.AddCorruptedDB(Name);
                if (Name == APP_DEFINE.FILE.GetFilePathDb(APP_DEFINE.FILE.FILE_NAME.DB_USER, false))
                {
                    throw new AppException(APP_DEFINE.ERROR.FE11216,e);
                }
                else if (Name == APP_DEFINE.FILE.GetFilePathDb(APP_DEFINE.FILE.FILE_NAME.DB_LOCAL, false))
                {
                    throw new AppException(APP_DEFINE.ERROR.FE11217,e);
                }
                else if (Name == APP_DEFINE.FILE.GetFilePathDb(APP_DEFINE.FILE.FILE_NAME.DB_MASTER, false))
                {
                    throw new AppException(APP_DEFINE.ERROR.FE11218,e);
                }
                else if (Name == APP_DEFINE.FILE.GetFilePathDb(APP_DEFINE.FILE.FILE_NAME.DB_RESOURCE, false))
                {
                    throw new AppException(APP_DEFINE.ERROR.FE11219,e);
                }
                else
                {
                    throw new AppException(APP_DEFINE.ERROR.FE11220,e);
                }
            }
        }
        
    }

    /// <summary>
    /// Example: for a table (id INTEGER PRIMARY KEY, name TEXT), the columns are [id, name] and the
    /// primary keys are [id]. Cached lists are handed out directly, so callers share them. The
    /// method returns false when there are no columns, as for a missing table, or no primary key.
    /// </summary>
    private bool GetScheme(string table, out List<string> outputPrimaryKeys, out List<string> outputColumns)
    {
        outputPrimaryKeys = (this.primaryKeys.ContainsKey(table) == true) ? this.primaryKeys[table] : new List<string>();
        outputColumns = (this.columns.ContainsKey(table) == true) ? this.columns[table] : new List<string>();

        if (outputPrimaryKeys.Count == 0 || outputColumns.Count == 0)
        {
            //プライマリーキーがない場合は先に取得する
            bool isOpened = (this.db != null);
            if (isOpened == false)
            {
                this.Open();
            }

            string sql = "PRAGMA table_info('" + table + "');";
            var query = this.CreateOuery(sql);
            if (query == null)
            {
                AppDebug.LogError(string.Format("[SQLite Get Scheme Create Query Null] table = {0}", table), AppDebug.LogType.Sql);

                if (isOpened == false)
                {
                    this.Close(false);
                }

                return false;
            }

            while (query.Step() == true)
            {
                outputColumns.Add(query.GetString("name"));
                // pk is above 0 only for primary-key columns. For a composite key, each key column
                // gets its own position.
                if (query.GetInteger("pk") > 0)
                {
                    outputPrimaryKeys.Add(query.GetString("name"));
                }
            }

            query.Release();

            if (isOpened == false)
            {
                this.Close(false);
            }

            // Cached even when empty, so a table without a primary key is queried again on every
            // call.
            this.primaryKeys[table] = outputPrimaryKeys;
            this.columns[table] = outputColumns;
        }

        if (outputPrimaryKeys.Count == 0 || outputColumns.Count == 0)
        {
            AppDebug.LogError(string.Format("[SQLite Get Scheme Error] table = {0}", table), AppDebug.LogType.Sql);
            return false;
        }

        return true;
    }

    /// <summary>
    /// With primary keys [a, b], a row where a="1" and b="2" is stored at result["1"]["2"]. With
    /// isList false, only the first row is returned as a flat map, or an empty map if there are no
    /// rows. If the connection cannot be opened, or any step throws, the database is deleted and
    /// null is returned. When isList is true, targetPrimaryKeys must not be empty.
    /// </summary>
    private AppData GetRecords(string sql, List<string> targetPrimaryKeys, List<string> targetColumns = null, bool isList = true)
    {
        TreeData result = TreeData.Map;
        TreeData row = TreeData.Map;

        bool isOpened = (this.db != null);
        if (isOpened == false)
        {
            this.Open();
        }

        if (this.db == null)
        {
            AppMgrs.scene.cacheFileMgr.DeleteDB(Name);
            return null;
        }
        try
        {
            var query = CreateOuery(sql);

            while (query.Step())
            {
                row = TreeData.Map;

                // When no columns are passed, the first row's names are reused for every later
                // row.
                targetColumns = targetColumns ?? new List<string>(query.Names);
                targetColumns.ForEach(column =>
                {
                    row[column] = (string)query.GetString(column);
                });

                if (isList == false)
                {
                    break;
                }

                var currentData = result;

                // Every key except the last adds one level of nesting, creating a map the first
                // time a key value is seen.
                for (int i = 0; i < targetPrimaryKeys.Count - 1; ++i)
                {
                    string keyString = (string)row[targetPrimaryKeys[i]];

                    if (currentData.ContainsKey(keyString) == false)
                    {
                        currentData[keyString] = TreeData.Map;
                    }
                    currentData = (TreeData)currentData[keyString];
                }

                string key = targetPrimaryKeys[targetPrimaryKeys.Count - 1];
                string value = (string)row[key];
                currentData[value] = row;
            }

            query.Release();

            if (isOpened == false)
            {
                this.Close(false);
            }

            return (isList == false) ? row : result;

        }
        catch (Exception e)
        {
            AppDebug.LogError("[SQLite] db error. " + e);
            // The handle is dropped without closing before the file is deleted.
            db = null;
            AppMgrs.scene.cacheFileMgr.DeleteDB(Name);
        }

        return null;
        
    }

    /// <summary>
    /// Unlike GetRecordsFromTableByKey, a schema failure here deletes the database before returning
    /// null.
    /// </summary>
    public AppData GetAllRecords(string tableName)
    {
        List<string> targetPrimaryKeys;
        List<string> targetColumns;

        bool isSuccess = this.GetScheme(tableName, out targetPrimaryKeys, out targetColumns);
        if (isSuccess == false)
        {
            AppMgrs.scene.cacheFileMgr.DeleteDB(Name);
            return null;
        }

        string sql = "SELECT * FROM " + tableName + string.Empty;

        return this.GetRecords(sql, targetPrimaryKeys, targetColumns);
    }

    /// <summary>
    /// Accepts either a string[] or a single string. Any other type makes the string cast throw.
    /// Columns come from the result set.
    /// </summary>
    public AppData GetRecordsBySql(string sql, object targetPrimaryKeys)
    {
        List<string> _targetPrimaryKeys;
        if (targetPrimaryKeys is string[])
        {
            _targetPrimaryKeys = new List<string>(targetPrimaryKeys as string[]);
        }
        else
        {
            _targetPrimaryKeys = new List<string>();
            _targetPrimaryKeys.Add((string)targetPrimaryKeys);
        }

        return this.GetRecords(sql, _targetPrimaryKeys, null);
    }

    /// <summary>
    /// table and column are inserted as written. Single quotes in value are doubled, so O'Neil
    /// becomes 'O''Neil', and null matches ''.
    /// </summary>
    public AppData GetRecordsFromTableByKey(string table, string column, string value)
    {
        List<string> targetPrimaryKeys;
        List<string> targetColumns;

        bool isSuccess = this.GetScheme(table, out targetPrimaryKeys, out targetColumns);
        if (isSuccess == false)
        {
            return null;
        }

        string escapedValue = (value ?? string.Empty).Replace("'", "''");
        string sql = "SELECT * FROM " + table + " WHERE " + column + " = " + "'" + escapedValue + "'";

        return this.GetRecords(sql, targetPrimaryKeys, targetColumns);
    }


    /// <summary>
    /// AppDataDump.GetObject turns null leaves into "\n" and other leaves into strings before they
    /// are serialized to JSON.
    /// </summary>
    public bool InsertAppData(string key, AppData value)
    {
        return this.Insert(key, AppDataDump.GetObject(value));
    }

    /// <summary>
    /// Stores value as JSON under key in l_kvs, replacing any existing row, and returns Step's
    /// result. On failure: no storage capacity throws FE11200; on the delete-target page the
    /// database is deleted and false is returned; otherwise the database is marked corrupted and
    /// FE11208 to FE11211 or FE11206 is thrown according to Name.
    /// </summary>
    public bool Insert(string key, object value)
    {
        bool isOpened = (db != null);
        if (isOpened == false)
        {
            Open();
        }

        try
        {
            string json = MiniJSON.Json.Serialize(value);

            string sql = "INSERT OR REPLACE INTO l_kvs  (key, value ) VALUES (?, ?);";
            SQLiteQuery query = this.CreateOuery(sql);
            query.Bind(key);
            query.Bind(json);

            bool ret = query.Step();

            query.Release();

            return ret;
        }
        catch(Exception e)
        {
            // ストレージ容量不足となった場合に表示するエラーダイアログへ遷移
            if (LocalStorage.HasCapacity (0) == false)
            {
                throw new AppException (APP_DEFINE.ERROR.FE11200,e);
            }

            // DBCloseページにおいて、DB Corruptエラーが発生した場合は
            // 無条件でdbを削除する
            if(AppMgrs.scene.cacheFileMgr.IsDeleteTargetPage)
            {
                AppMgrs.scene.cacheFileMgr.DeleteDB(Name);
                return false;
            }
            else
            {
                AppMgrs.scene.cacheFileMgr.AddCorruptedDB(Name);
                if (Name == APP_DEFINE.FILE.GetFilePathDb(APP_DEFINE.FILE.FILE_NAME.DB_USER, false))
                {
                    throw new AppException(APP_DEFINE.ERROR.FE11208,e);
                }
                else if (Name == APP_DEFINE.FILE.GetFilePathDb(APP_DEFINE.FILE.FILE_NAME.DB_LOCAL, false))
                {
                    throw new AppException(APP_DEFINE.ERROR.FE11209,e);
                }
                else if (Name == APP_DEFINE.FILE.GetFilePathDb(APP_DEFINE.FILE.FILE_NAME.DB_MASTER, false))
                {
                    throw new AppException(APP_DEFINE.ERROR.FE11210,e);
                }
                else if (Name == APP_DEFINE.FILE.GetFilePathDb(APP_DEFINE.FILE.FILE_NAME.DB_RESOURCE, false))
                {
                    throw new AppException(APP_DEFINE.ERROR.FE11211,e);
                }
                else
                {
                    throw new AppException(APP_DEFINE.ERROR.FE11206,e);
                }
            }

        }
        finally
        {
            if (isOpened == false)
            {
                Close(false);
            }
        }
    }

    /// <summary>
    /// A null key is bound as an empty string. Returns null when no row matches; otherwise the
    /// stored JSON is parsed into a MiniJsonData. Errors follow the same pattern as Insert, with
    /// codes FE11212 to FE11215 or FE11207.
    /// </summary>
    public AppData GetRecordByKey(string key)
    {
        bool isOpened = (db != null);
        if (isOpened == false)
        {
            Open();
        }

        try
        {
            string sql = "SELECT * FROM l_kvs where key = ?;";
            SQLiteQuery query = this.CreateOuery(sql);
            query.Bind(key ?? string.Empty);
            bool ret = query.Step();

            if (ret == false)
            {
                query.Release();
                return null;
            }

            string json = query.GetString("value");

            var data = MiniJsonData.Deserialize(json);

            query.Release();

            return data;
        }
        catch (Exception e)
        {
            // DBCloseページにおいて、DB Corruptエラーが発生した場合は
            // 無条件でdbを削除する
            if(AppMgrs.scene.cacheFileMgr.IsDeleteTargetPage)
            {
                AppMgrs.scene.cacheFileMgr.DeleteDB(Name);
                return null;
            }
            else
            {
                AppMgrs.scene.cacheFileMgr.AddCorruptedDB(Name);
                if (Name == APP_DEFINE.FILE.GetFilePathDb(APP_DEFINE.FILE.FILE_NAME.DB_USER, false))
                {
                    throw new AppException(APP_DEFINE.ERROR.FE11212,e);
                }
                else if (Name == APP_DEFINE.FILE.GetFilePathDb(APP_DEFINE.FILE.FILE_NAME.DB_LOCAL, false))
                {
                    throw new AppException(APP_DEFINE.ERROR.FE11213,e);
                }
                else if (Name == APP_DEFINE.FILE.GetFilePathDb(APP_DEFINE.FILE.FILE_NAME.DB_MASTER, false))
                {
                    throw new AppException(APP_DEFINE.ERROR.FE11214,e);
                }
                else if (Name == APP_DEFINE.FILE.GetFilePathDb(APP_DEFINE.FILE.FILE_NAME.DB_RESOURCE, false))
                {
                    throw new AppException(APP_DEFINE.ERROR.FE11215,e);
                }
                else
                {
                    throw new AppException(APP_DEFINE.ERROR.FE11207,e);
                }
            }
        }
        finally
        {
            if (isOpened == false)
            {
                Close(false);
            }
        }
    }

    /// <summary>
    /// Does not open the connection. Errors are logged, and the names read so far are returned.
    /// </summary>
    public List<string> GetTableNames()
    {
        List<string> table_names = new List<string>();

        try
        {
            string sql = string.Format("select name from sqlite_master where type='table' order by name asc;");
            SQLiteQuery query = this.CreateOuery(sql);
            while(query.Step() == true)
            {
                table_names.Add(query.GetString("name"));
            }

            query.Release();
        }
        catch(Exception e)
        {
            AppDebug.LogError(e.Message);

        }
        
        return table_names;
    }
    /// <summary>
    /// Returns 0 when the table is empty or the query fails.
    /// </summary>
    public int GetMaxRecordCount(string tableName)
    {
        int count = 0;

        try
        {
            string sql = string.Format("select count(*) from {0};", tableName);
            SQLiteQuery query = this.CreateOuery(sql);
            if(query.Step())
            {
                count = query.GetInteger("count(*)");
            }

            query.Release();
        }
        catch(Exception e)
        {
            AppDebug.LogError(e.Message);
        }

        return count;
    }

    /// <summary>
    /// Row 0 holds the column names and rows 1 onward hold the data. The array has limit+1 slots,
    /// so with limit 2 and one matching row the result is [names, row, null]. Errors are logged,
    /// and the array is returned as far as it was filled.
    /// </summary>
    public string[][] GetRecords( string tableName, int limit, int offset) 
    {
        string[][] tables = new string[limit+1][];

        try
        {
            string sql = string.Format("select * from {0} limit {1} offset {2};", tableName, limit, offset);
            SQLiteQuery query = this.CreateOuery(sql);
            int y = 1;

            while(query.Step() == true)
            {
                string[] table = new string[query.Names.Length];
                for(int i = 0; i < query.Names.Length; i++)
                {
                    table[i] = query.GetString(query.Names[i]);
                }

                tables[y] = table;
                y++;
            }
            tables[0] = query.Names;

            query.Release();
        }
        catch(Exception e)
        {
            AppDebug.LogError(e.Message);
        }

        return tables;
    }
}
