/*
 * Keeps one TreeData map of suspend data per subclass, stored in Cache.kvsUser under the
 * subclass's saveKey. The constructor loads the map, the protected getters and setters read and
 * change it in memory, and only Save or Reset write it back.
 */
using UnityEngine;

public abstract class BreakDataBase
{
	// データコンテナ
	protected TreeData treeData;

	// 保存データが存在するか
	private bool hasStoredData;

	// 必ず以下をオーバーライド //
	// キー値本体（これをキーとして、１クラス辺り1つのデータ「だけ」が保存される）
	protected abstract string saveKey { get;}

	//===========================================
	public BreakDataBase()
	{
		// saveKey is read here during base construction, so a subclass must not make it depend on
		// fields set in its own constructor.
		this.treeData = Cache.kvsUser.GetBreakData(this.saveKey);

		if(this.treeData == null)
		{
			this.treeData = TreeData.Map;
		}
		// An empty map counts as no stored data, so the flag is false after Reset.
		this.hasStoredData = this.treeData.Count > 0;
	}

	//===========================================
	// 保存されているかのフラグ
	public bool hasBreakData
	{
		get { return this.hasStoredData; }
	}

	//===========================================
	// 中断データを保存します
	public void Save()
	{
		Cache.kvsUser.SaveBreakData(this.saveKey, this.treeData);
		// The flag follows what was just written.
		this.hasStoredData = this.treeData.Count > 0;
	}

	//===========================================
	// データをすべてリセットして保存
	public void Reset()
	{
		this.treeData = TreeData.Map;
		this.Save();
	}

	//===========================================
	protected int GetInt(string key)
	{
		return this.treeData.ContainsKey(key) ? (int)this.treeData[key] : 0;
	}

	//===========================================
	protected float GetFloat(string key)
	{
		// A missing key returns 0, the same as a stored zero.
		return this.treeData.ContainsKey(key) ? (float)this.treeData[key] : 0;
	}

	//===========================================
	protected long GetLong(string key)
	{
		// Longs are read back by parsing a string, which matches SetValue storing every value as
		// its ToString text.
		return this.treeData.ContainsKey(key) ? long.Parse((string)this.treeData[key]) : 0;
	}

	//===========================================
	protected string GetString(string key)
	{
		return this.treeData.ContainsKey(key) ? (string)this.treeData[key] : string.Empty;
	}

	//===========================================
	protected AppData GetAppData(string key)
	{
		return this.treeData.ContainsKey(key) ? this.treeData[key] : null;
	}

	//===========================================
	protected void SetValue(string key, object value)
	{
		// value.ToString() is called on the argument, so a null value throws here.
		this.treeData[key] = (TreeData)value.ToString();
	}

	//===========================================
	protected void SetAppData(string key, AppData appData)
	{
		this.treeData[key] = appData;
	}
}
