/*
 * Static debug helpers for inspecting the device and local files. PointStart, PointStartAppAction
 * and PointAfterLogin are empty entry points. The private helpers write an environment report, MD5
 * hashes of files under APP_DEFINE.FILE.TEMP_PATH, and a JSON dump of the SQLite master database.
 * DbRekey makes a copy of that database and hands it to DbToJson with a key and the rekey flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using UnityEngine;

/**
    Debug用のロジック 
*/
public static class DebugLogic
{
    // debug start.
    public static void PointStart ()
    {
    }

    private static string LogApplication ()
    {
        string log = "[INFO]\n";
        log += string.Format("temp_path\t{0}\n",APP_DEFINE.FILE.TEMP_PATH);
        // Each item becomes one tab-separated name and value line. Every read sits in its own try,
        // so a property that throws only drops its own line.
        try {
            log += string.Format ("Application.platform\t{0}\n", Application.platform);
        } catch {
        }
        try {
            log += string.Format ("Application.installMode\t{0}\n", Application.installMode);
        } catch {
        }
        try {
            log += string.Format ("Application.systemLanguage\t{0}\n", Application.systemLanguage);
        } catch {
        }
        try {
            log += string.Format ("Application.targetFrameRate\t{0}\n", Application.targetFrameRate);
        } catch {
        }
        try {
            log += string.Format ("Screen.size\t{0}x{1}\n", Screen.width,Screen.height);
        } catch {
        }
        try {
            log += string.Format ("Screen.currentResolution\t{0}\n", Screen.currentResolution);
        } catch {
        }
        try {
            log += string.Format ("Screen.resolutions\t{0}\n", Screen.resolutions);
        } catch {
        }
        try {
            log += string.Format ("Screen.fullScreen\t{0}\n", Screen.fullScreen);
        } catch {
        }
        try {
            // The lines labelled temporaryCachePath and persistentDataPath carry the AndroidPath
            // external cache and file paths.
            log += string.Format ("Application.temporaryCachePath\t{0}\n", AndroidPath.applicationExternalCachePath);
        } catch {
        }
        try {
            log += string.Format ("Application.persistentDataPath\t{0}\n", AndroidPath.applicationExternalFilePath);
        } catch {
        }
        try {
            log += string.Format ("Application.dataPath\t{0}\n", Application.dataPath);
        } catch {
        }
        try {
            log += string.Format ("Application.productName\t{0}\n", Application.productName);
        } catch {
        }
        try {
            log += string.Format ("Application.version\t{0}\n", Application.version);
        } catch {
        }
        try {
            log += string.Format ("Application.sandboxType\t{0}\n", Application.sandboxType);
        } catch {
        }
        try {
            log += string.Format ("Application.unityVersion\t{0}\n", Application.unityVersion);
        } catch {
        }
        try {
            log += string.Format ("Application.companyName\t{0}\n", Application.companyName);
        } catch {
        }
        // The report goes to the file log and is also returned.
        AppDebug.Log (log, AppDebug.LogType.File);
        return log;
    }
    
    private static void GetFileMd5(string filePath)
    {
        // filePath is relative to TEMP_PATH; a missing file logs an error and nothing is hashed.
        string path = System.IO.Path.Combine(APP_DEFINE.FILE.TEMP_PATH, filePath);
        if (!System.IO.File.Exists (path)) 
        {
            Debug.LogError("no file");
            return;
        }
        var bytes = System.IO.File.ReadAllBytes(path);
        AppDebug.Log("MD5:" + path + ":" + UtilFile.GetMD5Value(bytes));
    }

    public static void PointStartAppAction()
    {
    }

    public static void PointAfterLogin()
    {
    }

    private static void LocalFileList()
    {
        // Walks every file under TEMP_PATH, subfolders included; a file that cannot be read is
        // logged by its path and the loop goes on.
        string[] filePaths = System.IO.Directory.GetFiles(APP_DEFINE.FILE.TEMP_PATH, "*", System.IO.SearchOption.AllDirectories);
        foreach(string path in filePaths) {
            try 
		    {
		        var bytes = System.IO.File.ReadAllBytes(path);
                string md5 = UtilFile.GetMD5Value(bytes);
		    }
		    catch 
		    {
		        Debug.LogError(path);
		    }
        }
    }
    private static void DbRekey()
    {
        string path = APP_DEFINE.FILE.TEMP_PATH + APP_DEFINE.FILE.RESOURCE_DIRS[APP_DEFINE.FILE.RESOURCE_TYPE.DB];
        try
		{
			// File.Copy does not overwrite, so if master_key.db already exists it throws and the
			// empty catch skips the dump. Any exception from DbToJson is swallowed the same way.
			System.IO.File.Copy(path + "master.db",path + "master_key.db");
            DbToJson("master_key.db", "testkey", true);
		}
		catch
		{
		}
    }

    private static void DbToJson(string name, string key = null, bool rekey = false)
    {
        // This is the same folder DbRekey copies into, and name is a file in it.
        string path = APP_DEFINE.FILE.TEMP_PATH + APP_DEFINE.FILE.RESOURCE_DIRS[APP_DEFINE.FILE.RESOURCE_TYPE.DB];
        TimeMeasurement.instance.Reset("db");

        // db開く
        TimeMeasurement.instance.Log("db",name);
        // key and rekey pass straight to AppSqlite and OpenDB.
        AppSqlite db = new AppSqlite(path, name, key);
        db.OpenDB(rekey);
        TimeMeasurement.instance.Log("db","opened");
        
        // table名の取得
        string query = "SELECT * FROM sqlite_master;";
        SQLiteQuery sql = db.CreateOuery(query);
        List<string> tableNameList = new List<string>();
        string tableName;
        // sqlite_master holds one row per schema object; only rows of type table are kept, so
        // indexes, views and triggers are skipped.
        while (sql.Step())
        {
            if (sql.GetString("type").Equals("table"))
            {
                tableName = sql.GetString("tbl_name");
                tableNameList.Add(tableName);
            }
        }
        // The query is released before the per-table reads start.
        sql.Release();
        TimeMeasurement.instance.Log("db","table name get");

        // 全部のtableのデータ取る
        TimeMeasurement.instance.Log("db","json");
        TreeData data = new TreeData();
        data = TreeData.Map;
        foreach(string tablename in tableNameList)
        {
            // Each table is read whole and stored under its own name in one map.
            var list = db.GetListAll(tablename);
            TimeMeasurement.instance.Log("db", string.Format("{0}:{1}", tablename, "db"));
            data[tablename] = new TreeData(list);
            TimeMeasurement.instance.Log("db", string.Format("{0}:{1}", tablename, "treedata"));
        }
        
        // db閉じる
        db.CloseDB(true);
        TimeMeasurement.instance.Log("db","-------");
        
        // json出力
        object dumpObject = AppDataDump.GetObject(data);
        TimeMeasurement.instance.Log("db","GetObject");
        // The data is converted to plain objects first, then serialised by MiniJSON.
        string json = MiniJSON.Json.Serialize(dumpObject);
        TimeMeasurement.instance.Log("db","Serialize");

        // Written to data.json in TEMP_PATH; append is false, so an earlier dump is replaced.
        var domStr = APP_DEFINE.FILE.TEMP_PATH + "data.json";
        TimeMeasurement.instance.Log("db","DeserializeSTART");
        // Parsing the JSON back is timed as its own step.
        AppData dat = MiniJsonData.Deserialize(json);
        TimeMeasurement.instance.Log("db","Deserialize");
        // Stream Writer作成
        StreamWriter sw = new StreamWriter(domStr, false, System.Text.Encoding.GetEncoding("UTF-8"));
        sw.WriteLine(json);
        sw.Close();
    }
}
