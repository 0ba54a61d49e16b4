/*
 * Filters messages by category through APP_CONFIG.IsDebugLog and prints the ones that pass to the
 * Unity console, each prefixed with its category name and a tab. It then builds a file entry and
 * hands it to LogFileMessage under the name current. Error calls pass isError as true, so the
 * config can decide them separately. LogDump writes the common, user_data and action sections of
 * an AppData first and the whole object last.
 */
using System.Collections.Generic;using System.IO;using System;using System.Text;
using UnityEngine;
using UnityObject = UnityEngine.Object;

public static class AppDebug
{
    public enum LogType
    {
        Devlop,
        Async,
        PresetFile,
        Sql,
        File,
        Page,
        OtoGame,
        AppData,
        Thread,
        Timer,
        Todo,
    }
    /// <summary>
    /// This is the single gate for Log, LogWarning, LogError and LogDump; a false result skips both
    /// the console output and the file output.
    /// </summary>
    public static bool IsLog(LogType type, bool isError = false){
        return APP_CONFIG.IsDebugLog(type, isError);
    }

    public static void Log(object message)         { Log(message, LogType.Devlop); }
    public static void Log(object message, LogType type)
    {
        if (!IsLog(type))return;

        Debug.Log(string.Format("{0}\t{1}", type.ToString(), message));
        LogFile("Log", message, type);
    }

    public static void LogWarning(object message)  { LogWarning(message, LogType.Devlop); }
    public static void LogWarning(object message, LogType type)
    {
        if (!IsLog(type))return;

        Debug.LogWarning(string.Format("{0}\t{1}", type.ToString(), message));
        LogFile("LogWarning", message, type);
    }

    public static void LogError(object message)    { LogError(message, LogType.Devlop); }
    public static void LogError(object message, LogType type)
    {
        if (!IsLog(type, true))return;

        Debug.LogError(string.Format("{0}\t{1}", type.ToString(), message));
        LogFile("LogError", message, type);
    }

    /// <summary>
    /// The dump needs the AppData category enabled, yet every section is dumped under Devlop;
    /// user_data is looked up only when common exists.
    /// </summary>
    public static void LogDump(AppData appData, string tag = null)
    {
        if (!IsLog(LogType.AppData))return;

        if (appData.ContainsKey("common"))
        {
            AppDataDump.DumpData(appData["common"], "common", LogType.Devlop);
            if (appData["common"].ContainsKey("user_data"))
            {
                AppDataDump.DumpData(appData["common"]["user_data"], "user_data", LogType.Devlop);
            }
        }

        if (appData.ContainsKey("action"))
        {
            AppDataDump.DumpData(appData["action"], "action", LogType.Devlop);
        }
        AppDataDump.DumpData(appData, tag, LogType.Devlop);
    }


    #region FILE_TARGET_OBJECT

    /// <summary>
    /// Maps each log name to its path, so the rotation in GetLogFilePath runs only once per name
    /// while this static dictionary lives.
    /// </summary>
    static private IDictionary<string, string> _logFilePathList = new Dictionary<string, string>();
    #endregion

    #region [PROPERTY] file
    static private bool isLogFile
    {
        get { return APP_CONFIG.IS_DEBUG_LOG_FILE; }
    }
    #endregion

    #region [PROPERTY] filepath
    static private string _logFilePath = null;
    /// <summary>
    /// The path is built lazily on first read and the file name is always current.log, because the
    /// format string has no placeholder. The existing file is copied to old.log, and any failure of
    /// that copy, such as a missing source or an old.log that already exists, is ignored.
    /// </summary>
    static private string logFilePath
    {
        get
        {
            if (!string.IsNullOrEmpty(_logFilePath))
            {
                return _logFilePath;
            }

            var fileName    = string.Format("current.log", DateTime.Now.ToString("yyyyMMdd-HHmmss"));
            _logFilePath    = APP_DEFINE.FILE.DEBUG_PATH + fileName;
            UtilFile.MakeDirectory(_logFilePath);
            try
            {
                File.Copy(_logFilePath, APP_DEFINE.FILE.DEBUG_PATH + "old.log");
            }
            catch{}
            return _logFilePath;
        }
    }
    #endregion

    /// <summary>
    /// Returns DEBUG_PATH plus log/&lt;name&gt;.log. On the first request for a name the previous
    /// file is moved to &lt;name&gt;_old.log, and a failed move, for example when no previous file
    /// exists, is swallowed.
    /// </summary>
    static private string GetLogFilePath(string fileName){

        if (_logFilePathList.ContainsKey (fileName)) {
            return _logFilePathList [fileName];
        }
        
        var currentPath = string.Format	("{0}log/{1}.log", 		APP_DEFINE.FILE.DEBUG_PATH, fileName, DateTime.Now.ToString ("yyyyMMdd-HHmmss"));
        var oldPath 	= string.Format	("{0}log/{1}_old.log",	APP_DEFINE.FILE.DEBUG_PATH, fileName, DateTime.Now.ToString ("yyyyMMdd-HHmmss"));
        
        UtilFile.MakeDirectory(currentPath);
        try
        {
            File.Move(currentPath, oldPath);
        }
        catch{}
        
        _logFilePathList.Add (fileName, currentPath);
        
        return currentPath;
        
    }

    /// <summary>
    /// The entry holds the level and category in brackets, an HH:mm:ss:fff time, the message, the
    /// stack trace at the call, and a dashed separator.
    /// </summary>
    static private void LogFile(string level, object message, LogType type)
    {
        var sb = string.Format ("[{0}][{1}] {2}\n{3}\n\n{4}\n\n\n--------------------", 
                                 level, type.ToString(), DateTime.Now.ToString("HH:mm:ss:fff"), message.ToString() ,Environment.StackTrace);
        // ファイルにログ
        LogFileMessage ("current", sb);
    }



    public static void LogFileMessage(string fileName, object message)
    {
    }


}
