/*
 * Defines an abstract tree node for nested data, where each node reports whether its children form
 * a map, an array or null, and exposes key and index access plus protected typed readers that
 * subclasses supply. Static implicit conversions let callers read a node straight into int, float,
 * double, string, bool or DateTime. They also let callers write a primitive into a node, which
 * wraps it as a TreeData leaf. GetArray turns a map node into an array node, and GetData runs a
 * callback only when a key exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public abstract class AppData : CollectionBase
{
    /// <summary>
    /// 子の数
    /// </summary>
    public abstract int? Count { get; }

    /// <summary>
    /// 子が連想配列である
    /// </summary>
    public abstract bool IsMap { get; }

    /// <summary>
    /// 子が配列である
    /// </summary>
    public abstract bool IsArray { get; }

    /// <summary>
    /// 子がNULLである
    /// </summary>
    public abstract bool IsNull { get; }

    /// <summary>
    /// 指定したキーが存在する
    /// </summary>
    public abstract bool ContainsKey(object key);

    /// <summary>
    /// 指定したキーでアクセスする
    /// </summary>
    public abstract AppData this[string index] { get; set; }

    /// <summary>
    /// インデックス番号でアクセスする
    /// </summary>
    public abstract AppData this[int index] { get; set; }

    /// <summary>
    /// 以下、値取り出し時の型毎の取り出し処理
    /// </summary>
    protected abstract int Int { get; }
    protected abstract float Float { get; }
    protected abstract double Double { get; }
    protected abstract string String { get; }
    protected abstract bool Bool { get; }
    /// <summary>
    /// Reading a null node into a number gives -1 (or -1f, -1d) instead of throwing, and reading it
    /// into a string gives null.
    /// </summary>
    public static implicit operator int(AppData value) { return value != null ? value.Int : -1; }
    public static implicit operator float(AppData value) { return value != null ? value.Float : -1f; }
    public static implicit operator double(AppData value) { return value != null ? value.Double : -1d; }
    public static implicit operator string(AppData value) { return value != null ? value.String : null; }
    public static implicit operator bool(AppData value) { return value.Bool; }
    /// <summary>
    /// A value written into a node (data[key] = 1, "...", true) becomes a TreeData leaf; TreeData's
    /// own operators are not looked up for an AppData target.
    /// </summary>
    public static implicit operator AppData(int value) { return new TreeData(value); }
    public static implicit operator AppData(float value) { return new TreeData(value); }
    public static implicit operator AppData(double value) { return new TreeData(value); }
    public static implicit operator AppData(string value) { return new TreeData(value); }
    public static implicit operator AppData(bool value) { return new TreeData(value); }
    /// <summary>
    /// The node's String form is parsed with DateTime.TryParse; a failed parse is raised as
    /// AppException FE11101 wrapping a FormatException that quotes the text.
    /// </summary>
    public static implicit operator DateTime(AppData value)
    {
        DateTime ret;
        if (!DateTime.TryParse(value.String, out ret))
        {
            throw new AppException(APP_DEFINE.ERROR.FE11101, new FormatException("could not parse to DateTime '" + value.String + "'"));
        }
        return ret;
    }


    
    /// <summary>
    /// For a map, a new TreeData.Array is built by writing each value through the int indexer at
    /// -1, in enumeration order, and the keys are dropped; an entry whose value is not an AppData
    /// is written as null. A node that is not a map comes back as the same instance, not a copy.
    /// </summary>
    public AppData GetArray()
    {
        if (IsMap)
        {
            var array = TreeData.Array;
            foreach (KeyValuePair<object, object> pair in this)
            {
                array[-1] = pair.Value as AppData;
            }
            return array;
        }
        return this;
    }

    /// <summary>
    /// 指定したキーが存在すればコールバックが実行される
    /// </summary>
    public void GetData(string key, Action<AppData> act)
    {
        // A missing key means the callback is not called at all, so the callback never receives a
        // value for an absent key.
        if (ContainsKey(key))
        {
            act(this[key]);
        }
    }
}
