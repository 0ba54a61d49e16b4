/*
 * Holds the costume screen's server data: Parse copies the avatar item and character wear arrays
 * from the "action" node into lists. GetAvatarEffectResourceIdList joins that data with the motion
 * master table to list which effect resources the screen needs.
 */
using System.Collections.Generic;
using System.Linq;
using Rabbit.Model.Hall.Common;

namespace Rabbit.Model.Hall.Costume
{
	public class HallBackstageGetCostumeResponse
	{
		private readonly List<UserAvatarItemInfoResponse> _userAvatarItemInfo = new List<UserAvatarItemInfoResponse>();
		public List<UserAvatarItemInfoResponse> UserAvatarItemInfo { get { return _userAvatarItemInfo; } }

		private readonly List<CharaWearInfoResponse> _charaWearInfo = new List<CharaWearInfoResponse>();
		public List<CharaWearInfoResponse> CharaWearInfo { get { return _charaWearInfo; } }

		public void Parse(AppData appData)
		{
			// Parse appends and never clears, so a second call on the same instance duplicates
			// entries.
			foreach (AppData e in appData["action"]["user_avatar_item_info"])
			{
				_userAvatarItemInfo.Add(new UserAvatarItemInfoResponse(e));
			}
			foreach (AppData e in appData["action"]["chara_wear_info"])
			{
				_charaWearInfo.Add(new CharaWearInfoResponse(e));
			}
		}

		/// <summary>
		/// ユーザ配置アニメーション エフェクトのリソースから出しているリスト.
		/// </summary>
		public List<int> GetAvatarEffectResourceIdList()
		{
			// These are master animation motions, leaving out three situations, whose effect id is
			// non-zero; the user's items do not affect this set.
			IEnumerable<int> effectId1 = Cache.mst.AvatarMotion
				.Where(e => e.Value.MotionCategory == (int)ACCESS_AVATAR_MOTION_CATEGORY.AVATAR_ANIMATION)
				.Where(e => e.Value.Situation != (int)ACCESS_AVATAR_MOTION_SITUATION.AVATAR_CHARA_LET_ME_DO_IT &&
				            e.Value.Situation != (int)ACCESS_AVATAR_MOTION_SITUATION.AVATAR_CHARA_AVATAR_ENTRANCE &&
				            e.Value.Situation != (int)ACCESS_AVATAR_MOTION_SITUATION.AVATAR_CHARA_ASSIST_ATTACK)
				.Select(e => e.Value.EffectResourceId)
				.Where(e => e != 0);
			IEnumerable<int> effectId2 = 
                _userAvatarItemInfo
				.SelectMany(e => e.MotionList)
				.Select(e => Cache.mst.AvatarMotion.Single(l => l.Value.MotionID == e).Value)
				.Where(e => e.MotionCategory == 3)
				.Select(e => e.EffectResourceId)
				.Where(e => e != 0);

			// The LINQ chains are lazy and run only here; e.g. {5, 7} and {7, 9} give 5, 7, 9 with
			// duplicates removed.
			return effectId1.Concat(effectId2).Distinct().ToList();
		}
	}
}
