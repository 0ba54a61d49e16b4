/*
 * Read-only AppData view over the objects MiniJSON.Json.Deserialize returns: Dictionary<string,
 * object> for objects, List<object> for arrays, and long, double, string, bool or null leaves.
 * Children are wrapped in a new MiniJsonData on each enumeration step or indexer read, so nothing
 * is converted up front. Enumerating a map yields KeyValuePair<object, object>, which is the shape
 * AppDataDump and AppDataUtil cast to. Both indexer setters ignore the value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiniJsonData : AppData
{
    private readonly object data;

    public MiniJsonData(object data)
    {
        this.data = data;
    }

    public static AppData Deserialize(string json)
    {
        return new MiniJsonData(MiniJSON.Json.Deserialize(json));
    }

    protected override IEnumerator GetIterator()
    {
        IEnumerator iterator = null;

        var dictionary = data as Dictionary<string, object>;
        var list = data as List<object>;

        // Leaves get a null iterator, so MoveNext returns false and a foreach over a leaf ends at
        // once.
        if (dictionary != null)
        {
            iterator = (IEnumerator)dictionary.GetEnumerator();
        }
        else if (list != null)
        {
            iterator = (IEnumerator)list.GetEnumerator();
        }

        return iterator;
    }

    protected override object Current(IEnumerator iterator)
    {
        if (iterator == null)
        {
            return null;
        }

        if (data is Dictionary<string, object>)
        {
            var row = (KeyValuePair<string, object>)iterator.Current;
            var key = row.Key;
            var value = new MiniJsonData(row.Value);
            return new KeyValuePair<object, object>(key, value);
        }
        else if (data is List<object>)
        {
            return new MiniJsonData(iterator.Current);
        }
        else
        {
            return null;
        }
    }

    protected override bool MoveNext(IEnumerator iterator)
    {
        return (iterator != null) ? iterator.MoveNext() : false;
    }

    protected override void Reset(IEnumerator iterator)
    {
        if (iterator != null)
        {
            iterator.Reset();
        }
    }


    /// <summary>
    /// null for leaves and null data. Callers such as AppDataDump check for this before
    /// enumerating.
    /// </summary>
    public override System.Nullable<int> Count
    {
        get
        {
            var collection = (data as List<object> as System.Collections.ICollection)
                            ?? data as Dictionary<string, object>;
            return (collection != null) ? new System.Nullable<int>(collection.Count) : null;
        }
    }

    public override bool IsMap
    {
        get { return data is Dictionary<string, object>; }
    }

    public override bool IsArray
    {
        get { return data is List<object>; }
    }

    public override bool IsNull
    {
        get { return data == null; }
    }

    public override bool ContainsKey(object key)
    {
        var dictionary = data as Dictionary<string, object>;
        return (dictionary != null) ? dictionary.ContainsKey((string)key) : false;
    }

    /// <summary>
    /// A key missing from the map throws the Dictionary's KeyNotFoundException. A non-map throws
    /// FE11102.
    /// </summary>
    public override AppData this[string index]
    {
        get
        {
            var dictionary = data as Dictionary<string, object>;
            if (dictionary == null)
            {
                throw new AppException(APP_DEFINE.ERROR.FE11102, new System.InvalidCastException());
            }

            return new MiniJsonData(dictionary[index]);
        }
        set
        {
        }
    }

    public override AppData this[int index]
    {
        get
        {
            var list = data as List<object>;
            if (list == null)
            {
                throw new AppException(APP_DEFINE.ERROR.FE11102, new System.InvalidCastException());
            }

            // An index out of range returns null instead of throwing. For example, index 3 on a
            // three-element list gives null.
            if (index < 0 || list.Count <= index)
            {
                return null;
            }

            return new MiniJsonData(list[index]);
        }
        set
        {
        }
    }

    protected override int Int
    {
        // MiniJSON parses integers as long and other numbers as double, so this cast throws for a
        // double or a string.
        get { return (int)(long)data; }
    }

    protected override float Float
    {
        // A long is converted, and anything else is unboxed as a double, so a string leaf throws.
        get { return (data is long) ? (float)(long)data : (float)(double)data; }
    }

    protected override double Double
    {
        get { return (data is long) ? (double)(long)data : (double)data; }
    }

    protected override string String
    {
        // Non-string leaves use ToString, so a long 5 gives "5". Null data throws.
        get { return (data is string) ? (string)data : data.ToString(); }
    }

    protected override bool Bool
    {
        // Strings match only "true" and "false" exactly, so "True" reads as false. Other leaves
        // are unboxed as bool, so a number throws.
        get
        {
            var _data = data as string;
            if (_data != null)
            {
                switch (_data)
                {
                    case "true":
                        return true;
                    case "false":
                        return false;
                }
                return false;
            }
            else
            {
                return (bool)data;
            }
        }
    }
}
