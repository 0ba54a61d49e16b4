/*
 * Converts between text, plain .NET object graphs and the AppData tree built from TreeData maps
 * and arrays. ConvertToAppData parses delimited key/value text into a map, sending multi-valued
 * entries to ConvertToAppDataFromList. ConvertToAppDataFromObject dispatches on the runtime type
 * and recurses through the list and dictionary converters, so nested containers become nested
 * TreeData nodes. ConvertToObject walks the other way, giving Dictionary<object, object>,
 * List<object>, null, or a leaf produced by the string cast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AppDataUtil
{
    /// <summary>
    /// Every element in ConvertToAppDataFromList is written through this index, so the resulting
    /// order follows how TreeData's int indexer handles -1.
    /// </summary>
    const int LAST = -1;

    /// <summary>
    /// Example: "a=1&amp;b=x,y" with arrayDelimiters "," gives the map {a:"1", b:["x","y"]}. A null
    /// or empty input returns an empty map.
    /// </summary>
    public static AppData ConvertToAppData(string dataString, string delimiters = "&", string arrayDelimiters = "", char kvsDelimiter = '=')
    {
        var data = TreeData.Map;
        if (string.IsNullOrEmpty(dataString) == true)
        {
            return data;
        }

        // Each character is its own separator, so "&;" splits on either one. Neither delimiter
        // string may be null, because ToCharArray would throw.
        char[] _delimiters = delimiters.ToCharArray();
        char[] _arrayDelimiters = arrayDelimiters.ToCharArray();

        string[] pairs = dataString.Split(_delimiters);

        foreach (string pair in pairs)
        {
            string _pair = pair.Trim();
            // Empty pieces, such as those from "a=1&&b=2" or a trailing "&", are skipped.
            if (string.IsNullOrEmpty(_pair) == true)
            {
                continue;
            }

            // A pair with no kvsDelimiter yields one token and gets an empty value. Only the first
            // kvsDelimiter splits, so in "a=b=c" the value is "b=c".
            string[] tokens = _pair.Split(new char[] { kvsDelimiter }, 2);

            string key = tokens[0];
            string value = tokens.Length > 1 ? tokens[1] : "";
            // Contains checks for the whole arrayDelimiters string, but Split then cuts on any one
            // of its characters.
            if (string.IsNullOrEmpty(arrayDelimiters) == false && value.Contains(arrayDelimiters) == true)
            {
                string[] vals = value.Split(_arrayDelimiters);

                data[key] = AppDataUtil.ConvertToAppDataFromList(vals);
            }
            else
            {
                data[key] = value;
            }
        }

        return data;
    }

    /// <summary>
    /// A null item gives a bare TreeData. A Dictionary&lt;string, object&gt; is not an
    /// IDictionary&lt;object, object&gt;, because generics are invariant, so it falls through to
    /// the leaf wrap, as does a List&lt;string&gt;.
    /// </summary>
    public static AppData ConvertToAppDataFromObject(object item)
    {
        AppData appData = new TreeData();
        if (item == null)
        {
            return appData;
        }

        if (item is List<object>)
        {
            appData = AppDataUtil.ConvertToAppDataFromList(item as List<object>);
        }
        else if (item is IDictionary<object, object>)
        {
            appData = AppDataUtil.ConvertToAppDataFromDictionary(item as IDictionary<object, object>);
        }
        else if (item is List<int>)
        {
            // A List<int> is not a List<object>, so each int is boxed into a new list before it is
            // converted.
            System.Collections.Generic.List<object> objList = new System.Collections.Generic.List<object>();
            foreach (int i in item as List<int>)
            {
                objList.Add(i);
            }
            appData = AppDataUtil.ConvertToAppDataFromList(objList);
        }
        else
        {
            appData = new TreeData(item);
        }

        return appData;
    }

    public static AppData ConvertToAppDataFromList(IList<object> list)
    {
        var data = TreeData.Array;

        if (list == null)
        {
            return data;
        }

        foreach (object row in list)
        {
            data[LAST] = AppDataUtil.ConvertToAppDataFromObject(row);
        }

        return data;
    }

    /// <summary>
    /// Keys are stringified, so the keys 1 and "1" both land on "1".
    /// </summary>
    public static AppData ConvertToAppDataFromDictionary(IDictionary<object, object> dictionary)
    {
        var data = new TreeData();

        if (dictionary == null)
        {
            return data;
        }

        foreach (KeyValuePair<object, object> row in dictionary)
        {
            string key = row.Key.ToString();
            var value = AppDataUtil.ConvertToAppDataFromObject(row.Value);

            data[key] = value;
        }

        return data;
    }

    /// <summary>
    /// appData must not be null, because it is dereferenced at once. Leaves come back through the
    /// string cast, so numbers are returned as strings.
    /// </summary>
    public static object ConvertToObject(AppData appData)
    {
        if (appData.IsMap == true)
        {
            var ret = new Dictionary<object, object>();
            foreach (KeyValuePair<object, object> row in appData)
            {
                object value = ConvertToObject((AppData)row.Value);
                ret.Add(row.Key.ToString(), value);
            }
            return ret;
        }
        else if (appData.IsArray == true)
        {
            var list = new List<object>();
            foreach (AppData row in appData)
            {
                object value = ConvertToObject(row);
                list.Add(value);
            }
            return list;
        }
        else if (appData.IsNull == true)
        {
            return null;
        }
        else
        {
            return (string)appData;
        }
    }
}
