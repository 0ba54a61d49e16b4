/*
 * Converts between AppData trees and plain .NET values, JSON files and query-style strings.
 * GetAppData walks lists and dictionaries recursively into TreeData nodes, and ReadAppData walks a
 * tree back into dictionaries, lists, nulls and strings. GetAppDataParameter and
 * GetStringParameter parse and build "key=value" text. ContentsKeys tests whether a nested path of
 * keys exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UtilAppData 
{
    public static AppData LoadJsonData(string filePath)
    {
        AppData data = null;
        // A missing file yields null rather than throwing.
        if (!File.Exists(filePath))
        {
            return data;
        }

        var text = File.ReadAllText(filePath);
        try
        {
            data = MiniJsonData.Deserialize(text);
            AppDataDump.DumpData(data, null, AppDebug.LogType.Devlop);
        }
        catch
        {
            return data;
        }

        return data;
    }

    public static string[] ConvertArray(AppData data)
    {
        // Non-array input yields null, not an empty array.
        if (!data.IsArray)
        {
            return null;
        }

        List<string> list = new List<string>();
        foreach(AppData child in data)
        {
            list.Add((string)child);
        }

        return list.ToArray();
    }

    public static AppData GetAppData(object value)
    {
        // Null input becomes an empty TreeData(null) node. Lists are tested before dictionaries,
        // and any other value, including a string, is wrapped as a single node.
        AppData newData = new TreeData(null);
        if (value == null)
        {
            return newData;
        }

        if (value is IList)
        {
            return GetAppData(value as IList);
        }

        if (value is IDictionary)
        {
            return GetAppData(value as IDictionary);
        }

        return new TreeData(value);
    }

    public static AppData GetAppData(IList list)
    {
        AppData newData = TreeData.Array;
        if (list == null)
        {
            return newData;
        }

        foreach (object value in list)
        {
            // Each converted element is written through index -1, in list order.
            newData[-1] = GetAppData(value);
        }

        return newData;
    }

    public static AppData GetAppData(IDictionary dicionary)
    {
        TreeData newData = new TreeData(null);
        if (dicionary == null)
        {
            return newData;
        }

        foreach(DictionaryEntry entry in dicionary)
        {
            // Keys are stored by their ToString text, so keys with equal text write to the same
            // entry.
            string key = entry.Key.ToString();
            AppData value = GetAppData(entry.Value);
            newData[key] = value;
        }

        return newData;
    }

    public static object ReadAppData(AppData appData)
    {
        if (appData.IsMap)
        {
            var dicionary = new Dictionary<object, object>();
            foreach(KeyValuePair<object, object> data in appData)
            {
                // Map keys come back as strings, and each value is converted recursively.
                object key = data.Key.ToString();
                object value = ReadAppData((AppData)data.Value);
                dicionary.Add(key, value);
            }

            return dicionary;
        }

        if (appData.IsArray)
        {
            var list = new List<object>();
            foreach (AppData data in appData)
            {
                var value = ReadAppData(data);
                list.Add(value);
            }

            return list;
        }

        if (appData.IsNull)
        {
            return null;
        }

        // Any node that is not a map, array or null is returned through the string conversion.
        return (string)appData;
    }

    public static AppData GetAppDataParameter(string param, string splitType = "&", string arraySplitType = "")
    {
        TreeData newData = new TreeData(null);

        if (string.IsNullOrEmpty(param))
        {
            return newData;
        }

        // Each character of splitType is a separate separator, so "&;" splits on either one.
        var splitValue = splitType.ToCharArray();
        var arraySplitValue = arraySplitType.ToCharArray();

        string[] dataArray = param.Split(splitValue);
        foreach(string data in dataArray)
        {
            string trimData = data.Trim();
            if (string.IsNullOrEmpty(trimData))
            {
                continue;
            }

            // The limit of 2 keeps later '=' in the value: "k=a=b" gives key "k" and value "a=b".
            // A segment without '=' gets an empty value.
            var keyValue = trimData.Split(new char[] { '=' }, 2);
            var key = keyValue[0];
            var value = keyValue.Length > 1 ? keyValue[1] : string.Empty;

            // With arraySplitType ",", "b=x,y" becomes b -> ["x","y"], while "a=1" stays the plain
            // value "1".
            if (!string.IsNullOrEmpty(arraySplitType) && value.Contains(arraySplitType))
            {
                var valueArray = value.Split(arraySplitValue);
                AppDebug.Log(value + " count=" + valueArray.Length);
                AppData appData = TreeData.Array;
                for (int i = 0; i < valueArray.Length; i++)
                {
                    appData[-1] = (TreeData)valueArray[i];
                }
                newData[key] = appData;
            }
            else
            {
                newData[key] = (TreeData)value;
            }
        }

        return newData;
    }

    public static string GetStringParameter(AppData paramData)
    {
        var param = string.Empty;
        // Non-map input gives an empty string.
        if (!paramData.IsMap)
        {
            return param;
        }

        var list = new List<string>();
        foreach (KeyValuePair<object, object> data in paramData)
        {
            // Keys and values are written as they are, with no escaping, so a value containing '&'
            // or '=' will not parse back the same way.
            list.Add(string.Format("{0}={1}", (string)data.Key, (string)(AppData)data.Value));
        }

        return string.Join("&", list.ToArray());
    }

    public static bool ContentsKeys(AppData data, params object[] keys)
    {
        if (data == null)
        {
            return false;
        }

        var appData = data;
        // Each key moves one level deeper. String keys look up map entries and int keys look up
        // indexes. Keys of any other type are passed over without moving.
        foreach(object key in keys)
        {
            if (key == null)
            {
                // A null key fails the whole path.
                return false;
            }

            if (key.GetType().Equals(typeof(string)))
            {
                var stringKey = (string)key;
                if (!appData.ContainsKey(stringKey))
                {
                    return false;
                }
                appData = appData[stringKey];
            }
            else if (key.GetType().Equals(typeof(int)))
            {
                var intKey = (int)key;
                if (!appData.ContainsKey(intKey))
                {
                    return false;
                }
                appData = appData[intKey];
            }
        }

        // An empty key list returns true for any non-null data.
        return true;
    }
}
