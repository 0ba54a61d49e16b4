/*
 * Holds the static tables and name templates that turn a resource kind and an id into a relative
 * file path. RESOURCE_DIRS gives each RESOURCE_TYPE its folder, and the FORMAT_ strings are .NET
 * composite-format templates that are filled with ids to give file names. The two regexes match
 * relative paths built by joining a folder from that table with one of the templates.
 * RESOURCE_CODE_TYPE and RESOURCE_TEMP_COUNT attach a codec and an integer count to some resource
 * kinds, and FORMAT_IMAGE_NAMES maps each listed IMAGE_TYPE to an image path template. Among these
 * members only DEBUG_PATH is readonly, so any caller can reassign or mutate the rest at run time.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public partial class APP_DEFINE
{
	public partial class FILE
	{
		/// <summary>
		/// Derived by deleting every case-sensitive occurrence of "/Temp" from TEMP_PATH and then
		/// appending "debug/". For example, "/data/files/Temp/" becomes "/data/files/" and then
		/// "/data/files/debug/". The match also applies inside longer segment names, so
		/// "/a/Temporary/" becomes "/aorary/". If TEMP_PATH has no "/Temp", the result is TEMP_PATH
		/// plus "debug/". The value is computed once in a static initializer, so TEMP_PATH must
		/// already hold its value at that moment, and later changes to it are not seen here.
		/// </summary>
		public static readonly string	DEBUG_PATH					= TEMP_PATH.Replace("/Temp", string.Empty) + "debug/";
		/// <summary>
		/// Codec for each resource kind, and every entry listed is AES. Kinds with no entry, such
		/// as CRI_CPK, ATLAS_ZIP or ANDROID_SE, still have folders below. For them the Dictionary
		/// indexer throws KeyNotFoundException and TryGetValue returns false. SPINE has a codec
		/// here but no folder in RESOURCE_DIRS. The collection initializer adds entries through
		/// Add, so a key listed twice throws while the type initializes, and every later access to
		/// FILE's static members then fails.
		/// </summary>
		public static IDictionary< APP_DEFINE.FILE.RESOURCE_TYPE, APP_DEFINE.FILE.CODE_TYPE >		RESOURCE_CODE_TYPE = new Dictionary< APP_DEFINE.FILE.RESOURCE_TYPE, APP_DEFINE.FILE.CODE_TYPE >()
		{
			{ APP_DEFINE.FILE.RESOURCE_TYPE.DB,				APP_DEFINE.FILE.CODE_TYPE.AES },			//!< DB
			{ APP_DEFINE.FILE.RESOURCE_TYPE.IMAGE,			APP_DEFINE.FILE.CODE_TYPE.AES },			//!< 画像全般
			{ APP_DEFINE.FILE.RESOURCE_TYPE.MUSIC_JSON,		APP_DEFINE.FILE.CODE_TYPE.AES },			//!< 楽譜
			{ APP_DEFINE.FILE.RESOURCE_TYPE.MUSIC_CLIP,		APP_DEFINE.FILE.CODE_TYPE.AES },			//!< 音源
			{ APP_DEFINE.FILE.RESOURCE_TYPE.MUSIC_SE,		APP_DEFINE.FILE.CODE_TYPE.AES },			//!< SE
			{ APP_DEFINE.FILE.RESOURCE_TYPE.UNITY_ASSET,	APP_DEFINE.FILE.CODE_TYPE.AES },			//!< モデル
			{ APP_DEFINE.FILE.RESOURCE_TYPE.SCENARIO,		APP_DEFINE.FILE.CODE_TYPE.AES },			//!< シナリオ
			{ APP_DEFINE.FILE.RESOURCE_TYPE.SCENARIO_CHARA,	APP_DEFINE.FILE.CODE_TYPE.AES },			//!< キャラシナリオ
			{ APP_DEFINE.FILE.RESOURCE_TYPE.CHARA_STORY,	APP_DEFINE.FILE.CODE_TYPE.AES },			//!< シーンストーリー
			{ APP_DEFINE.FILE.RESOURCE_TYPE.FONT,			APP_DEFINE.FILE.CODE_TYPE.AES },			//!< フォント
			{ APP_DEFINE.FILE.RESOURCE_TYPE.RUNGAME_CONFIG,	APP_DEFINE.FILE.CODE_TYPE.AES },			//!< ランゲームコンフィグ
			{ APP_DEFINE.FILE.RESOURCE_TYPE.SPINE,			APP_DEFINE.FILE.CODE_TYPE.AES },			//!< スパインデータ
			{ APP_DEFINE.FILE.RESOURCE_TYPE.HALL_SLOT,		APP_DEFINE.FILE.CODE_TYPE.AES },			//!< スロットマシーン
			{ APP_DEFINE.FILE.RESOURCE_TYPE.AVATAR_TALK,	APP_DEFINE.FILE.CODE_TYPE.AES },			//!< アバター会話
			{ APP_DEFINE.FILE.RESOURCE_TYPE.INFO,			APP_DEFINE.FILE.CODE_TYPE.AES },			//!< システム情報ファイル
		};
		/// <summary>
		/// Integer count per kind, set to 30 for IMAGE, CRI_CPK and CRI_ACF and absent for every
		/// other kind. Lookups therefore need a fallback for kinds not listed. The table is
		/// mutable, so a caller can change a count or add a kind at run time, and readers see the
		/// new value on their next lookup.
		/// </summary>
		public static IDictionary< APP_DEFINE.FILE.RESOURCE_TYPE, int >						RESOURCE_TEMP_COUNT = new Dictionary< APP_DEFINE.FILE.RESOURCE_TYPE, int >()
		{
			{ APP_DEFINE.FILE.RESOURCE_TYPE.IMAGE,			30 },			//!< 画像全般
			{ APP_DEFINE.FILE.RESOURCE_TYPE.CRI_CPK,		30 },			//!< CRI_CPK
			{ APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACF,		30 }			//!< CRI_ACF
		};
		/// <summary>
		/// Relative folder for each resource kind, each ending in "/" so a file name can be
		/// appended directly. For example, RESOURCE_DIRS[CRI_ACB] plus FORMAT_ACB_VOICE filled with
		/// 42 gives "cri_acb/VOICE_0042.acb", the form REGEX_ACB_VOICE accepts. Some folders nest
		/// inside others: RUNGAME_CONFIG under "scenario/", FONT under "image/", HALL_SLOT under
		/// "hall/". SCENARIO_CHARA and AVATAR_TALK share "scenario_chara/", so a path alone does
		/// not tell which kind it belongs to.
		/// </summary>
		public static IDictionary< APP_DEFINE.FILE.RESOURCE_TYPE, string >																RESOURCE_DIRS = new Dictionary< APP_DEFINE.FILE.RESOURCE_TYPE, string >()
		{
			{ APP_DEFINE.FILE.RESOURCE_TYPE.DB,				"db/"					},		//!< DB
			{ APP_DEFINE.FILE.RESOURCE_TYPE.IMAGE,			"image/"				},		//!< 画像全般
			{ APP_DEFINE.FILE.RESOURCE_TYPE.UNITY_ASSET,	"asset/564/Android/"	},		//!< GD.UnityAssetBundle
			{ APP_DEFINE.FILE.RESOURCE_TYPE.ATLAS_ZIP,		"atlas_zip/"			},		//!< GD.AtlasZipFile
			{ APP_DEFINE.FILE.RESOURCE_TYPE.CRI_CPK,		"cri_cpk/"				},		//!< GD.CriCpkFile
			{ APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACF,		"cri_acf/"				},		//!< GD.CriAcfFile
			{ APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACB,		"cri_acb/"				},		//!< GD.CriAcbFile
			{ APP_DEFINE.FILE.RESOURCE_TYPE.CRI_USM,		"cri_usm/"				},		//!< GD.CriUsmFile
			{ APP_DEFINE.FILE.RESOURCE_TYPE.MUSIC_JSON,		"music_json/"			},		//!< GD.MusicJsonFile
			{ APP_DEFINE.FILE.RESOURCE_TYPE.MUSIC_CLIP,		"music_clip/"			},		//!< GD.MusicClipFile
			{ APP_DEFINE.FILE.RESOURCE_TYPE.MUSIC_SE,		"music_se/"				},		//!< GD.MusicSeFile
			{ APP_DEFINE.FILE.RESOURCE_TYPE.SCENARIO,		"scenario/"				},		//!< GD.ScenarioFile
			{ APP_DEFINE.FILE.RESOURCE_TYPE.SCENARIO_CHARA,	"scenario_chara/"		},		//!< GD.ScenarioCharaFile
			{ APP_DEFINE.FILE.RESOURCE_TYPE.CHARA_STORY,	"chara_story/"			},		//!< GD.CharaStoryFile
			{ APP_DEFINE.FILE.RESOURCE_TYPE.ANDROID_SE,		"androidSe/"			},		//!< GD.AndroidSeFile
			{ APP_DEFINE.FILE.RESOURCE_TYPE.RUNGAME_CONFIG,	"scenario/rungame_config/"	},	//!< RunGame用のコンフィグ
			{ APP_DEFINE.FILE.RESOURCE_TYPE.FONT,			"image/font/"			},		//!< フォント
			{ APP_DEFINE.FILE.RESOURCE_TYPE.HALL_SLOT,		"hall/slot/"			},		//!< アイドルホール用スロット
			{ APP_DEFINE.FILE.RESOURCE_TYPE.INFO,			"sys_info/"				},		//!< システム情報ファイル
			{ APP_DEFINE.FILE.RESOURCE_TYPE.AVATAR_TALK,	"scenario_chara/"		},		//!< GD.ScenarioCharaFile
		};

		/// <summary>
		/// Fixed ACB file names with no id placeholder, unlike the FORMAT_ members below.
		/// </summary>
		public static string	CRI_ACB_SP_LOGIN_ANIM_VOICE				= "SP_LOGIN_ANIM_VOICE.acb";
		public static string	CRI_ACB_SP_LOGIN_ANIM_BGM				= "SP_LOGIN_ANIM_BGM.acb";
		/// <summary>
		/// Gives a name with no extension: 7 becomes "sp_login_anim_voice_0007".
		/// </summary>
		public static string	FORMAT_ACB_SP_LOGIN_ANIM_VOICE_NAME		= "sp_login_anim_voice_{0:D4}";
		/// <summary>
		/// The D4 specifier pads an integer id with leading zeros to at least four digits and never
		/// truncates. So 12 gives "music_0012.mp3", 12345 gives "music_12345.mp3" and -7 gives
		/// "music_-0007.mp3". D applies only to integral types: a float or decimal id throws
		/// FormatException. A string id is inserted as is, unpadded, because strings ignore format
		/// specifiers.
		/// </summary>
		public static string	FORMAT_AUDIO_NAME						= "music_{0:D4}.mp3";
		/// <summary>
		/// With 12 this yields "music_movie_0012.usm". Prefixed with RESOURCE_DIRS[CRI_USM], it is
		/// the path REGEX_MUSIC_MOVIE recognizes.
		/// </summary>
		public static string	FORMAT_MOVIE_NAME						= "music_movie_{0:D4}.usm";				//対応するフォルダ: GD.FILE.RESOURCE_TYPE.CRI_USM
		/// <summary>
		/// Same four-digit padding as FORMAT_AUDIO_NAME with a "short_" prefix: 12 gives
		/// "short_music_0012.mp3".
		/// </summary>
		public static string	FORMAT_SHORT_AUDIO_NAME					= "short_music_{0:D4}.mp3";
		/// <summary>
		/// Takes two ids, the first padded to four digits and the second to two: (7, 3) gives
		/// "music_score_0007_03.json". Passing only one argument throws FormatException because
		/// index 1 has no value.
		/// </summary>
		public static string	FORMAT_MUSIC_SCORE_NAME					= "music_score_{0:D4}_{1:D2}.json";

		/// <summary>
		/// The pattern is built once from the concatenated literals and anchored at both ends, so
		/// it matches only a whole relative path that begins with "cri_usm/".
		/// "cri_usm/music_movie_0012.usm" matches, while "data/cri_usm/music_movie_0012.usm" does
		/// not. Exactly four digits are required. FORMAT_MOVIE_NAME gives five digits for ids of
		/// 10000 or more and a leading "-" for negative ids, so those names fail to match.
		/// </summary>
		public static Regex	REGEX_MUSIC_MOVIE	= new Regex( "^cri_usm/" + "music_movie_" + @"\d{4}" + ".usm$");	//!< Usm

		/// <summary>
		/// Pads to five digits, unlike the four-digit voice names: 123 gives
		/// "CHARA_ACTOR_00123.cpk".
		/// </summary>
		public static string	FORMAT_CPK_CHARA_ACTOR					= "CHARA_ACTOR_{0:D5}.cpk";				//対応するフォルダ: GD.FILE.RESOURCE_TYPE.CRI_CPK
		/// <summary>
		/// 42 gives "VOICE_0042.acb". Under "cri_acb/", this is the only ACB form REGEX_ACB_VOICE
		/// matches, so TV_VOICE_ and ADVSE_ names fail it.
		/// </summary>
		public static string	FORMAT_ACB_VOICE						= "VOICE_{0:D4}.acb";
		/// <summary>
		/// Two-digit padding: 3 gives "ADVSE_03.acb", and 123 gives "ADVSE_123.acb" since padding
		/// never truncates.
		/// </summary>
		public static string	FORMAT_ACB_ADVSE						= "ADVSE_{0:D2}.acb";
		/// <summary>
		/// 42 gives "TV_VOICE_0042.acb".
		/// </summary>
		public static string	FORMAT_ACB_TV_VOICE						= "TV_VOICE_{0:D4}.acb";				//対応するフォルダ: GD.FILE.RESOURCE_TYPE.CRI_ACB
		/// <summary>
		/// Follows the same anchoring as REGEX_MUSIC_MOVIE. The whole input must be
		/// "cri_acb/VOICE_", then exactly four digits, then the extension. So
		/// "cri_acb/VOICE_0042.acb" matches, but a five-digit id or a path with a leading folder
		/// does not.
		/// </summary>
		public static Regex	REGEX_ACB_VOICE	= new Regex(@"^cri_acb/VOICE_\d{4}.acb$");	//!< ACB(VOICE)

		/// <summary>
		/// The scenario-style templates pad to five digits and add no extension: 12 gives
		/// "scenario_00012".
		/// </summary>
		public static string	FORMAT_SCENARIO_NAME					= "scenario_{0:D5}";					//対応するフォルダ: GD.FILE.RESOURCE_TYPE.SCENARIO
		public static string	FORMAT_SCENARIO_CHARA_NAME				= "scenario_chara_{0:D5}";				//対応するフォルダ: GD.FILE.RESOURCE_TYPE.SCENARIO_CHARA
		/// <summary>
		/// The prefix is "scene_story_", not the "chara_story/" folder name, so building the name
		/// from the folder text would not find the file: 12 gives "scene_story_00012".
		/// </summary>
		public static string	FORMAT_CHARA_STORY_NAME					= "scene_story_{0:D5}";					//対応するフォルダ: GD.FILE.RESOURCE_TYPE.CHARA_STORY
		/// <summary>
		/// Fixed names with no id. Both sit in the same folder, "scenario/rungame_config/".
		/// </summary>
		public static string	RUN_GAME_MAP_NAME						= "rungame_map.csv";					//対応するフォルダ: GD.FILE.RESOURCE_TYPE.RUNGAME_CONFIG
		public static string	RUN_GAME_CONFIG_NAME					= "rungame_config.json";				//対応するフォルダ: GD.FILE.RESOURCE_TYPE.RUNGAME_CONFIG

		/// <summary>
		/// D1 adds no padding for non-negative ids: 0 gives "slot_0.png" and 12 gives
		/// "slot_12.png".
		/// </summary>
		public static string	FORMAT_HALL_SLOT_NAME					= "slot_{0:D1}.png";					//対応するフォルダ: GD.FILE.RESOURCE_TYPE.HALL_SLOT
		/// <summary>
		/// Same shape as FORMAT_SCENARIO_CHARA_NAME, with five digits and no extension: 12 gives
		/// "avatar_talk_00012". AVATAR_TALK's folder is the same "scenario_chara/" as
		/// SCENARIO_CHARA, so both name families share one directory.
		/// </summary>
		public static string	FORMAT_AVATAR_TALK						= "avatar_talk_{0:D5}";					//対応するフォルダ: GD.FILE.RESOURCE_TYPE.AVATAR_TALK

		/// <summary>
		/// 5 gives "chara_0005.usm". This name does not match REGEX_MUSIC_MOVIE, which accepts only
		/// the music_movie_ prefix.
		/// </summary>
		public static string	FORMAT_USM_CHARA						= "chara_{0:D4}.usm";

		/// <summary>
		/// Fixed name; joined with RESOURCE_DIRS[INFO] it gives "sys_info/sys_info.json".
		/// </summary>
		public static string	INFO_JSON								= "sys_info.json";						//対応するフォルダ: GD.FILE.RESOURCE_TYPE.INFO


		/// <summary>
		/// Path template for each IMAGE_TYPE, filled with composite formatting. Fixed names such as
		/// "item/item_gold.png" ignore any arguments. CHARA_CARD_BG needs two: (1, 3) gives
		/// "chara_card/chara_card_bg_01_03.png". EVENT_TOUR_SS needs three: (2, 1, 3) gives
		/// "event0002/area_ss_0001_0003.png". Too few arguments throws FormatException. Padding
		/// differs by entry: event 12 becomes "event0012/" in ITEM_EVENT_CONSUME_POINT but
		/// "event12/" in EVENT_HALL_GRADE. Plain {0} entries such as HOME_SPECIAL_BUTTON take a
		/// name string as is. NONE maps to "" rather than being absent, so its lookup succeeds.
		/// </summary>
		public static IDictionary< APP_DEFINE.FILE.IMAGE_TYPE, string >											FORMAT_IMAGE_NAMES = new Dictionary< APP_DEFINE.FILE.IMAGE_TYPE, string >()
		{
			{ APP_DEFINE.FILE.IMAGE_TYPE.NONE,							string.Empty									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.BACKGROUND,					"background/bg_{0:D4}.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.TITLE,							"title/title_{0:D4}.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.TITLE_BLUR,					"title/title_blur_{0:D4}.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.COMMON_RANK_UP_MODAL_BG,		"common/rank_up_modal_base.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HOME_TEAM_BG,					"home/home_team_bg_{0:D4}.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HOME_CHARA_BG,					"home/home_chara_bg_{0:D4}.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HOME_SPECIAL_BUTTON,			"home/{0}.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HOME_CUSTOM_BG,				"home/home_custom_bg_{0:D4}.png"				},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HOME_CUSTOM_BG_S,				"home/home_custom_bg_s_{0:D4}.png"				},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HOME_CUSTOM_BG_ICON,			"home/item_home_bg_icon.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S,					"chara_icon/chara_icon_{0:D4}.png"				},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA,							"chara/chara_{0:D4}.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_M,					"chara_card/chara_card_m_{0:D4}.png"			},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_L,					"chara_card/chara_card_l_{0:D4}.png"			},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_MUSIC,					"chara_music/chara_music_{0:D4}.png"			},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_MUSIC_CENTER,			"chara_music/chara_music_center_{0:D4}.png"		},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_MUSIC_SECRET_CENTER,		"chara_music/chara_music_center_{0:D4}_secret.png"	},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_EPISODE_BG,				"chara_episode/bg_{0:D3}.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_BG,					"chara_card/chara_card_bg_{0:D2}_{1:D2}.png"	},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_FRAME,				"chara_card/chara_card_frame_m_{0:D2}_{1:D2}.png"	},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_FRAME_L,			"chara_card/chara_card_frame_l_{0:D2}_{1:D2}.png"	},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_ICON,				"chara_card/chara_card_icon_{0:D2}_{1:D2}.png"	},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_EPISODE_ICON,			"chara_episode/chara_episode_icon_{0:D4}.png"			},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_EPISODE_STAMP,			"chara_episode/chara_episode_stamp_{0:D4}.png"			},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ENDING,					"ending/ending_chara_{0:D4}.png"			},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_SYMBOL,					"chara_symbol/board_center_stamp_{0:D4}.png"	},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_SYMBOL_AROUSAL,			"chara_symbol/chara_symbol_{0:D4}.png"			},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_SYMBOL_BASE,				"chara_symbol/chara_symbol_base_{0:D4}.png"		},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_SIGN,					"chara_sign/chara_sign_{0:D4}.png"				},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_KINAKO,					"chara_overlimit/btn_ur_kinako.png"				},
			{ APP_DEFINE.FILE.IMAGE_TYPE.CHARA_STORAGE_EMPTY,			"chara_storage/chara_storage_empty.png"			},
			{ APP_DEFINE.FILE.IMAGE_TYPE.UR_PANORAMA,					"ur_panorama/ur_panorama_{0:D4}.png"			},
			{ APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_ICON_S,			"chara_icon/chara_icon_{0:D4}_secret.png"		},
			{ APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA,					"chara/chara_{0:D4}_secret.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_CARD_M,			"chara_card/chara_card_m_{0:D4}_secret.png"		},
			{ APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_CARD_L,			"chara_card/chara_card_l_{0:D4}_secret.png"		},
			{ APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_MUSIC,			"chara_music/chara_music_{0:D4}_secret.png"		},
			{ APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_CARD_FRAME,		"chara_card/chara_card_frame_m_{0:D2}_{1:D2}_secret.png"	},
			{ APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_CARD_FRAME_L,		"chara_card/chara_card_frame_l_{0:D2}_{1:D2}_secret.png"	},
			{ APP_DEFINE.FILE.IMAGE_TYPE.PHOTO,							"story_photo/story_photo_{0:D2}_{0:D2}_{0:D2}.png"			},
			{ APP_DEFINE.FILE.IMAGE_TYPE.NAME_PLATE,					"story_name_plate/story_name_plate_icon_{0:D4}.png"		},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GRAFFITL,						"story_graffitl/story_graffitl_{0:D4}.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.RIBBON,						"story/reward_item.png"										},
			{ APP_DEFINE.FILE.IMAGE_TYPE.STORY_FOOTER_PREV,				"story/footer_prev_text.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.STORY_PART_BACK,				"story/story_part_back_{0}.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.STORY_PART_TEXT,				"story/story_part_text_{0}.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.MUSIC_SCENE,					"live_background/564/live_background_{0:D4}_{1:D2}.png"		},
			{ APP_DEFINE.FILE.IMAGE_TYPE.JACKET,						"live_jacket/live_jacket_{0:D4}.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ASSIST_ITEM_HELP,				"item_assist/assist_help_img.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GUERRILLA_PRIN_ON,				"live_guerrilla/guerrilla_prin_on_{0:D4}.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GUERRILLA_PRIN_OFF,			"live_guerrilla/guerrilla_prin_off_{0:D4}.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GUERRILLA_TITLE_HOLIDAY,		"live_guerrilla/guerrilla_title_holiday_{0:D4}.png"				},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GUERRILLA_TITLE_WEEKDAY,		"live_guerrilla/guerrilla_title_weekday_{0:D4}.png"				},
			{ APP_DEFINE.FILE.IMAGE_TYPE.LIVE_SUB_TUTORIAL_1_1,			"sub_tutorial/live/sub_tutorial_live_1_1.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.LIVE_SUB_TUTORIAL_1_2,			"sub_tutorial/live/sub_tutorial_live_1_2.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.LIVE_SUB_TUTORIAL_1_3,			"sub_tutorial/live/sub_tutorial_live_1_3.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.LIVE_SUB_TUTORIAL_2_1,			"sub_tutorial/live/sub_tutorial_live_2_1.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.LIVE_ASSIST_TITLE,				"live_assist/assist_title.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.LIVE_BOOST_SUB_TUTORIAL,		"sub_tutorial/live/boost_1.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_S,						"item/item_s_{0:D4}.png"										},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_L,						"item/item_l_{0:D4}.png"										},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_MELODYSTAR,				"item/item_stella_stone.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GACHA_PT,					"item/item_friend_point.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GAME_COIN,				"item/item_gold.png"											},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_AROUSAL,					"item_arousal/item_arousal_{0:D4}.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GACHA_TICKET,				"item/item_ticket.png"											},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_EVENT_POINT,				"item/item_event_point.png"										},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_EVENT_CONSUME_POINT,		"event{0:D4}/event_consume_point.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_ASSIST_ON,				"item_assist/item_assist_{0:D4}.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_ASSIST_OFF,				"item_assist/item_assist_{0:D4}_off.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_ASSIST_TYPE,				"item_assist/item_assist_type_{0:D4}.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.TITLE_ASSIST_TYPE,				"item_assist/title_assist_type_{0:D4}.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.SCOUT_POINT_ICON,				"item/item_sp_icon.png"											},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_UR_OVERLIMIT,				"item_overlimit/item_overlimit_{0:D4}.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_CURE,						"item/item_cure_{0:D4}.png"										},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_NANACOLLE,				"item/colle_title.png"											},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_PUDDING,					"item_pudding/item_pudding_{0:D4}.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_MULTI_CATALOG,			"item/multi_collect_title.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_CATALOG_L,				"item/item_catalog_{0:D4}.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GACHA_TOP_TAP_IMAGE,			"gacha/balloon_tap.png"											},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_BG_MAIN,			"gacha_result/gacha_result_{0:D4}_bg_main_{1}.png"				},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_BG_SUB,			"gacha_result/gacha_result_{0:D4}_bg_sub_{1}.png"				},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_ICON_MAIN,		"gacha_result/gacha_result_{0:D4}_icon_main_{1}.png"			},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_ICON_SUB,			"gacha_result/gacha_result_{0:D4}_icon_sub_{1}.png"				},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_BONUS_MODAL_BANNER,"gacha_result/gacha_result_bonus_modal_banner_{0:D4}.png"				},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_NAME_BG_MAIN,		"gacha_result/gacha_result_{0:D4}_name_bg_main_{1}.png"			},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GACHA_RESULT_NAME_BG_SUB,		"gacha_result/gacha_result_{0:D4}_name_bg_sub_{1}.png"			},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GACHA_SCREEN_TITLE,			"gacha_screen/gacha_screen_{0:D4}.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GACHA_SCREEN_GROUP,			"gacha_screen/gacha_screen_group_{0:D4}.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GACHA_GROUP_EXTRA,				"gacha/extra/gacha_group_extra_{0:D5}.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GACHA_GROUP_LOGO,				"gacha/logo/gacha_group_logo_{0:D5}.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GACHA_GROUP_BANNER,			"gacha/banner/gacha_group_banner_{0:D5}.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GACHA_GROUP,					"gacha/group/gacha_group_{0:D5}.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GACHA_GROUP_ICON,				"gacha/icon/gacha_group_icon_{0:D5}.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.BANNER_INFO,					"banner/banner_info_{0:D4}.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.BANNER_DETAIL,					"banner/banner_detail_{0:D4}.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.BANNER_HOME,					"banner/banner_home_{0:D4}.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.BANNER_DAILY_EVENT,			"banner/banner_daily_event_{0:D4}.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.BANNER_STORY,					"banner/banner_story_{0:D4}.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.BANNER_GACHA,					"banner/banner_gacha_{0:D4}.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.BANNER_GACHA_MODAL,			"banner/banner_gacha_modal_{0:D4}.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.BANNER_SHOP,					"banner/banner_shop_{0:D4}.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.BANNER_SHOP_EVENT,				"banner/banner_event_{0:D4}.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.SUB_LOGIN_BONUS,				"sub_login_bonus/sub_login_bonus_{0:D4}.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.TEAM_LOGO,						"team_logo/logo_{0:D4}.png"										},
			{ APP_DEFINE.FILE.IMAGE_TYPE.SCOUT_BACKGROUND,				"scout_catalog/{0}.png"											},
			{ APP_DEFINE.FILE.IMAGE_TYPE.SCOUT_PICKUP_ICON,				"scout_catalog/pickup_type_{0:D3}.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.SCOUT_CARD_GET_BACKGROUNT,		"scout_catalog/gard_get_background.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.SCOUT_SUB_TUTORIAL,			"sub_tutorial/scout_catalog/sub_tutorial_001.png"				},
			{ APP_DEFINE.FILE.IMAGE_TYPE.SCOUT_CATALOG,					"scout_catalog/balloon.png"										},
			{ APP_DEFINE.FILE.IMAGE_TYPE.PINS_ICON,						"pins/pins_{0:D4}.png"											},
			{ APP_DEFINE.FILE.IMAGE_TYPE.PINS_SUB_TUTORIAL_1,			"sub_tutorial/pins/pins_tutorial_over_01.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.PINS_SUB_TUTORIAL_2,			"sub_tutorial/pins/pins_tutorial_over_02.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_GUERRILLA_RESULT_BG,		"event_guerrilla_{0:D4}/result_bg.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_GUERRILLA_RESULT_TITLE,	"event_guerrilla_{0:D4}/result_title_{1:D4}.png"				},
			{ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_GUERRILLA_RESULT_BUTTON,	"event_guerrilla_{0:D4}/result_button_{1:D4}.png"				},
			{ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_GUERRILLA_RANK_ICON,		"event_guerrilla_{0:D4}/rank_icon_{1:D4}.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_GUERRILLA_RANK_UP_BG,	"event_guerrilla_{0:D4}/rankup_bg.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_GUERRILLA_RANK_BG,		"event_guerrilla_{0:D4}/rank_bg_{1:D4}.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_POINT_GET_EVENT_POINT_MESSAGE,	"event_permanent/point/event_get_point_message.png"				},
			{ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_HIGH_SCORE_NOW_CHANGING_RANKING_MESSAGE,	"event_permanent/high_score/rank_in_text.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_HALL_GRADE,				"event{0}/event_grade/event_grade_{1}.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_TOUR_SS,					"event{0:D4}/area_ss_{1:D4}_{2:D4}.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_TOUR_BACK,				"event{0:D4}/area_back_{1:D4}.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_APPEAL_MOVIE,			"event_permanent/appeal/reward_movie.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_APPEAL_STORY,			"event_permanent/appeal/reward_story.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.DAILY_MISSION_GRAFFITI,		"daily_mission/daily_mission_graffiti_{0:D2}.png"				},
			{ APP_DEFINE.FILE.IMAGE_TYPE.EXCHANGE_BG,					"background/exchange_bg.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.EXCHANGE_CUSTOM_BG,			"background/exchange_bg_{0:D4}.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.STILL_ICON,					"item/item_still_icon.png"										},
			{ APP_DEFINE.FILE.IMAGE_TYPE.RABITTER_ICON,					"rabitter/icon_{0:D4}.png"										},
			{ APP_DEFINE.FILE.IMAGE_TYPE.PROFILE_CHARA,					"chara_profile_{0:D4}.png"		      							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.PROFILE_BACK,					"gallery/profile_back_{0:D4}.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.PROFILE_CHARA_BACK,			"gallery/profile_chara_back_{0:D4}.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HALL_IDOL_ICON,				"hall/idol_icon/idol_icon_{0:D5}.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HALL_COSUTUME_ICON,			"hall/costume_icon/costume_icon_{0:D5}.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_ITEM_ICON,			"hall/avatar_item/avatar_item_icon/avatar_item_icon_{0:D5}.png"	},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_ITEM,				"hall/avatar_item/avatar_item/avatar_item_{0:D5}.png"			},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HALL_MOTION,					"hall/motion_icon/motion_icon_{0:D5}_{1:D5}.png"				},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_LV_UP,				"hall/avatar_lv_up/avatar_lv_up_{0:D2}.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_YELL,				"hall/avatar_yell/avatar_yell_{0:D2}.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HALL_SLOT_EMPTY,				"hall/slot_empty.png"											},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HALL_EVENT_BANNER,				"banner/banner_event_hall_{0:D4}.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_SAMPLE,			"hall/avatar_sample/sample_{0:D4}.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_SAMPLE_BANNER,		"hall/avatar_sample/banner_{0:D4}.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HALL_TALK_LIST_IDOL,			"hall/talk_list/idol_{0:D4}.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.HALL_TALK_BALLOON,				"hall/talk/balloon/balloon_{0:D4}.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.ITEM_HALL_COIN,				"hall/event/hall_coin.png"										},
			{ APP_DEFINE.FILE.IMAGE_TYPE.IDOL_PASS_IDOL_SELECT,			"idol_pass/idol_select/idol_{0:D4}_{1:D4}.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.IDOL_PASS_SELECT,				"idol_pass/page_select/idol_{0:D4}_{1:D4}.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.RABBIT_NOTE_IDOL_ICON,			"rabbit_note/idol_icon_{0:D4}.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.RABBIT_NOTE_POLAROID,			"rabbit_note/polaroid_{0:D4}_{1:D3}.png"						},
			{ APP_DEFINE.FILE.IMAGE_TYPE.RABBIT_NOTE_GRID_OPEN_NOTICE_TITLE,		"rabbit_note/ribbon_title.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.MODEL_CHANGE_BANNER,			"title/banner.png"												},
			{ APP_DEFINE.FILE.IMAGE_TYPE.FOOTER_BUTTON_TEXT_HOME,		"home/footer/icon_home_text.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.FOOTER_BUTTON_TEXT_LIVE,		"home/footer/icon_live_text.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.FOOTER_BUTTON_TEXT_STORY,		"home/footer/icon_story_text.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.FOOTER_BUTTON_TEXT_MEMBER,		"home/footer/icon_member_text.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.FOOTER_BUTTON_TEXT_GACHA,		"home/footer/icon_gacha_text.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.FOOTER_BUTTON_TEXT_SHOP,		"home/footer/icon_shop_text.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.FOOTER_BUTTON_TEXT_HALL,		"home/footer/icon_hall_text.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.FOOTER_BUTTON_TEXT_MENU,		"home/footer/icon_menu_text.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.MAIL_ALL_GET_BANNER,			"mail/mail_banner.png"											},
			{ APP_DEFINE.FILE.IMAGE_TYPE.STORY_REWARD_TEXT,				"story_background/reward_text_base_text.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.GACHA_BONUS_BANNER,			"gacha_result/bonus_banner.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.SCOUT_ANNOUNCE_BANNER,			"scout_catalog/yokoku_banner.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.LIVE_RESULT_EVENT_SKILL_ICON,	"live_result/SE_icon_img.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.LIVE_RESULT_EVENT_SKILL_ICON_LIGHT,	"live_result/SE_icon_img_light.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_RESULT_GET_ITEM_MODAL_TITLE_TEXT,	"event_permanent/event_getItem_title_text.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.BOX_GACHA_PICUP,				"boxgacha/pickup/pickup_{0:D}.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.PUDDING_FACTORY_ITEM,			"puddingFactory/item_{0:D3}.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.PUDDING_FACTORY_ICON,			"puddingFactory/icon_{0:D3}.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.SPECIAL_LOGIN_ANIM_CHARA,		"special_login_anim/sp_login_anim_{0:D4}.png"					},
			{ APP_DEFINE.FILE.IMAGE_TYPE.LOGIN_BONUS_CHARA,				"login_bonus/chara/chara_{0:D5}.png"							},
			{ APP_DEFINE.FILE.IMAGE_TYPE.BROOCH_ICON,					"brooch/brooch_icon_{0:D4}.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.BROOCH,						"brooch/brooch_{0:D4}.png"										},
			{ APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_ITEM_ICON,			"mofu_game/item_icon_{0:D4}.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TITLE_LOGO,			"mofu_game/mofu_title_logo.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_BACK,			"mofu_game/mofu_text_back.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_TREASURE,		"mofu_game/mofu_text_treasure.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_SHOP,			"mofu_game/mofu_text_shop.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_ITEM,			"mofu_game/mofu_text_item.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_MEAL,			"mofu_game/mofu_text_meal.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_STROKE,			"mofu_game/mofu_text_stroke.png"								},
			{ APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_CLEAN,			"mofu_game/mofu_text_clean.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_HOME,			"mofu_game/mofu_text_home.png"									},
			{ APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_CARE_PT,		"mofu_game/mofu_text_care_pt.png"								},
		};
	}
}
