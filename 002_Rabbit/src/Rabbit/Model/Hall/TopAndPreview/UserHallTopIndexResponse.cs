/*
 * Parses the hall top API response into typed lists and values, then serves them through
 * properties and a few lookups built from them. The constructor reads everything under the
 * "action" node once. avatar_set, user_avatar_item_info and chara_wear_info are read without a key
 * check. user_hall_status, music_list, talk_unread, like_count and friend_list are optional and
 * stay null, empty or zero when absent. Owned items are re-sorted and friends regrouped after
 * parsing, so the query methods below see those orders.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class UserHallTopIndexResponse
    {
        private readonly UserHallStatus _userHallStatus;
        private readonly List<AvatarSet> _avatarSet;
        /// <summary>
        /// Not readonly because the constructor replaces it with the sorted copy.
        /// </summary>
        private List<UserAvatarItemInfo> _userAvatarItemInfo = new List<UserAvatarItemInfo>();
        private readonly List<int> _musicList;
        private readonly int _talkUnread;
        private readonly int _likeCount;
        private readonly List<Rabbit.Hall.Friend.FriendResponse> _friendList = new List<Rabbit.Hall.Friend.FriendResponse>();
        /// <summary>
        /// Not readonly because UpdateCharaWearInfo replaces the list.
        /// </summary>
        private List<CharaWearInfoResponse> _charaWearInfo = new List<CharaWearInfoResponse>();
        private readonly int _isOpen;

        public UserHallTopIndexResponse(AppData response)
        {
            _avatarSet = new List<AvatarSet>();
            _musicList = new List<int>();

            // Read without a ContainsKey check, unlike the optional fields further down.
            _isOpen = response["action"]["is_open"];

            if (response["action"].ContainsKey("user_hall_status"))
            {
                // Without the key, _userHallStatus stays null and UserHallStatusResopnse returns
                // null, so callers must check it.
                _userHallStatus = new UserHallStatus(response["action"]["user_hall_status"]);
            }

            foreach (AppData avatarSetResponseElement in response["action"]["avatar_set"])
            {
                _avatarSet.Add(new AvatarSet(avatarSetResponseElement));
            }
            // After this loop the list is re-sorted. LINQ's OrderByDescending is stable, so items
            // with an equal CreateDate keep their response order.
            foreach (AppData avatarItemResponseElement in response["action"]["user_avatar_item_info"])
            {
                _userAvatarItemInfo.Add(new UserAvatarItemInfo(avatarItemResponseElement));
            }
            // Sorts by full create date and time, newest first.
            _userAvatarItemInfo = _userAvatarItemInfo.OrderByDescending(c => c.CreateDate).ToList();
            if (response["action"].ContainsKey("music_list"))
            {
                foreach (AppData musicList in response["action"]["music_list"])
                {
                    // Each entry is cast straight to int. The list stays empty when the key is
                    // missing.
                    _musicList.Add((int)musicList);
                }
            }
            foreach (AppData charaWearInfo in response["action"]["chara_wear_info"])
            {
                _charaWearInfo.Add(new CharaWearInfoResponse(charaWearInfo));
            }

            // talk_unread and like_count keep 0 when their keys are absent.
            if (response["action"].ContainsKey("talk_unread"))
            {
                _talkUnread = response["action"]["talk_unread"];
            }
            if (response["action"].ContainsKey("like_count"))
            {
                _likeCount = response["action"]["like_count"];
            }
            // Friends are split into two buckets and appended back in order, so entries with
            // FriendFlg set come first and the rest follow, each bucket keeping response order.
            // Example: response order A (flag), B (no flag), C (flag) becomes A, C, B.
            if (response["action"].ContainsKey("friend_list"))
            {
                List<Rabbit.Hall.Friend.FriendResponse> friendList = new List<Rabbit.Hall.Friend.FriendResponse>();
                List<Rabbit.Hall.Friend.FriendResponse> addFriendList = new List<Rabbit.Hall.Friend.FriendResponse>();

                // フレンド申請してないフレンドは下に追加
                foreach (AppData friendIndexResponseElement in response["action"]["friend_list"])
                {
                    Rabbit.Hall.Friend.FriendResponse friend = new Rabbit.Hall.Friend.FriendResponse(friendIndexResponseElement);
                    if (friend.FriendFlg)
                    {
                        friendList.Add(friend);
                    }
                    else
                    {
                        addFriendList.Add(friend);
                    }
                }
                _friendList.AddRange(friendList);
                _friendList.AddRange(addFriendList);
            }
        }

        public UserHallStatus UserHallStatusResopnse
        {
            get
            {
                return _userHallStatus;
            }
        }
        /// <summary>
        /// The list properties return the internal lists themselves, so a caller that changes one
        /// changes this object's data.
        /// </summary>
        public List<AvatarSet> AvatarSetResponse
        {
            get
            {
                return _avatarSet;
            }
        }

        public List<UserAvatarItemInfo> UserAvatarItemInfoResponse
        {
            get
            {
                return _userAvatarItemInfo;
            }
        }
        public List<int> MusicList
        {
            get
            {
                return _musicList;
            }
        }
        public int TalkUnreadResponse
        {
            get
            {
                return _talkUnread;
            }
        }
        public int LikeCountResponse
        {
            get
            {
                return _likeCount;
            }
        }
        public List<Rabbit.Hall.Friend.FriendResponse> FriendListResponse
        {
            get
            {
                return _friendList;
            }
        }
        public List<CharaWearInfoResponse> CharaWearInfoResponse
        {
            get
            {
                return _charaWearInfo;
            }
        }
        /// <summary>
        /// Any positive raw value counts as open; 0 or a negative value counts as closed.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return (_isOpen > 0);
            }
             
        }


        /// <summary>
        /// A comparison for sorting friend entries. It subtracts the whole seconds elapsed since
        /// B's update from those elapsed since A's, so in an ascending sort the more recent update
        /// comes first. Example: A updated 100 s ago and B 40 s ago gives 100 - 40 = 60, a positive
        /// result, so A goes after B.
        /// </summary>
        protected int GetSortParam(HallFriendParamData friendParamDataA, HallFriendParamData friendParamDataB)
        {
            TimeSpan ts1 = AppDateTime.GetDateTime() - friendParamDataA.friendUpdateDate;
            TimeSpan ts2 = AppDateTime.GetDateTime() - friendParamDataB.friendUpdateDate;

            int param = (int)ts1.TotalSeconds - (int)ts2.TotalSeconds;

            return param;
        }

        /// <summary>
        /// 取得したアイテムのうち、着用中または配置済みアバターのアイテムIDのリストを返却する
        /// </summary>
        /// <returns></returns>
        public List<int> GetAvatarItemIdList()
        {
            // An item qualifies if it is worn or if its ID appears in the body list of the first
            // avatar set. Because || evaluates its right side only for items that are not worn,
            // the set at index 0 must exist whenever any item is not worn. Distinct drops repeated
            // IDs, and the result follows the create-date order set in the constructor.
            return _userAvatarItemInfo
                .Where(e => e.WearFlg || _avatarSet[0].BodyList.Any(l => l.AvatarItemID == e.AvatarItemID))
                .Select(e => e.AvatarItemID)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// ユーザーの所持アバターが持つ出すパーティクルID
        /// </summary>
        /// <returns></returns>
        public List<int> GetAvatarEffectResourceIdList()
        {
            // Category 1 motions are taken from the whole master table, not from owned items,
            // minus situations 13, 14 and 15. An EffectResourceId of 0 is dropped.
            var resourceIdList_MotionCategory1 = Cache.mst.AvatarMotion
                .Where(e => e.Value.MotionCategory == 1)
                .Where(e => e.Value.Situation != 13 && e.Value.Situation != 14 && e.Value.Situation != 15)
                .Select(e => e.Value.EffectResourceId)
                .Where(e => e != 0)
                .ToList();

            // Category 3 motions come only from the motion IDs listed on owned items. Single
            // throws unless exactly one master entry has that MotionID, so every listed ID must
            // appear exactly once in the master data.
            var resourceIdList_MotionCategory3 = _userAvatarItemInfo
                .SelectMany(e => e.MotionList)
                .Select(e => Cache.mst.AvatarMotion.Single(l => l.Value.MotionID == e).Value)
                .Where(e => e.MotionCategory == 3)
                .Select(e => e.EffectResourceId)
                .Where(e => e != 0)
                .ToList();

            // Category 1 IDs come first, then category 3 IDs. Distinct keeps the first occurrence
            // of an ID present in both.
            return resourceIdList_MotionCategory1.Concat(resourceIdList_MotionCategory3).Distinct().ToList();
        }

        public void UpdateCharaWearInfo(List<CharaWearInfoResponse> charaWearInfo)
        {
            // Copies the given list into a new list, so later adds or removes on the caller's list
            // do not reach this object. The entries themselves are shared.
            _charaWearInfo = new List<CharaWearInfoResponse>(charaWearInfo);
        }

        public class UserHallStatus
        {
            private readonly int _musicID;
            private readonly int _avatarItemID;
            private readonly string _color;
            private readonly string _comment;

            /// <summary>
            /// All four keys are read with no presence check.
            /// </summary>
            public UserHallStatus(AppData userHallStatusResponse)
            {
                _musicID = userHallStatusResponse["music_id"];
                _avatarItemID = userHallStatusResponse["avatar_item_id"];
                _color = userHallStatusResponse["color"];
                _comment = userHallStatusResponse["comment"];
            }

            public int MusicID
            {
                get
                {
                    return _musicID;
                }
            }
            public int AvatarItemID
            {
                get
                {
                    return _avatarItemID;
                }
            }
            public string Color
            {
                get
                {
                    return _color;
                }
            }
            public string Comment
            {
                get
                {
                    return _comment;
                }
            }
        }

        /// <summary>
        /// Only the body field is marked for Unity serialization; SlotNumber, Name, NewFlg and
        /// UpdateDate are auto-properties, which Unity does not serialize.
        /// </summary>
        [Serializable]
        public class AvatarSet
        {
            [UnityEngine.SerializeField]
            private List<Body> body;

            /// <summary>
            /// Slot number, name, new flag and update date are optional and keep default values
            /// when missing, while body is read without a check. NewFlg is true only when new_flg
            /// equals 1.
            /// </summary>
            public AvatarSet(AppData response)
            {
                if (response.ContainsKey("slot_number"))
                {
                    SlotNumber = response["slot_number"];
                }
                if (response.ContainsKey("name"))
                {
                    Name = response["name"];
                }
                if (response.ContainsKey("new_flg"))
                {
                    NewFlg = response["new_flg"] == 1;
                }
                if (response.ContainsKey("update_date"))
                {
                    UpdateDate = response["update_date"];
                }
                body = new List<Body>();
                foreach (AppData bodyResponseElement in response["body"])
                {
                    body.Add(new Body(bodyResponseElement));
                }
            }

            /// <summary>
            /// Builds a set around the given body list without copying it. The other properties
            /// stay at their defaults: 0, null, false and the default DateTime.
            /// </summary>
            public AvatarSet(List<Body> body)
            {
                this.body = body;
            }

            public int SlotNumber
            {
                get;
                set;
            }
            public string Name
            {
                get;
                set;
            }
            public bool NewFlg
            {
                get;
                set;
            }
            public DateTime UpdateDate
            {
                get;
                set;
            }
            public List<Body> BodyList
            {
                get
                {
                    return body;
                }
            }

            [Serializable]
            public class Body
            {

                [UnityEngine.SerializeField]
                private int avatar_item_id;
                [UnityEngine.SerializeField]
                private float x;
                [UnityEngine.SerializeField]
                private float y;
                [UnityEngine.SerializeField]
                private int z;
                [UnityEngine.SerializeField]
                private int direction;

                /// <summary>
                /// With only an item ID, x, y, z and direction all stay 0.
                /// </summary>
                public Body(int avatarItemID)
                {
                    avatar_item_id = avatarItemID;
                }

                public Body(int avatarItemID, float x, float y, int z, int direction)
                {
                    this.avatar_item_id = avatarItemID;
                    this.x = x;
                    this.y = y;
                    this.z = z;
                    this.direction = direction;
                }

                public Body(AppData bodyResponseElement)
                {
                    avatar_item_id = bodyResponseElement["avatar_item_id"];
                    if (bodyResponseElement.ContainsKey("x"))
                    {
                        // x and y are read as strings and parsed with the invariant culture, so the
                        // device's decimal separator does not change how they are read.
                        x = float.Parse(bodyResponseElement["x"], CultureInfo.InvariantCulture);
                    }
                    // Any missing coordinate or direction key leaves that field at 0.
                    if (bodyResponseElement.ContainsKey("y"))
                    {
                        y = float.Parse(bodyResponseElement["y"], CultureInfo.InvariantCulture);
                    }
                    if (bodyResponseElement.ContainsKey("z"))
                    {
                        z = bodyResponseElement["z"];
                    }
                    if (bodyResponseElement.ContainsKey("direction"))
                    {
                        direction = bodyResponseElement["direction"];
                    }
                }
                public int AvatarItemID
                {
                    get
                    {
                        return avatar_item_id;
                    }
                }
                public float X
                {
                    get
                    {
                        return x;
                    }
                }
                public float Y
                {
                    get
                    {
                        return y;
                    }
                }
                public int Z
                {
                    get
                    {
                        return z;
                    }
                }
                public int Direction
                {
                    get
                    {
                        return direction;
                    }
                }
            }
        }
        public class UserAvatarItemInfo
        {
            private readonly int _avatarItemID, _lv, _exp, _expToNextLevel, _expFromCurrentLevel, _expTmpGauge;
            private readonly DateTime _expDeriverDate;
            private readonly List<int> _motionList;
            private readonly int _skillID, _count, _rare;
            private readonly bool _newFlg;
            private readonly int[] _setCount;
            private readonly DateTime _createDate;

            /// <summary>
            /// Every key except motion_list is read with no presence check. new_flg and wear_flg
            /// become true only when equal to 1.
            /// </summary>
            public UserAvatarItemInfo(AppData userAvatarItemInfoResponse)
            {
                _avatarItemID = userAvatarItemInfoResponse["avatar_item_id"];
                _lv = userAvatarItemInfoResponse["lv"];
                _exp = userAvatarItemInfoResponse["exp"];
                _expToNextLevel = userAvatarItemInfoResponse["exp_to_next_level"];
                _expFromCurrentLevel = userAvatarItemInfoResponse["exp_from_current_level"];
                _expTmpGauge = userAvatarItemInfoResponse["exp_tmp_gauge"];
                _expDeriverDate = userAvatarItemInfoResponse["exp_deliver_date"];
                _skillID = userAvatarItemInfoResponse["skill_id"];
                _count = userAvatarItemInfoResponse["count"];
                _rare = userAvatarItemInfoResponse["rare"];
                _newFlg = userAvatarItemInfoResponse["new_flg"] == 1;
                WearFlg = userAvatarItemInfoResponse["wear_flg"] == 1;
                _createDate = userAvatarItemInfoResponse["create_date"];

                _motionList = new List<int>();
                // A null motion_list leaves an empty list, and the readonly field is assigned only
                // here, so MotionList is never null.
                if (userAvatarItemInfoResponse["motion_list"] != null)
                    foreach (AppData motionList in userAvatarItemInfoResponse["motion_list"])
                    {
                        _motionList.Add((int)motionList);
                    }
                // Four set counts are kept; IsSet reports whether any of them is positive.
                _setCount = new int[4];
                _setCount[0] = userAvatarItemInfoResponse["set_count_0"];
                _setCount[1] = userAvatarItemInfoResponse["set_count_1"];
                _setCount[2] = userAvatarItemInfoResponse["set_count_2"];
                _setCount[3] = userAvatarItemInfoResponse["set_count_3"];
            }

            public int AvatarItemID
            {
                get
                {
                    return _avatarItemID;
                }
            }
            public int Lv
            {
                get
                {
                    return _lv;
                }
            }
            public int Exp
            {
                get
                {
                    return _exp;
                }
            }
            public int ExpToNextLevel
            {
                get
                {
                    return _expToNextLevel;
                }
            }
            public int ExpFromCurrentLevel
            {
                get
                {
                    return _expFromCurrentLevel;
                }
            }
            public int ExpTmpGauge
            {
                get
                {
                    return _expTmpGauge;
                }
            }
            public DateTime ExpDeriverDate
            {
                get
                {
                    return _expDeriverDate;
                }
            }
            public List<int> MotionList
            {
                get
                {
                    return _motionList;
                }
            }
            public int SkillID
            {
                get
                {
                    return _skillID;
                }
            }
            public int Count
            {
                get
                {
                    return _count;
                }
            }
            public int Rare
            {
                get
                {
                    return _rare;
                }
            }
            public bool NewFlg
            {
                get
                {
                    return _newFlg;
                }
            }

            /// <summary>
            /// The only settable member, so the worn state can be updated after parsing.
            /// </summary>
            public bool WearFlg { get; set; }

            /// <summary>
            /// Example: set counts {0, 0, 2, 0} give true, while {0, 0, 0, 0} give false.
            /// </summary>
            public bool IsSet
            {
                get
                {
                    return _setCount.Any(e => e > 0);
                }
            }
            public DateTime CreateDate
            {
                get
                {
                    return _createDate;
                }
            }
        }
    }
}
