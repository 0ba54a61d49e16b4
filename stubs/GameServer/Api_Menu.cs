// The stand-in game server (stubs/GameServer): the menu screens. Gallery (photo, movie, character, profile,
// arousal lists), pins (owned, new, worn), options (player and story names, review state, home backgrounds), account transfer (a
// transfer password per account; the account moves to the uuid of the device that enters it). Each handler
// reads what the client's caller sends and answers the keys its reader reads, computed from the account.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace GameServer
{
	public static class Api_Menu
	{
		/// <summary>What the menu screens keep per account (the account classes are not partial, so it lives here).</summary>
		internal class MenuState
		{
			/// <summary>Transfer password; null while no transfer code was issued.</summary>
			public string TransferPass;
			/// <summary>Transfer ID (8 to 12 characters, as ModelChangeController checks the ID field); set when the first code is issued.</summary>
			public string TransferId;
			/// <summary>Owned photos: photo id -> photo unique id, and the ones not yet looked at.</summary>
			public Dictionary<int, string> Photos = new Dictionary<int, string>();
			public HashSet<string> NewPhotos = new HashSet<string>(StringComparer.Ordinal);
			public int NextPhotoSeq = 1;
			/// <summary>Owned home backgrounds (besides the master's had_flg ones), and the ones not yet shown.</summary>
			public List<int> Backgrounds = new List<int>();
			public HashSet<int> NewBackgrounds = new HashSet<int>();
			/// <summary>Owned pins and the ones not yet looked at (null until the pins screen is first asked: then the seed's new_user pins_list and new_pins).</summary>
			public List<int> Pins;
			public HashSet<int> NewPins;
		}

		static readonly Dictionary<User, MenuState> states = new Dictionary<User, MenuState>();

		static MenuState Of(User u)
		{
			MenuState s;
			if (!states.TryGetValue(u, out s))
			{
				s = new MenuState();
				states[u] = s;
			}
			return s;
		}

		public static void Register(Dictionary<string, Handler> h)
		{
			h["user/gallery/photo/index"] = GalleryPhoto;
			h["user/gallery/read/photo"] = GalleryReadPhoto;
			h["user/gallery/movie/index"] = GalleryMovie;
			h["user/gallery/chara/index"] = GalleryChara;
			h["user/gallery/arusal/index"] = GalleryArousal;
			h["user/gallery/profile"] = GalleryProfile;
			h["user/name/index"] = SetName;
			h["user/name/set_story_name"] = SetStoryName;
			h["user/option/index"] = OptionIndex;
			h["user/background/top/index"] = BackgroundTop;
			h["user/modelchange/code/get"] = ModelChangeCodeGet;
			h["user/modelchange/issue/account"] = ModelChangeIssue;
			h["user/modelchange/check/pass"] = ModelChangeCheckPass;
			h["user/modelchange/overwrite/index"] = ModelChangeOverwrite;
			h["auth/overwrite/account"] = OverwriteAccount;
			h["user/pins/top/index"] = PinsTop;
			h["user/pins/status/index"] = PinsStatus;
			h["user/pins/change/index"] = PinsChange;
		}

		// ---- pins ----

		/// <summary>The account's pins: the worn one and the seed's new_user pins_list are owned, its new_pins not yet looked at.</summary>
		internal static MenuState PinsOf(ServerState st, User u)
		{
			MenuState s = Of(u);
			if (s.Pins != null) { return s; }
			s.Pins = new List<int> { u.PinsId };
			s.NewPins = new HashSet<int>();
			foreach (object o in Wire.List(st.Seed.NewUser, "pins_list")) { int id = Convert.ToInt32(o, CultureInfo.InvariantCulture); if (!s.Pins.Contains(id)) { s.Pins.Add(id); } }
			foreach (object o in Wire.List(st.Seed.NewUser, "new_pins")) { s.NewPins.Add(Convert.ToInt32(o, CultureInfo.InvariantCulture)); }
			return s;
		}

		/// <summary>PinsTopPanelController: get_pins_list (owned) and clear_pins_list (owned, not yet looked at).</summary>
		static void PinsTop(ServerState st, Call c)
		{
			MenuState s = PinsOf(st, c.User);
			c.Out["get_pins_list"] = s.Pins.ConvertAll(id => (object)id);
			List<object> fresh = new List<object>();
			foreach (int id in s.NewPins) { fresh.Add(id); }
			c.Out["clear_pins_list"] = fresh;
		}

		/// <summary>{pins_id}: the new pin was looked at (its unlock dialog closed); answers the lists again.</summary>
		static void PinsStatus(ServerState st, Call c)
		{
			PinsOf(st, c.User).NewPins.Remove(Wire.Int(c.Action, "pins_id"));
			PinsTop(st, c);
		}

		/// <summary>{pins_id}: wears an owned pin (user_data.pins_id); a pin not owned is refused.</summary>
		static void PinsChange(ServerState st, Call c)
		{
			int id = Wire.Int(c.Action, "pins_id");
			if (!PinsOf(st, c.User).Pins.Contains(id)) { Fail(c, 500, "You have not got this pin yet.", "60101"); return; }
			c.User.PinsId = id;
			PinsTop(st, c);
		}

		static void Fail(Call c, int status, string message, string code)
		{
			c.Status = status;
			c.Message = message;
			c.Code = code;
		}

		// ---- what other handlers may give (rewards of DROP_TYPE STILL 18 and HOME_CUSTOM_BG 19) ----

		/// <summary>Gives a photo (DROP_TYPE.STILL); a photo already owned stays as it is.</summary>
		public static void GivePhoto(User u, int photoId)
		{
			MenuState s = Of(u);
			if (s.Photos.ContainsKey(photoId)) { return; }
			string uniqueId = Api_UserData.UserId(u) + "-p" + (s.NextPhotoSeq++).ToString(CultureInfo.InvariantCulture);
			s.Photos[photoId] = uniqueId;
			s.NewPhotos.Add(uniqueId);
		}

		/// <summary>Gives a home background (DROP_TYPE.HOME_CUSTOM_BG).</summary>
		public static void GiveBackground(User u, int backgroundId)
		{
			MenuState s = Of(u);
			if (s.Backgrounds.Contains(backgroundId)) { return; }
			s.Backgrounds.Add(backgroundId);
			s.NewBackgrounds.Add(backgroundId);
		}

		/// <summary>user_param.account_id as ModelChangePanelController reads it: the transfer id once a code was issued, else "".</summary>
		public static string AccountId(User u)
		{
			MenuState s;
			return states.TryGetValue(u, out s) && s.TransferPass != null ? s.TransferId : "";
		}

		// ---- gallery ----

		/// <summary>GalleryPhotoPanelController: photo_data {photo id: {photo_unique_id, new_flg}} of the owned photos.</summary>
		static void GalleryPhoto(ServerState st, Call c)
		{
			MenuState s = Of(c.User);
			Map data = new Map();
			foreach (KeyValuePair<int, string> p in s.Photos)
			{
				Map m = new Map();
				m["photo_unique_id"] = p.Value;
				m["new_flg"] = s.NewPhotos.Contains(p.Value) ? 1 : 0;
				data[p.Key.ToString(CultureInfo.InvariantCulture)] = m;
			}
			c.Out["photo_data"] = data;
		}

		/// <summary>GalleryPhotoPanelController.ApiSetPhotoNewFlg {photo_unique_id}: the photo is no longer new.</summary>
		static void GalleryReadPhoto(ServerState st, Call c)
		{
			string uniqueId = Wire.Str(c.Action, "photo_unique_id", "");
			MenuState s = Of(c.User);
			if (!s.Photos.ContainsValue(uniqueId)) { Fail(c, 500, "unknown photo_unique_id " + uniqueId, "40201"); return; }
			s.NewPhotos.Remove(uniqueId);
		}

		/// <summary>
		/// GalleryMoviePanelController: movie_data [{movie_id}], the movies the account may play. Nothing in the game
		/// gives movies one by one (no drop type), so every movie of m_movie is open.
		/// </summary>
		static void GalleryMovie(ServerState st, Call c)
		{
			List<object> list = new List<object>();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_movie"))
			{
				Map m = new Map();
				m["movie_id"] = Databases.IntOf(r, "movie_id");
				list.Add(m);
			}
			c.Out["movie_data"] = list;
		}

		/// <summary>
		/// GalleryCharaListController: chara_ids / secret_chara_ids {chara id: CHARA_STATUS}; 1 (DISPLAY) for each card
		/// the account holds (the others read as NOT). The account keeps no secret cards.
		/// </summary>
		static void GalleryChara(ServerState st, Call c)
		{
			Map ids = new Map();
			foreach (UserChara uc in c.User.Charas) { ids[uc.CharaId.ToString(CultureInfo.InvariantCulture)] = 1; }
			c.Out["chara_ids"] = ids;
			c.Out["secret_chara_ids"] = new Map();
		}

		/// <summary>
		/// GalleryCharaDetailPanelController: arusal_max_chara_ids {chara id: 1} of the cards awakened to their style's
		/// max_arousal_count (max_ur_arousal_count for cards over UR), by the arousal counts the card screens keep.
		/// </summary>
		static void GalleryArousal(ServerState st, Call c)
		{
			Map d = Api_UserData.Build(st, c.User);
			Map charas = d.ContainsKey("user_chara") ? d["user_chara"] as Map : null;
			Map ids = new Map();
			if (charas != null)
			{
				foreach (KeyValuePair<string, object> kv in charas)
				{
					Map uc = kv.Value as Map;
					if (uc == null) { continue; }
					int charaId = Convert.ToInt32(uc["chara_id"], CultureInfo.InvariantCulture);
					Dictionary<string, string> m = st.Dbs.Chara(charaId);
					bool ur = Databases.IntOf(m, "rare_id") > 4;
					Dictionary<string, string> style = null;
					foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_chara_style"))
					{
						if (Databases.IntOf(r, "chara_style_id") == Databases.IntOf(m, "chara_style_id")) { style = r; break; }
					}
					if (style == null) { continue; }
					int max = Databases.IntOf(style, ur ? "max_ur_arousal_count" : "max_arousal_count");
					int done = Convert.ToInt32(uc.ContainsKey(ur ? "arousal_ur_count" : "arousal_count") ? uc[ur ? "arousal_ur_count" : "arousal_count"] : 0, CultureInfo.InvariantCulture);
					if (max > 0 && done >= max) { ids[charaId.ToString(CultureInfo.InvariantCulture)] = 1; }
				}
			}
			c.Out["arusal_max_chara_ids"] = ids;
		}

		/// <summary>GalleryProfilePanelController: user_profile_gallery_condition {chara_profile_id: "true"/"false"}, open when the account holds a card of it.</summary>
		static void GalleryProfile(ServerState st, Call c)
		{
			HashSet<int> owned = new HashSet<int>();
			foreach (UserChara uc in c.User.Charas) { owned.Add(uc.CharaId); }
			HashSet<int> open = new HashSet<int>();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_chara"))
			{
				if (owned.Contains(Databases.IntOf(r, "chara_id"))) { open.Add(Databases.IntOf(r, "chara_profile_id")); }
			}
			Map cond = new Map();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_chara_profile"))
			{
				int id = Databases.IntOf(r, "chara_profile_id");
				cond[id.ToString(CultureInfo.InvariantCulture)] = open.Contains(id) ? "true" : "false";
			}
			c.Out["user_profile_gallery_condition"] = cond;
		}

		// ---- options ----

		/// <summary>OptionTopPanelController.ApiSetName {name}: the client shows user_param.nickname afterwards.</summary>
		static void SetName(ServerState st, Call c)
		{
			string name = Wire.Str(c.Action, "name", "");
			if (name.Length == 0) { Fail(c, 500, "name is required", "40301"); return; }
			c.User.Nickname = name;
		}

		/// <summary>OptionTopPanelController.ApiSetStoryName {story_name}: the client shows user_param.story_name afterwards.</summary>
		static void SetStoryName(ServerState st, Call c)
		{
			string name = Wire.Str(c.Action, "story_name", "");
			if (name.Length == 0) { Fail(c, 500, "story_name is required", "40302"); return; }
			c.User.StoryName = name;
		}

		/// <summary>OptionTopPanelController.ApiReviewConfirm: is_review 1 while the account has not reviewed (REVIEW_STATUS 3), else 0.</summary>
		static void OptionIndex(ServerState st, Call c)
		{
			c.Out["is_review"] = c.User.ReviewState == 3 ? 0 : 1;
		}

		/// <summary>HomeBgPanelController: get_background_list (owned ids) and new_background_ids (owned since the last look; cleared now).</summary>
		static void BackgroundTop(ServerState st, Call c)
		{
			MenuState s = Of(c.User);
			List<object> have = new List<object>();
			foreach (int id in s.Backgrounds) { have.Add(id); }
			List<object> fresh = new List<object>();
			foreach (int id in s.Backgrounds) { if (s.NewBackgrounds.Contains(id)) { fresh.Add(id); } }
			s.NewBackgrounds.Clear();
			c.Out["get_background_list"] = have;
			c.Out["new_background_ids"] = fresh;
		}

		// ---- account transfer ----

		/// <summary>ModelChangeController: 8 to 12 characters with at least one digit and one ASCII letter.</summary>
		static bool ValidPass(string p)
		{
			if (p == null || p.Length < 8 || p.Length > 12) { return false; }
			bool digit = false, letter = false;
			foreach (char ch in p)
			{
				if (ch >= '0' && ch <= '9') { digit = true; }
				else if ((ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z')) { letter = true; }
			}
			return digit && letter;
		}

		/// <summary>ModelChangePanelController: google_flg 0, the account has no Google Play link (none is kept: the sign-in stand-in never signs in, so user/gpgs/login never comes); the common block's user_data carries account_id.</summary>
		static void ModelChangeCodeGet(ServerState st, Call c)
		{
			c.Out["google_flg"] = 0;
		}

		/// <summary>ModelChangeController.CreateModelChangeAccount {account_pass}: issues the transfer code (id = the account's id).</summary>
		static void ModelChangeIssue(ServerState st, Call c)
		{
			string pass = Wire.Str(c.Action, "account_pass", "");
			if (!ValidPass(pass)) { Fail(c, 500, "The password must be 8 to 12 letters and digits.", "40401"); return; }
			MenuState s = Of(c.User);
			if (s.TransferId == null) { s.TransferId = Api_UserData.UserId(c.User).PadLeft(10, '0'); }
			s.TransferPass = pass;
		}

		/// <summary>ModelChangeCheckPassDialog {account_pass}: the password matches the account's transfer code.</summary>
		static void ModelChangeCheckPass(ServerState st, Call c)
		{
			MenuState s = Of(c.User);
			if (s.TransferPass == null) { Fail(c, 500, "No transfer code was issued for this account.", "40402"); return; }
			if (Wire.Str(c.Action, "account_pass", "") != s.TransferPass) { Fail(c, 500, "The password does not match.", "40403"); return; }
		}

		/// <summary>ModelChangeRePassDialog {now_account_pass, new_account_pass}: changes the transfer password.</summary>
		static void ModelChangeOverwrite(ServerState st, Call c)
		{
			MenuState s = Of(c.User);
			if (s.TransferPass == null) { Fail(c, 500, "No transfer code was issued for this account.", "40402"); return; }
			if (Wire.Str(c.Action, "now_account_pass", "") != s.TransferPass) { Fail(c, 500, "The current password does not match.", "40403"); return; }
			string pass = Wire.Str(c.Action, "new_account_pass", "");
			if (!ValidPass(pass)) { Fail(c, 500, "The password must be 8 to 12 letters and digits.", "40401"); return; }
			s.TransferPass = pass;
		}

		/// <summary>
		/// ModelChangeController.LoginAccount {account_id, account_pass, new_uuid}: the account of that transfer code
		/// moves to new_uuid (the device's); the account the device had is dropped. The client then reboots and logs in.
		/// </summary>
		static void OverwriteAccount(ServerState st, Call c)
		{
			string accountId = Wire.Str(c.Action, "account_id", "");
			string pass = Wire.Str(c.Action, "account_pass", "");
			string newUuid = Wire.Str(c.Action, "new_uuid", "");
			if (string.IsNullOrEmpty(newUuid) || newUuid == "-1") { Fail(c, 500, "new_uuid is required", "40404"); return; }
			User target = null;
			foreach (User u in st.AllUsers())
			{
				if (AccountId(u) == accountId && accountId.Length > 0) { target = u; break; }
			}
			if (target == null || Of(target).TransferPass != pass) { Fail(c, 500, "The transfer ID or password is wrong.", "40405"); return; }
			if (target.Status != 0 && target.Status != 200) { Fail(c, target.Status, null, "9" + target.Status.ToString(CultureInfo.InvariantCulture)); return; }
			if (target != c.User)
			{
				MoveAccount(st, target, newUuid);
			}
			c.User = null;
		}

		/// <summary>
		/// Files the account under the new uuid and drops its old uuid and auth key. ServerState keeps accounts in a
		/// private uuid map and has no method for this, so its map is reached here.
		/// </summary>
		static void MoveAccount(ServerState st, User target, string newUuid)
		{
			User onDevice = st.FindByUuid(newUuid);
			if (onDevice != null && onDevice != target) { st.Reset(onDevice); states.Remove(onDevice); }
			st.Reset(target);
			target.AuthKey = null;
			target.Uuid = newUuid;
			FieldInfo f = typeof(ServerState).GetField("byUuid", BindingFlags.NonPublic | BindingFlags.Instance);
			((Dictionary<string, User>)f.GetValue(st))[newUuid] = target;
		}
	}
}
