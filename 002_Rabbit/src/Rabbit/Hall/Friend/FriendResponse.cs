/*
 * Wraps one friend record received as AppData, reading every field into typed members once in the
 * constructor and exposing them through read-only properties. Only the friend, unvisited and liked
 * flags can change afterwards, through the Force methods, which update this object alone. The raw
 * record is kept so ToFriendParamData can rebuild a parameter object from it. ItemDataResponse
 * follows the same pattern for one item entry: item type, ID and quantity, convertible to
 * ItemApiData.
 */
namespace Rabbit.Hall.Friend
{
	/// <summary>
	/// フレンドレスポンスデータ
	/// </summary>
	public class FriendResponse
	{
		/// <summary>
		/// Raw record kept only for the conversion method, which passes it on unchanged rather than
		/// rebuilding from the fields below.
		/// </summary>
		readonly AppData _response;

		/// <summary>
		/// Not readonly, unlike most fields here, because ForceFriend overwrites it after
		/// construction.
		/// </summary>
		int _friendFlg;
		/// <summary>フレンドフラグ (0: フレンド申請中、1: フレンド)</summary>
		public bool FriendFlg { get { return _friendFlg == 1; } }
		readonly string _userId;
		/// <summary>ユーザーID</summary>
		public string UserId { get { return _userId; } }
		readonly int _rank;
		/// <summary>ランク</summary>
		public int Rank { get { return _rank; } }
		readonly int _mainCenterCharaId;
		public int MainCenterCharaId { get { return _mainCenterCharaId; } }
		readonly int _mainCenterCharaLv;
		public int MainCenterCharaLv { get { return _mainCenterCharaLv; } }
		readonly int _mainCenterCharaArousalCount;
		public int MainCenterCharaArousalCount { get { return _mainCenterCharaArousalCount; } }
		readonly int _mainCenterCharaCenterSkillId;
		public int MainCenterCharaCenterSkillId { get { return _mainCenterCharaCenterSkillId; } }
		readonly int _mainCenterCharaAppealSkillId;
		public int MainCenterCharaAppealSkillId { get { return _mainCenterCharaAppealSkillId; } }
		readonly int _mainCenterCharaCenterSkillLv;
		public int MainCenterCharaCenterSkillLv { get { return _mainCenterCharaCenterSkillLv; } }
		readonly int _mainCenterCharaAppealSkillLv;
		public int MainCenterCharaAppealSkillLv { get { return _mainCenterCharaAppealSkillLv; } }
		readonly int _mainCenterCharaRedValue;
		public int MainCenterCharaRedValue { get { return _mainCenterCharaRedValue; } }
		readonly int _mainCenterCharaGreenValue;
		public int MainCenterCharaGreenValue { get { return _mainCenterCharaGreenValue; } }
		readonly int _mainCenterCharaRedUpStatus;
		/// <summary>
		/// This getter returns the blue value read from the response.
		/// </summary>
		public int MainCenterCharaBlueValue { get { return _mainCenterCharaBlueValue; } }
		readonly int _mainCenterCharaBlueValue;
		public int MainCenterCharaRedUpStatus { get { return _mainCenterCharaRedUpStatus; } }
		readonly int _mainCenterCharaGreenUpStatus;
		public int MainCenterCharaGreenUpStatus { get { return _mainCenterCharaGreenUpStatus; } }
		readonly int _mainCenterCharaBlueUpStatus;
		public int MainCenterCharaBlueUpStatus { get { return _mainCenterCharaBlueUpStatus; } }
	    readonly int _mainDeckNo;
		/// <summary>メインデッキNo</summary>
		public int MainDeckNo { get { return _mainDeckNo; } }
		readonly string _nickname;
		/// <summary>ニックネーム</summary>
		public string Nickname { get { return _nickname; } }
		readonly int _pinsId;
		public int PinsId { get { return _pinsId; } }
		readonly int _tutorialStep;
		public int TutorialStep { get { return _tutorialStep; } }
		readonly string _comment;
		/// <summary>コメント</summary>
		public string Comment { get { return _comment; } }
		readonly string _myInviteCode;
		/// <summary>マイ招待コード</summary>
		public string MyInviteCode { get { return _myInviteCode; } }
		readonly System.DateTime _lastLoginDate;
		/// <summary>ログイン日時</summary>
		public System.DateTime LastLoginDate { get { return _lastLoginDate; } }
		readonly System.DateTime _friendUpdateDate;
		public System.DateTime FriendUpdateDate { get { return _friendUpdateDate; } }
		/// <summary>未訪問 (フレンドの場合、フレンドの部屋を訪問していない場合1)</summary>
		int _newFlg;
		/// <summary>
		/// As with FriendFlg, only a stored 1 gives true; ForceVisited sets the field to 0, so this
		/// then stays false.
		/// </summary>
		public bool NewFlg { get { return _newFlg == 1; } }
		/// <summary>『いいね』を受け取ったか (0: 受け取ったことがない、1: 受け取ったことがある)</summary>
		int _likedFlg;
		public bool LikedFlg { get { return _likedFlg == 1; } }

		/// <summary>
		/// Each field is filled once here from its key in the record; after this only the three
		/// flag fields can change.
		/// </summary>
		public FriendResponse(AppData response)
		{
			_response = response;
			_friendFlg = (int)response["friend_flg"];
			_userId = (string)response["user_id"];
			_rank = (int)response["rank"];
			_mainCenterCharaId = (int)response["main_center_chara_id"];
			_mainCenterCharaLv = (int)response["main_center_chara_lv"];
			_mainCenterCharaArousalCount = (int)response["main_center_chara_arousal_count"];
			_mainCenterCharaCenterSkillId = (int)response["main_center_chara_center_skill_id"];
			_mainCenterCharaAppealSkillId = (int)response["main_center_chara_appeal_skill_id"];
			_mainCenterCharaCenterSkillLv = (int)response["main_center_chara_center_skill_lv"];
			_mainCenterCharaAppealSkillLv = (int)response["main_center_chara_appeal_skill_lv"];
			_mainCenterCharaRedValue = (int)response["main_center_chara_red_value"];
			_mainCenterCharaGreenValue = (int)response["main_center_chara_green_value"];
			_mainCenterCharaBlueValue = (int)response["main_center_chara_blue_value"];
			_mainCenterCharaRedUpStatus = (int)response["main_center_chara_red_up_status"];
			_mainCenterCharaGreenUpStatus = (int)response["main_center_chara_green_up_status"];
			_mainCenterCharaBlueUpStatus = (int)response["main_center_chara_blue_up_status"];
			_mainDeckNo = (int)response["main_deck_no"];
			_nickname = (string)response["nickname"];
			_pinsId = (int)response["pins_id"];
			_tutorialStep = (int)response["tutorial_step"];
			_comment = (string)response["comment"];
			_myInviteCode = (string)response["my_invite_code"];
			_lastLoginDate = (System.DateTime)response["last_login_date"];
			_friendUpdateDate = (System.DateTime)response["friend_update_date"];
			_newFlg = (int)response["new_flg"];
			_likedFlg = (int)response["liked_flg"];
		}

		/// <summary>FriendParamData に変換</summary>
		public FriendParamData ToFriendParamData()
		{
			// Built from the stored raw record, so a flag changed by ForceVisited, ForceLiked or
			// ForceFriend is not carried over; the result has the flag as first received.
			return new FriendParamData(_response);
		}

		/// <summary>
		/// Changes only this object's field, so NewFlg turns false while the stored record keeps
		/// its original new_flg.
		/// </summary>
		public void ForceVisited()
		{
			_newFlg = 0;
		}

		/// <summary>
		/// Sets only the local field, so LikedFlg reads true from now on whatever liked_flg held.
		/// </summary>
		public void ForceLiked()
		{
			_likedFlg = 1;
		}

		/// <summary>
		/// Sets only the local field; FriendFlg reads true, but the record passed to
		/// ToFriendParamData still has its original friend_flg.
		/// </summary>
		public void ForceFriend()
		{
			_friendFlg = 1;
		}
	}

	/// <summary>
	/// Typed view of one item entry, read once from AppData; unlike FriendResponse, every field is
	/// readonly, so it cannot change after construction.
	/// </summary>
	public class ItemDataResponse
	{
		readonly AppData _response;

		readonly int _itemType;
		/// <summary>アイテム種別(1:通貨、2:楽曲解放チケット、3:サークル配置バッジ)</summary>
		public int ItemType { get { return _itemType; } }
		readonly int _itemId;
		/// <summary>アイテムID</summary>
		public int ItemId { get { return _itemId; } }
		readonly int _itemQuantity;
		/// <summary>アイテム数量</summary>
		public int ItemQuantity { get { return _itemQuantity; } }

		public ItemDataResponse(AppData response)
		{
			_response = response;
			_itemType = (int)response["item_type"];
			_itemId = (int)response["item_id"];
			_itemQuantity = (int)response["item_quantity"];
		}

		/// <summary>ItemApiData に変換</summary>
		public ItemApiData ToItemApiData()
		{
			// Hands over the same raw record this object was built from, so both views describe
			// one item.
			return new ItemApiData(_response);
		}
	}
}
