// Stand-in for CRI FileMajik (CriFsBinder, CriFsUtility, CriFsBindRequest, CriFsLoadFileRequest): written from the
// game's callers, not from CRI's source. CPK archives are not read: a bind succeeds when the path exists, and
// LoadFile reads the named file from a bound folder, from a folder beside a bound archive named like it without
// extension, or from the path itself; any other file named in a bound CPK archive is a blank placeholder (no bytes),
// as the downloaded archives are blank.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CriFsBinder : IDisposable
{
	static uint lastBindId;
	static readonly Dictionary<uint, CriFsBinder> owners = new Dictionary<uint, CriFsBinder>();

	readonly Dictionary<uint, string> bound = new Dictionary<uint, string>();
	readonly HashSet<uint> archives = new HashSet<uint>();

	internal uint Bind(string path, bool isCpk)
	{
		lastBindId++;
		bound[lastBindId] = path;
		if (isCpk) { archives.Add(lastBindId); }
		owners[lastBindId] = this;
		return lastBindId;
	}

	public static void Unbind(uint bindId)
	{
		CriFsBinder owner;
		if (owners.TryGetValue(bindId, out owner))
		{
			owner.bound.Remove(bindId);
			owner.archives.Remove(bindId);
			owners.Remove(bindId);
		}
	}

	public void Dispose()
	{
		foreach (uint id in new List<uint>(bound.Keys))
		{
			owners.Remove(id);
		}
		bound.Clear();
		archives.Clear();
	}

	/// <summary>Is a CPK archive bound (whose named files are blank placeholders)?</summary>
	internal bool HasArchive { get { return archives.Count > 0; } }

	internal string Find(string path)
	{
		if (string.IsNullOrEmpty(path)) { return null; }
		foreach (string p in bound.Values)
		{
			if (Directory.Exists(p))
			{
				string inside = Path.Combine(p, path);
				if (File.Exists(inside)) { return inside; }
			}
			else
			{
				if (Path.GetFileName(p) == path && File.Exists(p)) { return p; }
				string folder = Path.Combine(Path.GetDirectoryName(p) ?? string.Empty, Path.GetFileNameWithoutExtension(p));
				string beside = Path.Combine(folder, path);
				if (File.Exists(beside)) { return beside; }
			}
		}
		return File.Exists(path) ? path : null;
	}
}

/// <summary>Base of the asynchronous requests; every request here is done when it is returned.</summary>
public class CriFsRequest
{
	public bool isDone { get; protected set; }
	public string error { get; protected set; }

	public Coroutine WaitForDone(MonoBehaviour mb)
	{
		return mb.StartCoroutine(Wait());
	}

	IEnumerator Wait()
	{
		while (!isDone)
		{
			yield return null;
		}
	}
}

public class CriFsBindRequest : CriFsRequest
{
	public enum BindType
	{
		Cpk,
		Directory,
		File,
	}

	public uint bindId { get; private set; }
	public string path { get; private set; }
	public BindType type { get; private set; }

	internal CriFsBindRequest(BindType type, CriFsBinder binder, string path)
	{
		this.type = type;
		this.path = path;
		if (binder == null)
		{
			error = "CriFsBinder is null";
		}
		else if (string.IsNullOrEmpty(path) || !(File.Exists(path) || Directory.Exists(path)))
		{
			error = "File not found: " + path;
		}
		else
		{
			bindId = binder.Bind(path, type == BindType.Cpk);
		}
		isDone = true;
	}
}

public class CriFsLoadFileRequest : CriFsRequest
{
	public string path { get; private set; }
	public byte[] bytes { get; private set; }

	internal CriFsLoadFileRequest(CriFsBinder binder, string path)
	{
		this.path = path;
		string found = binder != null ? binder.Find(path) : (File.Exists(path) ? path : null);
		if (found == null && binder != null && binder.HasArchive && !string.IsNullOrEmpty(path))
		{
			bytes = new byte[0];
		}
		else if (found == null)
		{
			error = "File not found: " + path;
		}
		else
		{
			try
			{
				bytes = File.ReadAllBytes(found);
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
		isDone = true;
	}
}

public static class CriFsUtility
{
	public static CriFsBindRequest BindCpk(CriFsBinder targetBinder, string srcPath)
	{
		return new CriFsBindRequest(CriFsBindRequest.BindType.Cpk, targetBinder, srcPath);
	}

	public static CriFsBindRequest BindFile(CriFsBinder targetBinder, string srcPath)
	{
		return new CriFsBindRequest(CriFsBindRequest.BindType.File, targetBinder, srcPath);
	}

	public static CriFsLoadFileRequest LoadFile(CriFsBinder binder, string path, int readUnitSize)
	{
		return new CriFsLoadFileRequest(binder, path);
	}
}
