/*
 * Stores byte arrays in one SQLite table keyed by a text tag, using one connection per instance
 * that is opened in the constructor and closed by Dispose. Writes and deletes go through Execute,
 * while reads run their own query. Every query is released in a finally block.
 */
using System;
using System.IO;

/// <summary>
/// バイナリをSQLiteのキー・値テーブルに保存する.
/// インスタンスごとにファイルを開き、Dispose で閉じる.
/// </summary>
public class BLOBRegister : IDisposable
{
	/// <summary>
	/// データベース.
	/// </summary>
	private SQLiteDB db;

	/// <summary>
	/// テーブル名.
	/// </summary>
	private readonly string table;

	/// <summary>
	/// ファイルを開き、テーブルがなければ作る.
	/// </summary>
	/// <param name="path">データベースファイルのパス.</param>
	/// <param name="table">テーブル名.</param>
	public BLOBRegister(string path, string table)
	{
		this.table = table;
		string dir = Path.GetDirectoryName(path);
		// Missing parent folders are created first; a bare file name has no directory part and
		// skips this.
		if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
		{
			Directory.CreateDirectory(dir);
		}
		db = new SQLiteDB();
		db.Open(path);
		// table is written into the SQL text rather than bound, so it must be a valid SQL
		// identifier.
		Execute(string.Format("CREATE TABLE IF NOT EXISTS {0} (key TEXT PRIMARY KEY, value BLOB);", table), null, null);
	}

	/// <summary>
	/// 保存する.
	/// </summary>
	public bool BinStore(string tag, byte[] bin)
	{
		// INSERT OR REPLACE overwrites an existing tag; the result is always true.
		Execute(string.Format("INSERT OR REPLACE INTO {0} (key, value) VALUES (?, ?);", table), tag, bin);
		return true;
	}

	/// <summary>
	/// 読み込む.
	/// 保存されていなければ null.
	/// </summary>
	public byte[] BinLoad(string tag)
	{
		SQLiteQuery query = new SQLiteQuery(db, string.Format("SELECT value FROM {0} WHERE key = ?;", table));
		try
		{
			query.Bind(tag);
			// If no row matches the tag, null is returned.
			return query.Step() ? query.GetBlob("value") : null;
		}
		finally
		{
			query.Release();
		}
	}

	/// <summary>
	/// 削除する.
	/// </summary>
	public void BinRemove(string tag)
	{
		Execute(string.Format("DELETE FROM {0} WHERE key = ?;", table), tag, null);
	}

	/// <summary>
	/// 閉じる.
	/// </summary>
	public void Dispose()
	{
		if (db != null)
		{
			db.Close();
			// Clearing db makes a second Dispose do nothing.
			db = null;
		}
	}

	private void Execute(string sql, string tag, byte[] bin)
	{
		SQLiteQuery query = new SQLiteQuery(db, sql);
		try
		{
			// Parameters are bound in call order, tag then bin, to match the placeholders. Null
			// values are skipped, so CREATE TABLE binds none.
			if (tag != null) query.Bind(tag);
			if (bin != null) query.Bind(bin);
			query.Step();
		}
		finally
		{
			query.Release();
		}
	}
}
