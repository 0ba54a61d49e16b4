using UnityEngine;
using System.Collections.Generic;

public class AppDataDump
{
    private static string AddIndent(int count)
    {
        string ret = string.Empty;

        for (int i = 0; i < count; ++i)
        {
            ret += "\t";
        }

        return ret;
    }

    public static object GetObject(AppData data)
    {
        if (data.IsMap == true)
        {
            var ret = new Dictionary<object, object>();
            foreach (KeyValuePair<object, object> row in data)
            {
                ret.Add(row.Key, GetObject((AppData)row.Value));
            }
            return ret;
        }
        else if (data.IsArray == true)
        {
            var list = new List<object>();
            if (data.Count != null && 0 < data.Count)
            {
                foreach (AppData row in data)
                {
                    list.Add(GetObject(row));
                }
            }
            return list;
        }
        else if (data == null || data.IsNull == true)
        {
            return "\n";
        }
        else
        {
            return (string)data;
        }
    }

    private static string CreateMessage(AppData data, int indent = 0)
    {
        string delimiter = string.Empty;
        int count = 0;
        const string OPEN_MAP = "{\n";

        if (data == null || data.IsNull == true)
        {
            return "\"\"";
        }
        else if (data.IsMap == true)
        {
            string strMap = OPEN_MAP;
            const string CLOSE_MAP = "}";

            if (data.Count != null && 0 < data.Count)
            {
                count = 0;
                foreach (KeyValuePair<object, object> row in data)
                {
                    ++count;
                    delimiter = (data.Count == null || count < data.Count) ? "," : string.Empty;
                    strMap += string.Format("{0}\"{1}\":{2}{3}{4}", AddIndent(indent + 1), (string)row.Key, CreateMessage((AppData)row.Value, indent + 1), delimiter, "\n");
                }
            }

            strMap += AddIndent(indent) + CLOSE_MAP;
            return strMap;
        }
        else if (data.IsArray == true)
        {
            string strArray = "[\n";
            const string CLOSE_ARRAY = "]";

            if (data.Count != null && 0 < data.Count)
            {
                count = 0;
                foreach (AppData row in data)
                {
                    ++count;
                    delimiter = (data.Count == null || count < data.Count) ? "," : string.Empty;
                    string value = null;
                    if (IsString(row))
                    {
                        value = string.Format("\"{0}\"", CreateMessage(row, indent + 1));
                    }
                    else
                    {
                        value = CreateMessage(row, indent + 1);

                    }

                    strArray += string.Format("{0}\"{1}\"{2}{3}", AddIndent(indent + 1), value, delimiter, "\n");
                }
            }

            strArray += AddIndent(indent) + CLOSE_ARRAY;

            return strArray;
        }
        else
        {
            return string.Format("\"{0}\"", (string)data);
        }
    }

    private static bool IsString(AppData data)
    {
        if (data == null)
        {
            return true;
        }
        else if (data.IsNull == true)
        {
            return true;
        }
        else if (data.IsArray == true)
        {
            return false;
        }
        else if (data.IsMap == true)
        {
            return false;
        }

        return true;
    }

    public static void DumpData(AppData data, string tag = null, AppDebug.LogType logType = AppDebug.LogType.Devlop)
    {
#if UNITY_EDITOR && APP_DEBUG
        Util.Json.Formatter formatter = new Util.Json.Formatter();
        string logTag = (string.IsNullOrEmpty(tag) == true) ? typeof(AppDataDump).Name : tag;
        var obj = AppDataDump.GetObject(data);
        var json = MiniJSON.Json.Serialize(obj);

        string format = formatter.Format(json);
        AppDebug.Log("APP_DEFINE.START", logType);
        AppDebug.Log(format, logType);
        AppDebug.Log("APP_DEFINE.END", logType);
#endif
    }
}
