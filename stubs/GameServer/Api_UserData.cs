// The stand-in game server (stubs/GameServer): common.user_data as Cache.user.UpdateUserData reads it:
// user_param (UserParamData), user_chara (UserCharaData), user_deck_param / user_deck_slot (UserDeckData),
// user_item_list (UserUseItemData), user_opened_step, user_cure_item (Api_Live), user_badge; all built from the account's state,
// then Api_Chara.Decorate adds what the card screens read.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameServer
{
	public static class Api_UserData
	{
		public static Map Build(ServerState st, User u)
		{
			Map d = new Map();
			d["user_param"] = Param(st, u);
			Map charas = new Map();
			foreach (UserChara c in u.Charas) { charas[c.UniqueId] = Chara(u, c); }
			d["user_chara"] = charas;
			Map deckParams = new Map();
			Map deckSlots = new Map();
			foreach (KeyValuePair<int, string[]> deck in u.Decks)
			{
				string deckId = DeckId(u, deck.Key);
				Map p = new Map();
				p["id"] = deckId;
				p["user_id"] = UserId(u);
				p["deck_no"] = deck.Key;
				p["name"] = "DECK" + deck.Key.ToString(CultureInfo.InvariantCulture);
				p["center_chara_unique_id"] = string.IsNullOrEmpty(deck.Value[2]) ? "-1" : deck.Value[2];
				int r = 0, g = 0, b = 0;
				for (int i = 0; i < deck.Value.Length; i++)
				{
					UserChara c = Find(u, deck.Value[i]);
					if (c != null) { r += c.Red; g += c.Green; b += c.Blue; }
					Map s = new Map();
					s["id"] = deckId + "-" + (i + 1).ToString(CultureInfo.InvariantCulture);
					s["deck_no"] = deck.Key;
					s["slot_no"] = i + 1;
					s["chara_unique_id"] = string.IsNullOrEmpty(deck.Value[i]) ? "0" : deck.Value[i];
					deckSlots[(string)s["id"]] = s;
				}
				p["total_attribute_red_value"] = r;
				p["total_attribute_green_value"] = g;
				p["total_attribute_blue_value"] = b;
				deckParams[deckId] = p;
			}
			d["user_deck_param"] = deckParams;
			d["user_deck_slot"] = deckSlots;
			Map items = new Map();
			HashSet<int> known = new HashSet<int>();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_item")) { known.Add(Databases.IntOf(r, "item_id")); }
			foreach (KeyValuePair<int, int> it in u.Items)
			{
				// only the items of m_item (UserUseItemData looks each one up in the master)
				if (!known.Contains(it.Key)) { continue; }
				Map m = new Map();
				m["item_id"] = it.Key;
				m["count"] = it.Value;
				m["item_count"] = it.Value;
				m["get_flg"] = 1;
				items[it.Key.ToString(CultureInfo.InvariantCulture)] = m;
			}
			d["user_item_list"] = items;
			d["user_opened_step"] = new List<object>(u.OpenedSteps.ConvertAll(x => (object)x));
			d["user_cure_item"] = Api_Live.CureItems(st, u);
			d["user_badge"] = Badges(st, u);
			d = Api_Chara.Decorate(st, u, d);
			return d;
		}

		public static string UserId(User u) { return u.Id.ToString(CultureInfo.InvariantCulture); }

		/// <summary>user_badge (UserBadgeData: badge_id = BADGE_TYPE): MAIL while a mail is in the unread tab, FRIEND while another player's friend request waits.</summary>
		static List<object> Badges(ServerState st, User u)
		{
			List<object> badges = new List<object>();
			if (Api_Shop.Bag(u).Mails.Exists(m => Api_Shop.TabOf(st, m) == 1)) { badges.Add(Badge(u, 1)); }
			foreach (User o in st.AllUsers())
			{
				if (o != u && Api_Story.Of(o).SentRequests.ContainsKey(u.Id)) { badges.Add(Badge(u, 2)); break; }
			}
			return badges;
		}

		static Map Badge(User u, int type)
		{
			Map m = new Map();
			m["badge_unique_id"] = UserId(u) + "-" + type.ToString(CultureInfo.InvariantCulture);
			m["badge_id"] = type;
			m["view_flg"] = 1;
			return m;
		}

		static string DeckId(User u, int deckNo) { return UserId(u) + "-" + deckNo.ToString(CultureInfo.InvariantCulture); }

		public static UserChara Find(User u, string uniqueId)
		{
			if (string.IsNullOrEmpty(uniqueId)) { return null; }
			return u.Charas.Find(c => c.UniqueId == uniqueId);
		}

		/// <summary>The deck number a card sits in ("0" when none), as UserCharaData.deck_no reads it.</summary>
		static string DeckOf(User u, UserChara c)
		{
			foreach (KeyValuePair<int, string[]> deck in u.Decks)
			{
				if (Array.IndexOf(deck.Value, c.UniqueId) >= 0) { return deck.Key.ToString(CultureInfo.InvariantCulture); }
			}
			return "0";
		}

		public static Map Chara(User u, UserChara c)
		{
			Map m = new Map();
			m["chara_unique_id"] = c.UniqueId;
			m["user_id"] = UserId(u);
			m["chara_id"] = c.CharaId;
			m["lv"] = c.Lv;
			m["exp"] = c.Exp;
			m["center_skill_lv"] = c.CenterSkillLv;
			m["center_skill_exp"] = 0;
			m["appeal_skill_lv"] = c.AppealSkillLv;
			m["appeal_skill_exp"] = 0;
			m["red_value"] = c.Red;
			m["green_value"] = c.Green;
			m["blue_value"] = c.Blue;
			m["lock_flg"] = c.Locked ? 1 : 0;
			m["deck_no"] = DeckOf(u, c);
			m["arousal_count"] = 0;
			m["arousal_ur_count"] = 0;
			m["secret_flg"] = 0;
			m["new_flg"] = c.IsNew ? 1 : 0;
			m["create_date"] = Wire.Date(c.Created);
			return m;
		}

		/// <summary>UserParamData: every key it reads.</summary>
		public static Map Param(ServerState st, User u)
		{
			Map p = new Map();
			p["user_id"] = UserId(u);
			// the transfer ID once one is issued, else "" (ModelChangeController, TitlePanelController read a non-empty one as issued)
			p["account_id"] = Api_Menu.AccountId(u);
			p["nickname"] = u.Nickname;
			p["story_name"] = u.StoryName;
			p["comment"] = u.Comment;
			p["birthday"] = u.Birthday;
			p["rank"] = u.Rank;
			p["exp"] = u.Exp;
			p["hp"] = u.Hp;
			p["hp_max"] = u.HpMax;
			p["change_hp_date"] = Wire.Date(u.HpDate);
			p["gacha_pt"] = u.GachaPt;
			p["game_coin"] = u.GameCoin;
			p["free_paid_coin"] = u.FreePaidCoin;
			p["paid_coin"] = u.PaidCoin;
			p["premium_ticket"] = u.PremiumTicket;
			p["sp"] = u.Sp;
			p["chara_max"] = u.CharaMax;
			p["chara_storage_max"] = u.CharaStorageMax;
			p["add_chara_max"] = u.AddCharaMax;
			p["material_storage_max"] = u.MaterialStorageMax;
			p["main_deck_no"] = u.MainDeckNo;
			p["tutorial_step"] = u.TutorialStep;
			p["user_step"] = u.UserStep;
			p["pins_id"] = u.PinsId;
			p["invite_code"] = u.InviteCode;
			p["my_invite_code"] = u.InviteCode;
			p["invite_user_id"] = 0;
			p["access_type"] = 0;
			p["debug_flg"] = 0;
			p["del_flg"] = 0;
			p["status"] = 0;
			p["user_agent"] = "android";
			p["create_date"] = Wire.Date(u.Created);
			p["update_date"] = Wire.Date(u.Updated);
			p["system_update_date"] = Wire.Date(u.Updated);
			p["server_gmt_offset"] = st.Seed.ServerGmtOffset;

			string[] main;
			UserChara center = u.Decks.TryGetValue(u.MainDeckNo, out main) ? Find(u, main[2]) : null;
			p["favorite_chara_unique_id"] = center != null ? center.UniqueId : "0";
			p["main_center_chara_unique_id"] = center != null ? center.UniqueId : "0";
			p["main_center_chara_id"] = center != null ? center.CharaId : 0;
			p["main_center_chara_lv"] = center != null ? center.Lv : 0;
			p["main_center_chara_hp"] = 0;
			p["main_center_chara_red_value"] = center != null ? center.Red : 0;
			p["main_center_chara_green_value"] = center != null ? center.Green : 0;
			p["main_center_chara_blue_value"] = center != null ? center.Blue : 0;
			p["main_center_chara_center_skill_id"] = center != null ? Databases.IntOf(st.Dbs.Chara(center.CharaId), "center_skill_id") : 0;
			p["main_center_chara_center_skill_lv"] = center != null ? center.CenterSkillLv : 0;
			p["main_center_chara_appeal_skill_id"] = center != null ? Databases.IntOf(st.Dbs.Chara(center.CharaId), "appeal_skill_id") : 0;
			p["main_center_chara_appeal_skill_lv"] = center != null ? center.AppealSkillLv : 0;
			p["main_center_chara_arousal_count"] = 0;
			p["main_center_chara_arousal_ur_count"] = 0;
			p["main_center_chara_secret_flg"] = 0;
			p["main_center_chara_set_brooch_unique_ids"] = "";
			return p;
		}

		/// <summary>/admin/users: the accounts, for a look from outside.</summary>
		public static object Dump(ServerState st)
		{
			List<object> list = new List<object>();
			foreach (User u in st.AllUsers())
			{
				Dictionary<string, object> m = new Dictionary<string, object>();
				m["uuid"] = u.Uuid;
				m["logged_in"] = u.AuthKey != null;
				m["param"] = Param(st, u);
				m["charas"] = u.Charas.ConvertAll(c => (object)c.CharaId);
				m["items"] = u.Items;
				m["transactions"] = u.Transactions;
				m["login_bonus"] = new Dictionary<string, object> { { "yyyymm", u.BonusYyyymm }, { "count", u.BonusCount }, { "date", Wire.Date(u.BonusDate) } };
				list.Add(m);
			}
			return list;
		}
	}
}
