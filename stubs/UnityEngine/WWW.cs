// Stand-in for the Unity engine (WWW, WWWForm): written from the game's callers, not from Unity's source. Real HTTP GET/POST and file reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// A download. The request runs synchronously the first time the game looks at it (isDone, a yield, a result),
	/// so runs repeat frame for frame. http(s):// is fetched (POST when there is a body); file:// and plain paths are read.
	/// </summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly string m_url;
		readonly byte[] m_post;
		readonly Dictionary<string, string> m_headers;
		bool m_done;
		byte[] m_bytes = new byte[0];
		string m_error;
		Dictionary<string, string> m_respHeaders = new Dictionary<string, string>();
		AudioClip m_clip;
		Texture2D m_texture;
		AssetBundle m_bundle;

		public WWW(string url) { m_url = url; }
		public WWW(string url, WWWForm form) { m_url = url; m_post = form.data; m_headers = form.headers; }
		public WWW(string url, byte[] postData) { m_url = url; m_post = postData; }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) { m_url = url; m_post = postData; m_headers = headers; }

		public string url { get { return m_url; } }
		public bool isDone { get { Run(); return true; } }
		public override bool keepWaiting { get { Run(); return false; } }
		public float progress { get { Run(); return 1f; } }
		public string error { get { Run(); return m_error; } }
		public byte[] bytes { get { Run(); return m_bytes; } }
		public string text
		{
			get
			{
				Run();
				int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
			}
		}
		public Dictionary<string, string> responseHeaders { get { Run(); return m_respHeaders; } }
		public AudioClip GetAudioClip(bool threeD) { return GetAudioClip(threeD, false); }
		public AudioClip GetAudioClip(bool threeD, bool stream) { return GetAudioClip(threeD, stream, AudioType.UNKNOWN); }
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
		{
			Run();
			if (m_clip == null) m_clip = AudioClip.FromBytes(Path.GetFileNameWithoutExtension(m_url.Split('?')[0]), m_bytes);
			return m_clip;
		}
		public Texture2D texture
		{
			get
			{
				Run();
				if (m_texture == null) { m_texture = new Texture2D(2, 2); m_texture.LoadImage(m_bytes); }
				return m_texture;
			}
		}
		public AssetBundle assetBundle { get { Run(); if (m_bundle == null && m_error == null) m_bundle = AssetBundle.LoadFromMemory(m_bytes); return m_bundle; } }
		/// <summary>
		/// Nothing is released or aborted here. Unity's Dispose frees the download and its data.
		/// </summary>
		public void Dispose() { }

		void Run()
		{
			if (m_done) return;
			m_done = true;
			try
			{
				if (m_url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || m_url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) Http();
				else ReadFile();
			}
			catch (Exception e) { m_error = e.Message; }
		}

		void ReadFile()
		{
			string path = m_url;
			if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				path = Uri.UnescapeDataString(path.Substring(7));
				if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
			}
			else if (path.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase)) path = path.Substring(11);
			if (!File.Exists(path)) { m_error = "Couldn't open file " + path; return; }
			m_bytes = File.ReadAllBytes(path);
			m_respHeaders["STATUS"] = "HTTP/1.1 200 OK";
			m_respHeaders["CONTENT-LENGTH"] = m_bytes.Length.ToString();
		}

		void Http()
		{
			var req = (HttpWebRequest)WebRequest.Create(m_url);
			req.Method = m_post != null ? "POST" : "GET";
			req.Timeout = 120000;
			req.ReadWriteTimeout = 120000;
			req.AllowAutoRedirect = true;
			if (req.RequestUri.IsLoopback) req.Proxy = null;
			bool hasType = false;
			if (m_headers != null)
			{
				foreach (var kv in m_headers)
				{
					var k = kv.Key.ToLowerInvariant();
					if (k == "content-type") { req.ContentType = kv.Value; hasType = true; }
					else if (k == "user-agent") req.UserAgent = kv.Value;
					else if (k == "accept") req.Accept = kv.Value;
					else if (k == "content-length" || k == "host" || k == "connection") { }
					else req.Headers[kv.Key] = kv.Value;
				}
			}
			if (m_post != null)
			{
				if (!hasType) req.ContentType = "application/x-www-form-urlencoded";
				req.ContentLength = m_post.Length;
				using (var s = req.GetRequestStream()) s.Write(m_post, 0, m_post.Length);
			}
			HttpWebResponse resp;
			try { resp = (HttpWebResponse)req.GetResponse(); }
			catch (WebException e)
			{
				resp = e.Response as HttpWebResponse;
				if (resp == null) { m_error = e.Message; return; }
			}
			using (resp)
			{
				using (var s = resp.GetResponseStream())
				using (var ms = new MemoryStream())
				{
					var buf = new byte[16384];
					int n;
					while ((n = s.Read(buf, 0, buf.Length)) > 0) ms.Write(buf, 0, n);
					m_bytes = ms.ToArray();
				}
				int code = (int)resp.StatusCode;
				m_respHeaders["STATUS"] = "HTTP/" + resp.ProtocolVersion + " " + code + " " + resp.StatusDescription;
				foreach (string k in resp.Headers.AllKeys) m_respHeaders[k.ToUpperInvariant()] = resp.Headers[k];
				if (code >= 400) m_error = code + " " + resp.StatusDescription;
			}
		}
	}

	/// <summary>A url-encoded form body.</summary>
	public sealed class WWWForm
	{
		readonly StringBuilder m_sb = new StringBuilder();
		public void AddField(string fieldName, string value)
		{
			if (m_sb.Length > 0) m_sb.Append('&');
			m_sb.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(m_sb.ToString()); } }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
	}
}
