/*
 * Holds the shared enums, constants and lookup tables for the note grid and its animations. The
 * tables map a status group to its title message, an icon type to a sprite base name, and an
 * animation state to its animator trigger. ConvertGroup folds icon types into status groups, and
 * IsEnoughItem tests a grid's item and sp cost against the user's holdings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rabbit.Data.RabbitNote
{
	public class Defines : MonoBehaviour
	{
		public enum GridType
		{
			Start,
			MainRoute,
			SubRoute,
			Goal,
			Stamp,
			Chara
		}

		public enum GridStatus
		{
			/// <summary>
			/// Numbering starts at 1, so 0 is not a valid status.
			/// </summary>
			Lock = 1,
			Open,
			AbleToOpen,
			AbleToOpenUseStone,
			DeadEnd
		}

		public enum GridLineDirection
		{
			Top,
			TopRight,
			Right,
			BottomRight,
			Bottom,
			BottomLeft,
			Left,
			TopLeft,

			// GridModel の呼び名
			UpStraight = Top,
			RightUp = TopRight,
			RightStraight = Right,
			RightDown = BottomRight,
			DownStrate = Bottom,
			LeftDown = BottomLeft,
			LeftStraight = Left,
			LeftUp = TopLeft
		}

		public enum GridIconType
		{
			/// <summary>
			/// ConvertGroup relies on this order when it casts a raw int, e.g. 3 is StatusShout and
			/// 6 is Profile.
			/// </summary>
			Start,
			Goal,
			Ticket,
			StatusShout,
			StatusBeat,
			StatusMelody,
			Profile,
			HomeBg,
			RabbitChatBg,
			HallItem
		}

		public enum UseItemType
		{
			/// <summary>
			/// Numbering starts at 1; IsEnoughItem compares use_item_type with 3, which is OnlySp
			/// here.
			/// </summary>
			Both = 1,
			OnlyItem,
			OnlySp,
			OpenItemOrStone
		}

		public enum LessonGridStatusGroup
		{
			None,
			StatusUp,
			Profile,
			HomeBg,
			RabbitChatBg,
			HallItem
		}

		public enum AnimationState
		{
			DEFAULT,
			ABLE_TO_OPEN,
			OPEN_GRID,
			GOAL,
			FINISH
		}

		public const int DiaryRowMax = 5;

		public const int GridSizeX = 95;

		public const int GridSizeY = 95;

		public const string TRIGGER_LOCK = "TriggerLock";

		public const string TRIGGER_ABLE_TO_OPEN = "TriggerAbleToOpen";

		public const string TRIGGER_OPEN_GRID = "GridOpenTrigger";

		public const string TRIGGER_GOAL = "MainClearTrigger";

		public const string TRIGGER_FINISH = "AnimationEndTrigger";

		/// <summary>
		/// Has a key for every LessonGridStatusGroup value, so indexing it with any group succeeds;
		/// None maps to an empty title.
		/// </summary>
		public static readonly Dictionary<LessonGridStatusGroup, string> lessonGridStatusTitleDictionary = new Dictionary<LessonGridStatusGroup, string>
		{
			{
				LessonGridStatusGroup.None,
				string.Empty
			},
			{
				LessonGridStatusGroup.StatusUp,
				MST_MESSAGE.RABBIT_NOTE.STATUS_UP
			},
			{
				LessonGridStatusGroup.Profile,
				MST_MESSAGE.RABBIT_NOTE.PROFILE
			},
			{
				LessonGridStatusGroup.HomeBg,
				MST_MESSAGE.RABBIT_NOTE.HOME_BG
			},
			{
				LessonGridStatusGroup.RabbitChatBg,
				MST_MESSAGE.RABBIT_NOTE.RABBIT_CHAT_BG
			},
			{
				LessonGridStatusGroup.HallItem,
				MST_MESSAGE.RABBIT_NOTE.HALL_ITEM
			}
		};

		/// <summary>
		/// Only the seven icon types from StatusShout onward have an entry; Start, Goal and Ticket
		/// have none, so an indexer lookup with them throws.
		/// </summary>
		public static readonly Dictionary<GridIconType, string> iconSpriteNameBaseDictionary = new Dictionary<GridIconType, string>
		{
			{
				GridIconType.StatusShout,
				"grid_icon_live_status_up_shout"
			},
			{
				GridIconType.StatusBeat,
				"grid_icon_live_status_up_beat"
			},
			{
				GridIconType.StatusMelody,
				"grid_icon_live_status_up_melody"
			},
			{
				GridIconType.Profile,
				"grid_icon_profile"
			},
			{
				GridIconType.HomeBg,
				"grid_icon_home_background"
			},
			{
				GridIconType.RabbitChatBg,
				"grid_icon_rabbit_chat_background"
			},
			{
				GridIconType.HallItem,
				"grid_icon_hall_item"
			}
		};

		/// <summary>
		/// The trigger names repeat the TRIGGER_ constants above as literals, so a renamed constant
		/// must be changed in both places.
		/// </summary>
		public static readonly Dictionary<AnimationState, string> animatorTriggerDictionary = new Dictionary<AnimationState, string>
		{
			{
				AnimationState.DEFAULT,
				"TriggerLock"
			},
			{
				AnimationState.ABLE_TO_OPEN,
				"TriggerAbleToOpen"
			},
			{
				AnimationState.OPEN_GRID,
				"GridOpenTrigger"
			},
			{
				AnimationState.GOAL,
				"MainClearTrigger"
			},
			{
				AnimationState.FINISH,
				"AnimationEndTrigger"
			}
		};

		/// <summary>
		/// Holds a single colour, keyed 6.
		/// </summary>
		public static readonly Dictionary<int, Color> startAndGoalGridColorDictionary = new Dictionary<int, Color>
		{
			{
				6,
				Util.ConvertColor(231, 228, 76, 255f)
			}
		};

		public static LessonGridStatusGroup ConvertGroup(int type)
		{
			// The int is cast without a range check; a value outside GridIconType falls to the
			// default branch and gives None.
			return ConvertGroup((GridIconType)type);
		}

		public static LessonGridStatusGroup ConvertGroup(GridIconType type)
		{
			// The three live status icons share one group, e.g. StatusBeat (4) gives StatusUp,
			// while Start, Goal and Ticket give None.
			switch (type)
			{
			case GridIconType.StatusShout:
			case GridIconType.StatusBeat:
			case GridIconType.StatusMelody:
				return LessonGridStatusGroup.StatusUp;
			case GridIconType.Profile:
				return LessonGridStatusGroup.Profile;
			case GridIconType.HomeBg:
				return LessonGridStatusGroup.HomeBg;
			case GridIconType.RabbitChatBg:
				return LessonGridStatusGroup.RabbitChatBg;
			case GridIconType.HallItem:
				return LessonGridStatusGroup.HallItem;
			default:
				return LessonGridStatusGroup.None;
			}
		}

		/// <summary>
		/// A type of 3 (OnlySp) checks only sp, without checking items.
		/// Otherwise every needed item must be held in at least the listed count, and sp must also
		/// cover need_sp.
		/// </summary>
		public static bool IsEnoughItem(MstGrowthBoardGridData mst, Dictionary<int, int> userItemDictionary)
		{
			if (mst.use_item_type.Equals(3))
			{
				return mst.need_sp <= Cache.user.param.sp;
			}
			// A needed item the user does not hold at all counts as too few, e.g. a need of {10:
			// 3} against holdings of {10: 2} or {} returns false before sp is checked.
			foreach (KeyValuePair<int, int> item in mst.need_item)
			{
				if (!userItemDictionary.ContainsKey(item.Key))
				{
					return false;
				}
				if (userItemDictionary[item.Key] < item.Value)
				{
					return false;
				}
			}
			return mst.need_sp <= Cache.user.param.sp;
		}
	}
}
