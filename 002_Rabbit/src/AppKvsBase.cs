/*
 * Key-value settings store kept in memory as a TreeData map and persisted as one JSON row in the
 * l_kvs table under keyName. The constructor loads that row. Getters read the stored value first,
 * then the default map from GetDefaultData, then the caller's def. Setters write into the map and,
 * by default, persist the whole map again through SaveKvs. For batches, pass save false and call
 * SaveKvs once at the end.
 */
using UnityEngine;

public class AppKvsBase
{
    protected AppSqlite sqlite;
    private string keyName;
    public TreeData kvsData { get; protected set; }
    /// <summary>
    /// Filled once in Init and only consulted for keys that kvsData lacks.
    /// </summary>
    protected TreeData defaultData;

    public AppKvsBase(AppSqlite sqlite, string keyName)
    {
        this.sqlite = sqlite;
        this.keyName = keyName;
        this.Init();
    }

    private void Init()
    {
        var data = this.sqlite.GetRecordByKey(this.keyName);
        this.kvsData = new TreeData(data);
        this.defaultData = this.GetDefaultData();
    }

    /// <summary>
    /// Subclasses override this to supply defaults. The base returns an empty map, so every miss
    /// falls through to the caller's def.
    /// </summary>
    protected virtual TreeData GetDefaultData()
    {
        // 生成したKVSファイルがある場合はそっちもみてね☆
        return TreeData.Map;
    }

    /// <summary>
    /// Lookup order is kvsData, then defaultData, then null. Init runs again if kvsData has been
    /// cleared to null.
    /// </summary>
    protected TreeData GetAppData(string key)
    {
        if (this.kvsData == null)
        {
            this.Init();
        }

        if (this.kvsData.ContainsKey(key) == false)
        {
            //デフォルト値を参照
            if (this.defaultData != null && this.defaultData.ContainsKey(key) == true)
            {
                return this.defaultData[key] as TreeData;
            }
            else
            {
                return null;
            }
        }

        return this.kvsData[key] as TreeData;
    }

    public int GetInt(string key, int def = int.MinValue)
    {
        TreeData data = this.GetAppData(key);

        return (data != null) ? (int)data : def;
    }

    /// <summary>
    /// SetBool stores 1 or 0, so any stored int other than 1 reads as false. int.MinValue doubles
    /// as the "no value" marker, so a stored int.MinValue also returns def.
    /// </summary>
    public bool GetBool(string key, bool def = false)
    {
        int value = this.GetInt(key, int.MinValue);

        // MinValue の場合はstockにデータが入っていない→初めて起動した
        if (value.Equals(int.MinValue))
        {
            return def;
        }

        return value.Equals(1);
    }

    public float GetFloat(string key, float def = float.MinValue)
    {
        TreeData data = this.GetAppData(key);
        return (data != null) ? (float)data : def;
    }

    public string GetString(string key, string def = null)
    {
        TreeData data = this.GetAppData(key);

        return (data != null) ? (string)data : def;
    }

    public TreeData GetTreeData(string key, TreeData def = null)
    {
        TreeData data = this.GetAppData(key);

        return (data != null) ? data : def;
    }

    /// <summary>
    /// Serializes all of kvsData under keyName and returns the result of Insert's Step.
    /// </summary>
    public bool SaveKvs()
    {
        return this.sqlite.InsertAppData(this.keyName, this.kvsData);
    }

    protected bool SetValue(string key, object value, bool save = true)
    {
        TreeData data = new TreeData(value);
        return this.SetValue(key, data, save);
    }

    protected bool SetValue(string key, TreeData data, bool save = true)
    {
        this.kvsData[key] = data;

        return (save) ? this.SaveKvs() : true;
    }

    public bool SetInt(string key, int value, bool save = true)
    {
        return this.SetValue(key, (object)value, save);
    }

    public bool SetFloat(string key, float value, bool save = true)
    {
        return this.SetValue(key, (object)value, save);
    }

    public bool SetBool(string key, bool value, bool save = true)
    {
        return this.SetValue(key, (object)((value) ? 1 : 0), save);
    }

    public bool SetString(string key, string value, bool save = true)
    {
        return this.SetValue(key, (object)value, save);
    }

    public bool SetTreeData(string key, TreeData value, bool save = true)
    {
        return this.SetValue(key, value, save);
    }

    /// <summary>
    /// Only changes memory. The removal is persisted by the next SaveKvs or by a Set call with save
    /// true.
    /// </summary>
    public bool RemoveKey(string key)
    {
        return this.kvsData.RemoveKey(key);
    }

    public virtual void Reset()
    {
    }
}
