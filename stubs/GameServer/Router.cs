// The stand-in game server (stubs/GameServer): the HTTP side. POST <api path>?t=... carries the client's JSON body;
// the answer is msgpack {"common":{status, version{master,resource}, app_status, server_date_time, user_data...},
// "action":{...}}. GET of a hashed file path serves master.db / resource.db / sys_info.json. /admin/status sets the
// server status (maintenance 210, forced update 211, reboot 400, ...) for the error paths.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace GameServer
{
	/// <summary>One API call: the parsed body, the caller's account (null before login) and what the answer adds.</summary>
	public class Call
	{
		public string Path;
		public Map Action;
		public Map Common;
		public User User;
		public Map Out = new Map();
		/// <summary>Extra keys of the answer's common block (user_data is added for every logged-in call).</summary>
		public Map OutCommon = new Map();
		/// <summary>A status other than 200 the handler answers with (common.status), with message and code.</summary>
		public int Status = 200;
		public string Message;
		public string Code;
	}

	public delegate void Handler(ServerState st, Call call);

	public class Router
	{
		readonly ServerState state;
		readonly Databases dbs;
		readonly Dictionary<string, Handler> handlers = new Dictionary<string, Handler>(StringComparer.Ordinal);
		/// <summary>Paths answered without an X-AuthKey.</summary>
		readonly HashSet<string> open = new HashSet<string>(StringComparer.Ordinal) { "auth/login/index" };

		public Router(ServerState state, Databases dbs)
		{
			this.state = state;
			this.dbs = dbs;
			GameServer.Api.Register(handlers);
		}

		public void Handle(HttpListenerContext ctx)
		{
			try
			{
				HttpListenerRequest req = ctx.Request;
				string path = Uri.UnescapeDataString(req.Url.AbsolutePath).Trim('/');
				if (path.StartsWith("admin/", StringComparison.Ordinal)) { Admin(ctx, path); return; }
				if (req.HttpMethod == "GET")
				{
					byte[] file = dbs.Lookup(path);
					if (file == null) { Send(ctx, 404, Encoding.UTF8.GetBytes("not found"), "text/plain"); return; }
					Send(ctx, 200, file, "application/octet-stream");
					return;
				}
				if (req.HttpMethod != "POST") { Send(ctx, 405, new byte[0], "text/plain"); return; }

				byte[] body;
				using (MemoryStream ms = new MemoryStream())
				{
					req.InputStream.CopyTo(ms);
					body = ms.ToArray();
				}
				byte[] answer;
				int http = 200;
				lock (state.Gate)
				{
					if (state.HttpMaintenance)
					{
						// WWWExtension.IsForceMaintenance: the STATUS header holds "210"; the body is the message text.
						string text = string.IsNullOrEmpty(state.StatusMessage) ? Wire.Str(state.Seed.StatusMessages, "210", "") : state.StatusMessage;
						Send(ctx, 210, Encoding.UTF8.GetBytes(text), "text/plain");
						return;
					}
					answer = Api(path, body, req.Headers["X-AuthKey"]);
				}
				Console.WriteLine("[GameServer] POST " + path + " -> " + answer.Length + " bytes");
				Send(ctx, http, answer, "application/x-msgpack");
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("[GameServer] " + e);
				try { Send(ctx, 500, Encoding.UTF8.GetBytes(e.Message), "text/plain"); } catch (Exception) { }
			}
		}

		byte[] Api(string path, byte[] body, string authKey)
		{
			Call call = new Call();
			call.Path = path;
			Map root = null;
			try { root = Wire.ParseJson(Encoding.UTF8.GetString(body)) as Map; } catch (Exception) { }
			if (root == null) { return Error(500, "bad request body", "90001", 1); }
			call.Action = root.TryGetValue("action", out object a) && a is Map am ? am : new Map();
			call.Common = root.TryGetValue("common", out object c) && c is Map cm ? cm : new Map();

			if (state.ServerStatus != 200) { return Error(state.ServerStatus, string.IsNullOrEmpty(state.StatusMessage) ? null : state.StatusMessage, state.StatusCode, state.ServerStatus == 500 ? 1 : 0); }

			Handler h;
			if (!handlers.TryGetValue(path, out h)) { return Error(404, "unknown api: " + path, "90404", 0); }
			if (!open.Contains(path))
			{
				call.User = state.ByAuthKey(authKey);
				// ACCESS.SERVER_STATUS 220: authentication failed (the client reboots to log in again).
				if (call.User == null) { return Error(220, "not logged in", "90220", 0); }
				if (call.User.Status != 0 && call.User.Status != 200) { return Error(call.User.Status, null, "9" + call.User.Status, 0); }
				state.Recover(call.User);
			}
			h(state, call);
			if (call.User != null && call.Status == 200 && call.User.Status != 0 && call.User.Status != 200)
			{
				// login of a banned account (230) answers the ban status, after the account was found
				return Error(call.User.Status, null, "9" + call.User.Status, 0);
			}
			// a refused input (ServerResponse.IsReboot false, error_type 1): the client shows the message and the player stays on the screen
			if (call.Status != 200) { return Error(call.Status, call.Message, call.Code, 0, 1); }

			Map common = CommonBlock(200);
			if (call.User != null && !call.OutCommon.ContainsKey("user_data")) { common["user_data"] = Api_UserData.Build(state, call.User); }
			foreach (KeyValuePair<string, object> kv in call.OutCommon) { common[kv.Key] = kv.Value; }
			if (call.User != null) { call.User.Updated = state.Now; }
			Map answer = new Map();
			answer["common"] = common;
			answer["action"] = call.Out;
			return Wire.Pack(answer);
		}

		Map CommonBlock(int status)
		{
			Map common = new Map();
			common["status"] = status;
			Map version = new Map();
			version["master"] = dbs.MasterVersion;
			version["resource"] = dbs.ResourceVersion;
			common["version"] = version;
			common["app_status"] = state.AppStatus;
			common["server_date_time"] = Wire.Date(state.Now);
			return common;
		}

		/// <summary>
		/// An error answer: common.status, message, code (a string: ServerResponse parses it), url for 211, retry_flg and
		/// error_type (0: ServerAccess reboots to the splash after the dialog; another value: it does not).
		/// </summary>
		byte[] Error(int status, string message, string code, int retry, int errorType = 0)
		{
			Map common = CommonBlock(status);
			// the seed's status_messages give the text of a status when the caller has none
			if (message == null) { message = Wire.Str(state.Seed.StatusMessages, status.ToString(System.Globalization.CultureInfo.InvariantCulture), ""); }
			common["message"] = message;
			if (!string.IsNullOrEmpty(code)) { common["code"] = code; }
			if (status == 211) { common["url"] = state.UpdateUrl ?? ""; }
			common["error_type"] = state.ErrorType >= 0 ? state.ErrorType : errorType;
			common["retry_flg"] = state.RetryFlg >= 0 ? state.RetryFlg : retry;
			Map answer = new Map();
			answer["common"] = common;
			answer["action"] = new Map();
			return Wire.Pack(answer);
		}

		/// <summary>
		/// /admin/status (GET shows, POST JSON {"status":210,"message":"...","code":"...","url":"...","http_maintenance":0})
		/// and /admin/users (GET: the accounts, as JSON), for bringing the client to its error paths.
		/// </summary>
		void Admin(HttpListenerContext ctx, string path)
		{
			lock (state.Gate)
			{
				if (path == "admin/status")
				{
					if (ctx.Request.HttpMethod == "POST")
					{
						string text = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
						Map m = Wire.ParseJson(text) as Map;
						if (m != null) { state.ApplyServer(m); }
					}
					SendJson(ctx, state.ServerMap());
					return;
				}
				if (path == "admin/users")
				{
					SendJson(ctx, Api_UserData.Dump(state));
					return;
				}
			}
			Send(ctx, 404, Encoding.UTF8.GetBytes("not found"), "text/plain");
		}

		static void SendJson(HttpListenerContext ctx, object o)
		{
			Send(ctx, 200, System.Text.Json.JsonSerializer.SerializeToUtf8Bytes(o), "application/json");
		}

		static void Send(HttpListenerContext ctx, int status, byte[] data, string type)
		{
			HttpListenerResponse resp = ctx.Response;
			resp.StatusCode = status;
			if (status == 210) { resp.StatusDescription = "Maintenance"; }
			resp.ContentType = type;
			resp.ContentLength64 = data.Length;
			resp.OutputStream.Write(data, 0, data.Length);
			resp.OutputStream.Close();
		}
	}
}
