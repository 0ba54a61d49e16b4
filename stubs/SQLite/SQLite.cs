// Stand-in for the SQLite wrapper plug-in (SQLiteDB, SQLiteQuery): written from the game's callers (AppSqlite.cs,
// DebugLogic.cs), not from the plug-in's source. Real queries through the native SQLite C API (e_sqlite3, shipped
// to the net10.0 host and tests by the NuGet package SQLitePCLRaw.lib.e_sqlite3). Values are bound as parameters
// in the order of the Bind calls. SQLCipher is not available: Key/Rekey only record the key; files stay plain.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

internal static class SQLiteNative
{
	const string Lib = "e_sqlite3";

	public const int SQLITE_OK = 0;
	public const int SQLITE_ROW = 100;
	public const int SQLITE_DONE = 101;
	public const int SQLITE_OPEN_READWRITE = 0x00000002;
	public const int SQLITE_OPEN_CREATE = 0x00000004;
	public const int SQLITE_NULL = 5;
	public static readonly IntPtr SQLITE_TRANSIENT = new IntPtr(-1);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	public static extern int sqlite3_open_v2(byte[] filename, out IntPtr db, int flags, IntPtr vfs);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	public static extern int sqlite3_close_v2(IntPtr db);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	public static extern IntPtr sqlite3_errmsg(IntPtr db);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	public static extern int sqlite3_prepare_v2(IntPtr db, byte[] sql, int nByte, out IntPtr stmt, IntPtr tail);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	public static extern int sqlite3_step(IntPtr stmt);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	public static extern int sqlite3_finalize(IntPtr stmt);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	public static extern int sqlite3_column_count(IntPtr stmt);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	public static extern IntPtr sqlite3_column_name(IntPtr stmt, int col);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	public static extern int sqlite3_column_type(IntPtr stmt, int col);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	public static extern IntPtr sqlite3_column_text(IntPtr stmt, int col);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	public static extern IntPtr sqlite3_column_blob(IntPtr stmt, int col);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	public static extern int sqlite3_column_bytes(IntPtr stmt, int col);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	public static extern int sqlite3_column_int(IntPtr stmt, int col);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	public static extern int sqlite3_bind_text(IntPtr stmt, int index, byte[] value, int nByte, IntPtr destructor);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	public static extern int sqlite3_bind_blob(IntPtr stmt, int index, byte[] value, int nByte, IntPtr destructor);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	public static extern int sqlite3_bind_null(IntPtr stmt, int index);

	/// <summary>NUL-terminated UTF-8 bytes of s.</summary>
	public static byte[] ToUtf8Z(string s)
	{
		byte[] b = Encoding.UTF8.GetBytes(s);
		byte[] z = new byte[b.Length + 1];
		Array.Copy(b, z, b.Length);
		return z;
	}

	/// <summary>UTF-8 text of a NUL-terminated C string.</summary>
	public static string FromUtf8Z(IntPtr p)
	{
		if (p == IntPtr.Zero) { return null; }
		int n = 0;
		while (Marshal.ReadByte(p, n) != 0) { n++; }
		return FromUtf8(p, n);
	}

	public static string FromUtf8(IntPtr p, int n)
	{
		if (p == IntPtr.Zero) { return null; }
		byte[] b = new byte[n];
		Marshal.Copy(p, b, 0, n);
		return Encoding.UTF8.GetString(b);
	}

	public static string ErrorMessage(IntPtr db)
	{
		return db == IntPtr.Zero ? "sqlite error" : FromUtf8Z(sqlite3_errmsg(db));
	}
}

/// <summary>One database connection.</summary>
public class SQLiteDB
{
	IntPtr handle = IntPtr.Zero;
	string key;

	internal IntPtr Handle { get { return handle; } }

	/// <summary>Opens (creating when missing) the file at path.</summary>
	public void Open(string path)
	{
		if (handle != IntPtr.Zero)
		{
			throw new InvalidOperationException("SQLiteDB: already open");
		}
		IntPtr db;
		int rc = SQLiteNative.sqlite3_open_v2(SQLiteNative.ToUtf8Z(path), out db,
			SQLiteNative.SQLITE_OPEN_READWRITE | SQLiteNative.SQLITE_OPEN_CREATE, IntPtr.Zero);
		if (rc != SQLiteNative.SQLITE_OK)
		{
			string msg = SQLiteNative.ErrorMessage(db);
			if (db != IntPtr.Zero) { SQLiteNative.sqlite3_close_v2(db); }
			throw new Exception("SQLiteDB: cannot open " + path + ": " + msg);
		}
		handle = db;
	}

	/// <summary>SQLCipher key of the file; recorded only (files are plain here).</summary>
	public void Key(string key)
	{
		this.key = key;
	}

	/// <summary>SQLCipher re-key; recorded only (files are plain here).</summary>
	public void Rekey(string key)
	{
		this.key = key;
	}

	public void Close()
	{
		if (handle == IntPtr.Zero) { return; }
		SQLiteNative.sqlite3_close_v2(handle);
		handle = IntPtr.Zero;
	}
}

/// <summary>One prepared statement: bind values, step through the rows, read columns by name.</summary>
public class SQLiteQuery
{
	readonly SQLiteDB db;
	IntPtr stmt;
	int bindIndex;
	readonly string[] names;
	readonly Dictionary<string, int> columns = new Dictionary<string, int>();

	public SQLiteQuery(SQLiteDB db, string query)
	{
		if (db == null || db.Handle == IntPtr.Zero)
		{
			throw new InvalidOperationException("SQLiteQuery: database not open");
		}
		this.db = db;
		byte[] sql = SQLiteNative.ToUtf8Z(query);
		int rc = SQLiteNative.sqlite3_prepare_v2(db.Handle, sql, sql.Length, out stmt, IntPtr.Zero);
		if (rc != SQLiteNative.SQLITE_OK || stmt == IntPtr.Zero)
		{
			string msg = SQLiteNative.ErrorMessage(db.Handle);
			if (stmt != IntPtr.Zero) { SQLiteNative.sqlite3_finalize(stmt); stmt = IntPtr.Zero; }
			throw new Exception("SQLiteQuery: " + msg + " [" + query + "]");
		}
		int n = SQLiteNative.sqlite3_column_count(stmt);
		names = new string[n];
		for (int i = 0; i < n; i++)
		{
			names[i] = SQLiteNative.FromUtf8Z(SQLiteNative.sqlite3_column_name(stmt, i));
			if (!columns.ContainsKey(names[i]))
			{
				columns.Add(names[i], i);
			}
		}
	}

	/// <summary>Column names of the result.</summary>
	public string[] Names { get { return names; } }

	/// <summary>Binds the next parameter (1, 2, ... in call order); null binds NULL.</summary>
	public void Bind(string value)
	{
		bindIndex++;
		int rc;
		if (value == null)
		{
			rc = SQLiteNative.sqlite3_bind_null(stmt, bindIndex);
		}
		else
		{
			byte[] b = Encoding.UTF8.GetBytes(value);
			rc = SQLiteNative.sqlite3_bind_text(stmt, bindIndex, b, b.Length, SQLiteNative.SQLITE_TRANSIENT);
		}
		Check(rc);
	}

	/// <summary>Binds the next parameter as a blob (for the BLOB store); null binds NULL.</summary>
	public void Bind(byte[] value)
	{
		bindIndex++;
		int rc = value == null
			? SQLiteNative.sqlite3_bind_null(stmt, bindIndex)
			: SQLiteNative.sqlite3_bind_blob(stmt, bindIndex, value, value.Length, SQLiteNative.SQLITE_TRANSIENT);
		Check(rc);
	}

	/// <summary>True while a row is ready to read; false when the statement is done.</summary>
	public bool Step()
	{
		int rc = SQLiteNative.sqlite3_step(stmt);
		if (rc == SQLiteNative.SQLITE_ROW) { return true; }
		if (rc == SQLiteNative.SQLITE_DONE) { return false; }
		throw new Exception("SQLiteQuery: " + SQLiteNative.ErrorMessage(db.Handle));
	}

	/// <summary>The column's value as text; null for NULL.</summary>
	public string GetString(string field)
	{
		int col = Column(field);
		if (SQLiteNative.sqlite3_column_type(stmt, col) == SQLiteNative.SQLITE_NULL) { return null; }
		IntPtr p = SQLiteNative.sqlite3_column_text(stmt, col);
		int n = SQLiteNative.sqlite3_column_bytes(stmt, col);
		return p == IntPtr.Zero ? string.Empty : SQLiteNative.FromUtf8(p, n);
	}

	public int GetInteger(string field)
	{
		return SQLiteNative.sqlite3_column_int(stmt, Column(field));
	}

	/// <summary>The column's value as bytes; null for NULL.</summary>
	public byte[] GetBlob(string field)
	{
		int col = Column(field);
		if (SQLiteNative.sqlite3_column_type(stmt, col) == SQLiteNative.SQLITE_NULL) { return null; }
		IntPtr p = SQLiteNative.sqlite3_column_blob(stmt, col);
		int n = SQLiteNative.sqlite3_column_bytes(stmt, col);
		byte[] b = new byte[n];
		if (n > 0) { Marshal.Copy(p, b, 0, n); }
		return b;
	}

	/// <summary>Finalizes the statement.</summary>
	public void Release()
	{
		if (stmt == IntPtr.Zero) { return; }
		SQLiteNative.sqlite3_finalize(stmt);
		stmt = IntPtr.Zero;
	}

	int Column(string field)
	{
		int col;
		if (field == null || !columns.TryGetValue(field, out col))
		{
			throw new ArgumentException("SQLiteQuery: no column " + field);
		}
		return col;
	}

	void Check(int rc)
	{
		if (rc != SQLiteNative.SQLITE_OK)
		{
			throw new Exception("SQLiteQuery: bind failed: " + SQLiteNative.ErrorMessage(db.Handle));
		}
	}
}
