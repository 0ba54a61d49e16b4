/*
 * Wraps a value produced by MsgPack's BoxingPacker and exposes it through the AppData interface.
 * Maps are Dictionary<object, object>, arrays are object[], and anything else is a scalar, with
 * byte[] read as UTF-8 text for both keys and values. Every child read through an indexer or the
 * iterator is wrapped in a fresh MsgPackData around the same underlying object, and writes through
 * the indexers are discarded. Serialize goes the other way, turning any AppData tree into
 * string-keyed maps, object arrays and mostly string values that BoxingPacker can pack.
 */
using MsgPack;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// messagepackのデータをアプリ形式にしたクラス
/// </summary>
public class MsgPackData : AppData
{

    /// <summary>
    /// messagepack - data object
    /// </summary>
    private object data;
    /// <summary>
    /// One packer shared by every call to Deserialize.
    /// </summary>
    private static readonly BoxingPacker packer = new BoxingPacker();

    /// <summary>
    /// messagepackのデータを受け取ったバイナリから生成
    /// </summary>
    /// <param name="packedData">messagepackのバイナリ</param>
    public static AppData Deserialize(byte[] packedData)
    {
        AppDebug.Log(string.Format("[MessagePack Desirialize] size = {0}", packedData.Length), AppDebug.LogType.AppData);
        // The unpacked object is wrapped without conversion; byte[] text is decoded only when a
        // getter reads it.
        object appData = packer.Unpack(packedData);
        return new MsgPackData(appData);
    }

    /// <summary>
    /// アプリ形式のデータを messagepack で Pack できるオブジェクトに変換
    /// 連想配列は Dictionary&lt;object, object&gt;(キーは文字列)、配列は object[]、値は bool 以外は文字列になる
    /// </summary>
    /// <param name="appData">アプリ形式のデータ</param>
    public static object Serialize(AppData appData)
    {
        // Null input and AppData that wraps null both return null.
        if (appData == null || appData.IsNull)
        {
            return null;
        }
        if (appData.IsMap)
        {
            Dictionary<object, object> dic = new Dictionary<object, object>();
            foreach (KeyValuePair<object, object> kv in appData)
            {
                // Keys are stringified with ToString. Values that are not AppData become null
                // through the as cast and serialize to null.
                dic[kv.Key.ToString()] = Serialize(kv.Value as AppData);
            }
            return dic;
        }
        if (appData.IsArray)
        {
            List<object> list = new List<object>();
            foreach (AppData child in appData)
            {
                list.Add(Serialize(child));
            }
            // Arrays come back as object[], the same shape GetIterator and the int indexer expect
            // when reading a Deserialize result.
            return list.ToArray();
        }
        // TreeData と同じく値は文字列で持つ(bool は MsgPackData で読めるようそのまま)
        MsgPackData msgPackData = appData as MsgPackData;
        TreeData treeData = appData as TreeData;
        // Only MsgPackData and TreeData expose their raw value here. A bool in either is returned
        // unchanged, while numbers and every other scalar go through AppData's string conversion.
        object value = msgPackData != null ? msgPackData.data : treeData != null ? treeData.holdingObject : null;
        if (value is bool)
        {
            return value;
        }
        return (string)appData;
    }


    /// <summary>
    /// MessagePack形式のデータを構築するクラス
    /// </summary>
    /// <param name="data">データ</param>
    public MsgPackData(object data)
    {
        this.data = data;
    }

    /// <summary>
    /// 参照オブジェクトの型毎でイテレータを変更
    /// </summary>
    protected override IEnumerator GetIterator()
    {
        IEnumerator iterator = null;
        // Scalars get no iterator, so MoveNext returns false and enumerating them yields nothing.
        Dictionary<object, object> dic = this.data as Dictionary<object, object>;
        object[] ary = this.data as object[];

        if (dic != null)
        {
            iterator = dic.GetEnumerator();
        }
        else if (ary != null)
        {
            iterator = ary.GetEnumerator();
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

        if (this.data is Dictionary<object, object>)
        {
            KeyValuePair<object, object> kv = (KeyValuePair<object, object>)iterator.Current;
            // Keys are normalised to string: byte[] is decoded as UTF-8, strings are kept as they
            // are, and anything else goes through ToString, so an integer key 3 is returned as
            // "3".
            string key = kv.Key is byte[] ? Encoding.UTF8.GetString((byte[])kv.Key) : kv.Key is string ? (string)kv.Key : kv.Key.ToString();
            MsgPackData val = new MsgPackData(kv.Value);
            return new KeyValuePair<object, object>(key, val);
        }
        else if (this.data is object[])
        {
            return new MsgPackData(iterator.Current);
        }

        return null;
    }

    /// <summary>
    /// MessagePackの全ての要素のIteratorを次に進める
    /// </summary>
    protected override bool MoveNext(IEnumerator iterator)
    {
        return iterator != null && iterator.MoveNext();
    }

    /// <summary>
    /// MessagePackのIteratorをリセットする
    /// </summary>
    protected override void Reset(IEnumerator iterator)
    {
        if (iterator != null)
        {
            iterator.Reset();
        }
    }

    /// <summary>
    /// MessagePackの集計要素を返す
    /// </summary>
    public override int? Count
    {
        get
        {
            // Gives the number of elements or entries; scalars and null give null rather than 0.
            ICollection coll = this.data as object[];
            coll = coll == null ? this.data as Dictionary<object, object> : coll;

            return coll != null ? (int?)coll.Count : null;
        }
    }
    /// <summary>
    /// MessagePackのデータがObjectタイプのデータか判定する
    /// </summary>
    public override bool IsMap
    {
        get { return this.data is Dictionary<object, object>; }
    }

    /// <summary>
    /// MessagePackのデータがArrayタイプのデータか判定する
    /// </summary>
    public override bool IsArray
    {
        get { return this.data is object[]; }
    }

    /// <summary>
    /// データがNullか判定する
    /// </summary>
    public override bool IsNull
    {
        get { return this.data == null; }
    }

    /// <summary>
    /// MessagePack objectに指定されたKeyが存在するか判定する
    /// </summary>
    /// <param name="key">keyになるデータ key could be number or string value</param>
    public override bool ContainsKey(object key)
    {
        if (this.IsMap == false)
        {
            return false;
        }
        // Linear scan comparing decoded keys with key.ToString(), so ContainsKey(3) finds a stored
        // byte[] key "3".
        foreach (KeyValuePair<object, object> kv in this.data as Dictionary<object, object>)
        {
            string str = kv.Key is byte[] ? Encoding.UTF8.GetString((byte[])kv.Key) : kv.Key is string ? (string)kv.Key : kv.Key.ToString();
            if (str == key.ToString())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// MessagePackのobjectからstring keyで値を取得する
    /// </summary>
    /// <param name="index">keyになるstringのデータ</param>
    /// <returns>取得した値</returns>
    public override AppData this[string index]
    {
        get
        {
            // Non-maps throw FE11101, while a missing key returns null.
            Dictionary<object, object> dic = this.data as Dictionary<object, object>;
            if (dic == null)
            {
                throw new AppException(APP_DEFINE.ERROR.FE11101, new InvalidCastException());
            }
            foreach (KeyValuePair<object, object> kv in dic)
            {
                string key = kv.Key is byte[] ? Encoding.UTF8.GetString((byte[])kv.Key) : kv.Key is string ? (string)kv.Key : kv.Key.ToString();
                if (key == index)
                {
                    return new MsgPackData(kv.Value);
                }
            }
            return null;
        }
        // The setter ignores the value, so this data cannot be changed through the indexers.
        set { }
    }

    /// <summary>
    /// MessagePackのobjectからint型のindexで値を取得する
    /// </summary>
    /// <param name="index">keyになるint値</param>
    /// <returns>取得した値</returns>
    public override AppData this[int index]
    {
        get
        {
            object[] ary = this.data as object[];
            if (ary == null)
            {
                throw new AppException(APP_DEFINE.ERROR.FE11101, new InvalidCastException());
            }

            // Out-of-range indexes give null instead of throwing; non-arrays throw FE11101.
            if (index < 0 || index >= ary.Length)
            {
                return null;
            }
            return new MsgPackData(ary[index]);
        }
        set { }
    }

    /// <summary>
    /// アクセスしたリソースをstring型で返す
    /// </summary>
    protected override string String
    {
        get
        {
            // Null stays null, byte[] is decoded as UTF-8, and other values use ToString.
            return this.data != null ?
                this.data is byte[] ? Encoding.UTF8.GetString((byte[])this.data) : this.data is string ? (string)this.data : this.data.ToString() :
                null;
        }
    }

    /// <summary>
    /// アクセスしたリソースをint型で返す
    /// </summary>
    protected override int Int
    {
        get
        {
            // Text is parsed with int.Parse, so "3.5" throws. uint, double and float are cast,
            // with fractions truncated (3.9 gives 3). Any other type, long or null included, falls
            // through to 0.
            int result = 0;
            if (this.data is byte[])
            {
                result = int.Parse(Encoding.UTF8.GetString((byte[])this.data));
            }
            else if (this.data is string)
            {
                result = int.Parse(this.data.ToString());
            }
            else if (this.data is uint)
            {
                result = (int)(uint)this.data;
            }
            else if (this.data is double)
            {
                result = (int)(double)this.data;
            }
            else if (this.data is float)
            {
                result = (int)(float)this.data;
            }
            else if (this.data is int)
            {
                result = (int)this.data;
            }
            return result;
        }
    }

    /// <summary>
    /// アクセスしたリソースをfloat型で返す
    /// </summary>
    protected override float Float
    {
        // Byte strings are parsed as text; any boxed numeric type is converted to float.
        get { return this.data is byte[] ? float.Parse(Encoding.UTF8.GetString((byte[])this.data)) : Convert.ToSingle(this.data); }
    }

    /// <summary>
    /// アクセスしたリソースをdouble型で返す
    /// </summary>
    protected override double Double
    {
        get
        {
            // A boxed float or integer is converted to double.
            return this.data is byte[] ? double.Parse(Encoding.UTF8.GetString((byte[])this.data)) : Convert.ToDouble(this.data);
        }
    }

    /// <summary>
    /// アクセスしたリソースをbool型で返す
    /// </summary>
    protected override bool Bool
    {
        get
        {
            // Byte text gives true only for exactly "true"; any other text is false. Non-byte data
            // must be a boxed bool, otherwise the cast throws.
            byte[] data = this.data as byte[];
            if (data != null)
            {
                string str = Encoding.UTF8.GetString(data);
                switch (str)
                {
                    case "true":
                        return true;
                    case "false":
                        return false;
                    default:
                        return false;
                }
            }
            return (bool)this.data;
        }
    }
}
