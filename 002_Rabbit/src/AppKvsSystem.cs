/*
 * Keeps a map from file name to MD5 string in the "system" column of SystemSqlite, reached through
 * a lazily created instance. SetMd5 and RemoveMd5 change the map in memory and raise
 * isChangeMd5Value. SaveMd5Value writes the map only when that flag is set, and ResetMd5All
 * replaces the map with an empty one and saves. Reset resets the sqlite store and drops the
 * instance.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// システムKVS
/// </summary>
public class AppKvsSystem : AppKvsBase
{
	#region 定数
	/// <summary>
	/// キー
	/// </summary>
	public static class KEY
	{
		/// <summary>
		/// The value under this key is a map from file name to hash string, empty by default.
		/// </summary>
		public static readonly string MD5_VALUE = "MD5_VALUE";
	}
	#endregion

	#region コンストラクタ/Singleton
    private static AppKvsSystem _instance;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public AppKvsSystem() : base(SystemSqlite.Instance, "system")
	{
	}

	/// <summary>
	/// サービスインスタンスの参照取得
	/// </summary>
	public static AppKvsSystem instance
	{
		get
		{
			// インスタンスがnullの場合、新規セット
			if(_instance == null) _instance = new AppKvsSystem();
			// インスタンス返却
			return _instance;
		}
	}
	#endregion



	/// <summary>
	/// デフォルトデータを返却
	/// </summary>
	/// <returns></returns>
	protected override TreeData GetDefaultData()
	{
		//基本情報のデータ取得
		TreeData ret = base.GetDefaultData();

		//ハッシュ値
		ret[KEY.MD5_VALUE] = TreeData.Map;

		return ret;
	}







    public override void Reset()
    {
        // Resets the SystemSqlite store before dropping the instance, unlike AppKvsOption.Reset,
        // which only clears its own instance.
        sqlite.Reset();
        _instance = null;
    }

	/// <summary>
	/// ファイルごとのハッシュ値
	/// </summary>
    private TreeData md5Value
	{
		get { return GetTreeData(KEY.MD5_VALUE, null); }
		// Passes false as the third argument, so assigning a new map does not write it; saving
		// happens in SaveMd5Value.
		set { SetTreeData(KEY.MD5_VALUE, value, false); }
	}

	/// <summary>
	/// Set by every change to the map and cleared only after SaveMd5Value writes it.
	/// </summary>
	private bool isChangeMd5Value = false;

	/// <summary>
	/// ハッシュ値をセットする
	/// </summary>
	public void SetMd5(string fileName , string md5Value)
	{
        // A null or empty hash is ignored, and so is one equal to the stored value, so neither
        // raises the change flag.
        if(string.IsNullOrEmpty(md5Value)) return;
        if(md5Value.Equals(GetMd5Value(fileName))) return;

		isChangeMd5Value = true;
		this.md5Value[fileName] = (TreeData)md5Value;
	}

	/// <summary>
	/// ハッシュ値を返却
	/// </summary>
	public string GetMd5Value(string fileName)
	{
        // Returns null when no hash is recorded for the file.
        if(this.md5Value.ContainsKey(fileName)) return (string)this.md5Value[fileName];
        return null;
	}

	/// <summary>
	/// Md5値を削除
	/// </summary>
	public void RemoveMd5(string fileName)
	{
		// The change flag is raised only when the file was actually present.
		if(this.md5Value.ContainsKey(fileName)) {
			this.md5Value.RemoveKey(fileName);
			isChangeMd5Value = true;
		}
	}

	/// <summary>
	/// Md5値を保存する
	/// 変更がなければ動かさない
	/// </summary>
	public bool SaveMd5Value()
	{
		// Returns true whether or not anything was written.
		if(!isChangeMd5Value) return true;

		SetTreeData(KEY.MD5_VALUE, md5Value, true);

		isChangeMd5Value = false;

		return true;
	}

	/// <summary>
	/// Md5を初期化する
	/// </summary>
	public bool ResetMd5All()
	{
		md5Value = TreeData.Map;
		isChangeMd5Value = true;
		return SaveMd5Value();
    }
    
    /// <summary>
    /// md5ファイル名の一覧を取得
    /// </summary>
    public IEnumerable<string> GetMD5FileNames() {
        IEnumerable<string> filenames = Enumerable.Empty<string>();
        // If the stored object is not a Dictionary<string, object>, an empty sequence is returned.
        // ToArray takes a copy, so later changes to the map do not change the result.
        var md5Dictionary = this.md5Value.holdingObject as Dictionary<string, object>;
        if(md5Dictionary != null) {
            filenames = md5Dictionary.Keys.ToArray();
        }
        return filenames;
    }
}
