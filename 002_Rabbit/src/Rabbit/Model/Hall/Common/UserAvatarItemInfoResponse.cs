/*
 * Parses one user avatar item record from an AppData response into read-only values. These cover
 * the item id, level, experience figures, skill, count, rarity, flags, two dates and a list of
 * motion ids. Most keys are read and cast directly, so they must be present. Only exp_deliver_date
 * and create_date are optional, and each falls back to AppDateTime.Now at the moment of parsing.
 * The motion ids are copied into a list built here.
 */
using System;
using System.Collections.Generic;

namespace Rabbit.Model.Hall.Common
{
    public class UserAvatarItemInfoResponse
    {
        private readonly int            _avatarItemID;
        private readonly int            _lv;
        private readonly int            _exp;
        private readonly int            _expToNextLevel;
        private readonly int            _expFromCurrentLevel;
        private readonly int            _expTmpGauge;
        private readonly DateTime       _expDeriverDate;
        private readonly List<int>      _motionList;
        private readonly int            _skillID;
        private readonly int            _count;
        private readonly int            _rare;
        private readonly bool           _newFlg;
        private readonly bool           _wearFlg;
        private readonly DateTime       _createDate;

        public UserAvatarItemInfoResponse(AppData appData)
        {
            // These keys, and the other plain reads below, have no presence check; only the two
            // date keys are tested with ContainsKey.
            _avatarItemID        = (int)(appData["avatar_item_id"        ]);
            _lv                  = (int)(appData["lv"                    ]        );
            _exp                 = (int)(appData["exp"                   ]        );
            _expToNextLevel      = (int)(appData["exp_to_next_level"     ]        );
            _expFromCurrentLevel = (int)(appData["exp_from_current_level"]        );
            _expTmpGauge         = (int)(appData["exp_tmp_gauge"         ]        );
            // When the key is absent, the parse time is used instead, so two objects built from
            // the same data at different moments hold different dates here.
            if (appData.ContainsKey("exp_deliver_date"))
            {
                _expDeriverDate = (DateTime)(appData["exp_deliver_date"]);
            }
            else
            {
                _expDeriverDate = AppDateTime.Now;
            }
            _skillID             = (int)(appData["skill_id"              ]        );
            _count      = (int)(appData["count"     ]        );
            _rare       = (int)(appData["rare"      ]        );
            // Both flags arrive as ints, and only 1 maps to true.
            _newFlg     = (int)(appData["new_flg"   ]) == 1;
            _wearFlg    = (int)(appData["wear_flg"  ]) == 1;
            if (appData.ContainsKey("create_date"))
            {
                _createDate = (DateTime)(appData["create_date"]);
            }
            else
            {
                _createDate = AppDateTime.Now;
            }
            // The list is created before the null check, so MotionList is never null. A null
            // motion_list simply leaves it empty.
            _motionList = new List<int>();
            if (appData["motion_list"] != null)
            {
                foreach (AppData motionID in appData["motion_list"])
                {
                    // Each list entry is itself an AppData and is cast to an int motion id.
                    _motionList.Add((int)motionID);
                }
            }
        }

        public int AvatarItemID
        {
            get { return _avatarItemID; }
        }

        public int Lv
        {
            get { return _lv; }
        }

        public int Exp
        {
            get { return _exp; }
        }

        public int ExpToNextLevel
        {
            get { return _expToNextLevel; }
        }

        public int ExpFromCurrentLevel
        {
            get { return _expFromCurrentLevel; }
        }

        public int ExpTmpGauge
        {
            get { return _expTmpGauge; }
        }

        /// <summary>
        /// Holds either the server's exp_deliver_date or the parse-time fallback, and callers
        /// cannot tell which one it is.
        /// </summary>
        public DateTime ExpDeriverDate
        {
            get { return _expDeriverDate; }
        }

        /// <summary>
        /// Returns the list instance itself, so callers can add or remove ids even though the field
        /// is readonly.
        /// </summary>
        public List<int> MotionList
        {
            get { return _motionList; }
        }

        public int SkillID
        {
            get { return _skillID; }
        }

        public int Count
        {
            get { return _count; }
        }

        public int Rare
        {
            get { return _rare; }
        }

        public bool NewFlg
        {
            get { return _newFlg; }
        }

        public bool WearFlg
        {
            get { return _wearFlg; }
        }

        public DateTime CreateDate
        {
            get { return _createDate; }
        }
    }
}
