/*
 * A mutable tree of plain .NET containers behind the AppData interface: maps are
 * Dictionary<string, object>, arrays are List<object>, and other values are stored as given.
 * Values entering through the constructor or setters pass through getData, which unwraps another
 * TreeData to its container and deep-copies any other AppData via ReadAppData into maps, lists and
 * strings. Children returned by the indexers and iterator are new TreeData objects around the same
 * container, so writes through a returned map or list change the parent. MsgPackData.Serialize
 * reads holdingObject to get at the raw value.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// TreeData(Dictionary)形式のデータを管理するクラス
/// </summary>
public class TreeData : AppData
{
    /// <summary>
    /// TreeData-data object
    /// </summary>
    private object data;
    /// <summary>
    /// treedata格納用コンストラクタ
    /// </summary>
    public TreeData(object data = null)
    {
        // Passing a TreeData shares its container rather than copying it; passing another AppData
        // makes a deep copy.
        this.data = this.getData(data);
    }

    /// <summary>
    /// TreeData Dictionary
    /// </summary>
    public static TreeData Map
    {
        // Each access builds a new empty map, so two reads never share state.
        get { return new TreeData(new Dictionary<string, object>()); }
    }

    /// <summary>
    /// TreeData array
    /// </summary>
    public static TreeData Array
    {
        get { return new TreeData(new List<object>()); }
    }

    public object holdingObject { get { return data; } }

    #region IEnumerable
    /// <summary>
    /// 参照オブジェクトの型毎でイテレータを変更
    /// </summary>
    protected override IEnumerator GetIterator()
    {
        IEnumerator iterator = null;
        // Scalars and null get no iterator and enumerate as empty.
        Dictionary<string, object> dic = this.data as Dictionary<string, object>;
        List<object> list = this.data as List<object>;

        if (dic != null)
        {
            iterator = dic.GetEnumerator();
        }
        else if (list != null)
        {
            iterator = list.GetEnumerator();
        }

        return iterator;
    }

    /// <summary>
    /// Iteratorから返される要素の変更
    /// 一片のデータを返却する
    /// </summary>
    protected override object Current(IEnumerator iterator)
    {
        if (iterator == null)
        {
            return null;
        }

        if (this.data is Dictionary<string, object>)
        {
            // The cast relies on the dictionary enumerator. Keys are already strings, and values
            // are wrapped without copying.
            KeyValuePair<string, object> kv = (KeyValuePair<string, object>)iterator.Current;
            string key = kv.Key;
            TreeData val = new TreeData(kv.Value);
            return new KeyValuePair<object, object>(key, val);
        }
        else if (this.data is List<object>)
        {
            return new TreeData(iterator.Current);
        }

        return null;
    }

    /// <summary>
    /// TreeDataの全ての要素のIteratorを次に進める
    /// </summary>
    protected override bool MoveNext(IEnumerator iterator)
    {
        return iterator != null && iterator.MoveNext();
    }

    /// <summary>
    /// TreeDataのIteratorをリセットする
    /// </summary>
    protected override void Reset(IEnumerator iterator)
    {
        if (iterator != null)
        {
            iterator.Reset();
        }
    }

    /// <summary>
    /// TreeDataの集計要素を返す
    /// </summary>
    public override int? Count
    {
        get
        {
            // Null for scalars and null data, not 0.
            ICollection coll = this.data as List<object>;
            coll = coll == null ? this.data as Dictionary<string, object> : coll;

            return coll != null ? (int?)coll.Count : null;
        }
    }

    /// <summary>
    /// TreeDataのデータがMapタイプのデータか判定する
    /// </summary>
    public override bool IsMap
    {
        get { return this.data is Dictionary<string, object>; }
    }

    /// <summary>
    /// TreeDataのデータがArrayタイプのデータか判定する
    /// </summary>
    public override bool IsArray
    {
        get { return this.data is List<object>; }
    }

    /// <summary>
    /// dataがnullかどうか返す
    /// </summary>
    public override bool IsNull
    {
        get { return this.data == null; }
    }

    /// <summary>
    /// TreeDataに指定したKeyが存在するか判定する
    /// </summary>
    /// <param name="key">keyになるstringのデータ</param>
    public override bool ContainsKey(object key)
    {
        Dictionary<string, object> dic = this.data as Dictionary<string, object>;

        // The key is cast to string, so a non-string key such as 3 throws InvalidCastException on
        // a map. Non-maps return false without casting.
        return dic != null && dic.ContainsKey((string)key);
    }


    /// <summary>
    /// TreeDataからstring keyで値を取得する
    /// </summary>
    /// <param name="index">keyになるstringのデータ</param>
    /// <returns>取得した値</returns>
    public override AppData this[string index]
    {
        get
        {
            // Missing keys and non-map data both give null, unlike MsgPackData, which throws for
            // non-maps.
            Dictionary<string, object> dic = this.data as Dictionary<string, object>;

            if (dic == null)
            {
                return null;
            }
            if (!dic.ContainsKey(index))
            {
                return null;
            }

            return new TreeData(dic[index]);
        }

        set
        {
            // A null TreeData becomes a map on its first string-key write; data already holding a
            // list or scalar throws FE11107.
            this.data = this.data ?? new Dictionary<string, object>();

            Dictionary<string, object> dic = this.data as Dictionary<string, object>;
            if (dic == null)
            {
                throw new AppException(APP_DEFINE.ERROR.FE11107, new InvalidOperationException());
            }
            dic[index] = this.getData(value);
        }
    }

    /// <summary>
    /// TreeDataからint型のindexで値を取得する
    /// </summary>
    /// <param name="index">keyになるint値</param>
    /// <returns>取得した値</returns>
    public override AppData this[int index]
    {
        get
        {
            List<object> list = this.data as List<object>;

            if (list == null)
            {
                return null;
            }
            if (index < 0 || index >= list.Count)
            {
                return null;
            }

            return new TreeData(list[index]);
        }

        set
        {
            // Null data becomes a list on its first write. A negative index appends, and any index
            // at or beyond Count throws FE11110, so on an empty list this[-1] = x adds element 0
            // while this[0] = x throws.
            this.data = this.data ?? new List<object>();

            List<object> list = this.data as List<object>;
            if (list == null)
            {
                throw new AppException(APP_DEFINE.ERROR.FE11109, new InvalidOperationException());
            }
            if (index >= list.Count)
            {
                //配列生成時矛盾
                throw new AppException(APP_DEFINE.ERROR.FE11110, new ArgumentOutOfRangeException());
            }
            if (index < 0)
            {
                list.Add(this.getData(value));
            }
            else
            {
                list[index] = this.getData(value);
            }
        }
    }

    /// <summary>
    /// setterに渡された引数のタイプから保存するタイプに変換
    /// </summary>
    private object getData(object value)
    {
        // A TreeData is unwrapped without copying, so one container can be referenced from two
        // trees. Raw objects, null included, are stored as they are.
        if (value != null)
        {
            if (value is TreeData)
            {
                TreeData val = value as TreeData;
                return val.data;
            }
            else if (value is AppData)
            {
                AppData msgP = value as AppData;
                return this.ReadAppData(msgP);
            }
        }
        return value;
    }

    /// <summary>
    /// Appデータから再帰読み込みして移行
    /// </summary>
    private object ReadAppData(AppData appData)
    {
        // Keys are cast to string and values to AppData, which matches what both MsgPackData and
        // TreeData iteration return. Scalars are stored as AppData's string conversion, so a
        // number read from MsgPack is kept as text and the typed getters parse it.
        if (appData.IsMap)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            foreach (KeyValuePair<object, object> kv in appData)
            {
                object val = this.ReadAppData((AppData)kv.Value);
                dic.Add((string)kv.Key, val);
            }
            return dic;
        }
        else if (appData.IsArray)
        {
            List<object> list = new List<object>();
            foreach (AppData child in appData)
            {
                object val = this.ReadAppData(child);
                list.Add(val);
            }
            return list;
        }
        else if (appData.IsNull)
        {
            return null;
        }

        return (string)appData;
    }

    /// <summary>
    /// 指定したkeyに値を設定する
    /// </summary>
    public void Set(string key, AppData value)
    {
        this[key] = value;
    }

    /// <summary>
    /// TreeDataから指定したkeyを削除する
    /// </summary>
    /// <param name="key">keyになるstringのデータ</param>
    public bool RemoveKey(object key)
    {
        // False when the data is not a map or the key is absent; otherwise the result of
        // Dictionary.Remove.
        if (!this.ContainsKey(key))
        {
            return false;
        }

        Dictionary<string, object> dic = (Dictionary<string, object>)this.data;

        return dic.Remove((string)key);
    }

    /// <summary>
    /// アクセスしたリソースをint型で返す
    /// </summary>
    protected override int Int
    {
        get
        {
            // Empty text gives -1, not 0. Non-string data must be a boxed int, since unboxing a
            // boxed float or long throws InvalidCastException.
            if (this.data is string)
            {
                string str = (string)this.data;
                if (string.IsNullOrEmpty(str))
                {
                    return -1;
                }
                // Fault mended: whole numbers went through float only, so values above 2^24 (e.g. the
                // id 20270207) came back changed. They are parsed as int first; other text still goes
                // through float, so "3.7" gives 3. Parsing follows the current culture.
                int intVal;
                if (int.TryParse(str, out intVal))
                {
                    return intVal;
                }
                float val = float.Parse(str);
                return (int)val;
            }
            return (int)this.data;
        }
    }

    /// <summary>
    /// アクセスしたリソースをfloat型で返す
    /// </summary>
    protected override float Float
    {
        // Text is parsed with float.Parse. Other data must be a boxed float, so a stored int
        // throws on unboxing.
        get { return this.data is string ? float.Parse((string)this.data) : (float)this.data; }
    }

    /// <summary>
    /// アクセスしたリソースをdouble型で返す
    /// </summary>
    protected override double Double
    {
        get
        {
            // Same rule as Float: only a boxed double unboxes, so a stored float or int throws.
            return this.data is string ? double.Parse((string)this.data) : (double)this.data;
        }
    }

    /// <summary>
    /// アクセスしたリソースをstring型で返す
    /// </summary>
    protected override string String
    {
        // Null data throws NullReferenceException from ToString; strings are returned as stored.
        get { return this.data is string ? (string)this.data : this.data.ToString(); }
    }

    /// <summary>
    /// アクセスしたリソースをbool型で返す
    /// </summary>
    protected override bool Bool
    {
        get
        {
            // bool.Parse ignores case and surrounding whitespace but throws FormatException for
            // other text such as "1".
            return this.data is string ?
            bool.Parse((string)this.data) :
            (bool)this.data;
        }
    }

    #region operator
    /// <summary>
    /// These conversions let raw values be assigned directly, as in tree["hp"] = 10. The int
    /// becomes a TreeData, getData unwraps it, and the map stores a boxed 10 that Int unboxes as
    /// 10.
    /// </summary>
    public static implicit operator TreeData(int val)
    {
        return new TreeData(val);
    }

    public static implicit operator TreeData(float val)
    {
        return new TreeData(val);
    }

    public static implicit operator TreeData(double val)
    {
        return new TreeData(val);
    }

    public static implicit operator TreeData(string val)
    {
        return new TreeData(val);
    }

    public static implicit operator TreeData(bool val)
    {
        return new TreeData(val);
    }
    #endregion
    #endregion
}
