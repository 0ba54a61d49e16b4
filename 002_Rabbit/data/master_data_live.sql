-- Master rows of the Live area (song select, live preparation, rhythm play, result), loaded after master_data.sql
-- by the stand-in game server (stubs/GameServer/Databases.cs). The song is music 1 ("First Step", m_music in
-- master_data.sql); its charts are charts/music_score_0001_{00..04}.json (score id 1, difficulty 1-4, 00 = common
-- track). m_unlock conditions are read by MstUnlockData / UnlockConditionApiData ([{"type":..., "stage_id":...}]).

-- m_config (MST_CONFING): stamina cure price (APP_DEFINE.SHOP.needCurePurchase)
INSERT INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('CURE_HP_PAID_COIN', '50', '50', '2000-01-01 00:00:00', '2099-12-31 23:59:59');

-- MstStageCategory: the song select's category buttons (StageCategoryDataView) show when its songs have two or more
INSERT INTO m_stage_category (category_id, name, sort) VALUES ('1', 'Songs', '1');
INSERT INTO m_stage_category (category_id, name, sort) VALUES ('2', 'Team Rabbit', '2');

-- MstStageGroupData
INSERT INTO m_stage_group (stage_group_id, name, music_id, music_score_id, record_jacket, fever_movie_id, rare_fever_movie_id, red_marker_rate, blue_marker_rate, green_marker_rate, background_id, sort_no, category_ids) VALUES ('1', 'First Step', '1', '1', '1', '0', '0', '34', '33', '33', '1', '1', '1,2');

-- MstStageData: difficulty_label 1-4 is the difficulty slot of the song row; self_unlock_id names the m_unlock rule;
-- grade_* are in the scale of the stage's own lives: all PERFECT with the seed's deck as the stage opens to it (EASY
-- and NORMAL at once, HARD after NORMAL, EXPERT after HARD; the first supporter offered) scores 685 on EASY, 1,425 on
-- NORMAL, 3,412 on HARD and 3,741 on EXPERT. EASY's SS..C are 82/73/58/36/15 % of that, NORMAL's 60/49/39/25/11 %,
-- HARD's and EXPERT's the mean of the two (71/61/49/31/13 %); a grade A or better drops the keepsake ribbon
INSERT INTO m_stage (friend_gacha_pt, guest_gacha_pt, stage_id, stage_group_id, difficulty_label, difficulty_id, fever_score, fever_combo, rare_fever_score, rare_fever_combo, base_user_exp, base_chara_exp, base_game_coin, lost_hp, grade_ss, grade_s, grade_a, grade_b, grade_c, drop_grade_ss_item_id, drop_grade_s_item_id, drop_grade_a_item_id, drop_grade_b_item_id, drop_grade_c_item_id, drop_perfect_item_id, clear_item, self_unlock_id, other_unlock_id) VALUES ('10', '5', '101', '1', '1', '1', '1000', '20', '2000', '40', '20', '50', '300', '10', '560', '500', '400', '250', '100', '2003', '2003', '2003', '0', '0', '0', '', '0', '');
INSERT INTO m_stage (friend_gacha_pt, guest_gacha_pt, stage_id, stage_group_id, difficulty_label, difficulty_id, fever_score, fever_combo, rare_fever_score, rare_fever_combo, base_user_exp, base_chara_exp, base_game_coin, lost_hp, grade_ss, grade_s, grade_a, grade_b, grade_c, drop_grade_ss_item_id, drop_grade_s_item_id, drop_grade_a_item_id, drop_grade_b_item_id, drop_grade_c_item_id, drop_perfect_item_id, clear_item, self_unlock_id, other_unlock_id) VALUES ('10', '5', '102', '1', '2', '2', '1500', '30', '3000', '60', '30', '80', '400', '12', '850', '700', '550', '350', '150', '2003', '2003', '2003', '0', '0', '0', '', '0', '');
INSERT INTO m_stage (friend_gacha_pt, guest_gacha_pt, stage_id, stage_group_id, difficulty_label, difficulty_id, fever_score, fever_combo, rare_fever_score, rare_fever_combo, base_user_exp, base_chara_exp, base_game_coin, lost_hp, grade_ss, grade_s, grade_a, grade_b, grade_c, drop_grade_ss_item_id, drop_grade_s_item_id, drop_grade_a_item_id, drop_grade_b_item_id, drop_grade_c_item_id, drop_perfect_item_id, clear_item, self_unlock_id, other_unlock_id) VALUES ('10', '5', '103', '1', '3', '3', '2000', '45', '4000', '90', '45', '120', '500', '15', '2400', '2100', '1650', '1050', '450', '0', '0', '0', '0', '0', '0', '', '103', '');
INSERT INTO m_stage (friend_gacha_pt, guest_gacha_pt, stage_id, stage_group_id, difficulty_label, difficulty_id, fever_score, fever_combo, rare_fever_score, rare_fever_combo, base_user_exp, base_chara_exp, base_game_coin, lost_hp, grade_ss, grade_s, grade_a, grade_b, grade_c, drop_grade_ss_item_id, drop_grade_s_item_id, drop_grade_a_item_id, drop_grade_b_item_id, drop_grade_c_item_id, drop_perfect_item_id, clear_item, self_unlock_id, other_unlock_id) VALUES ('10', '5', '104', '1', '4', '4', '2500', '60', '5000', '120', '60', '160', '600', '18', '2650', '2300', '1800', '1150', '450', '0', '0', '0', '0', '0', '0', '', '104', '');

-- MstUnlockData: HARD opens after clearing NORMAL, EXTRA after clearing HARD
INSERT INTO m_unlock (unlock_id, dest_data, display_condition, unlock_condition, stage_id, story_id, event_id) VALUES ('103', '', '[]', '[{"type":"LIVE_CLEAR","stage_id":102}]', '103', '0', '0');
INSERT INTO m_unlock (unlock_id, dest_data, display_condition, unlock_condition, stage_id, story_id, event_id) VALUES ('104', '', '[]', '[{"type":"LIVE_CLEAR","stage_id":103}]', '104', '0', '0');
-- MstUserStepData of USER_STEP.STEP_ID.DAILY_EVENT (2): its unlock (UserDataPack.ShowCheckDialogIfDailyEventLocked, the daily
-- missions' Go) is clearing HARD; the unlock dialog's live button checks that stage (stage/check/index) and opens it
INSERT INTO m_unlock (unlock_id, dest_data, display_condition, unlock_condition, stage_id, story_id, event_id) VALUES ('9002', '', '[]', '[{"type":"LIVE_CLEAR","stage_id":103}]', '0', '0', '0');
INSERT INTO m_user_step (step_id, comment, open_functions, modal_type, self_unlock_id, other_unlock_id, increment_number, story_functions, part_id) VALUES ('2', 'daily event', '', '0', '9002', '0', '2', '', '0');

-- MstCureItemData: item_type 2 = CURE_ITEM_TYPE.NOMAL; cure_type 1 MAX, 2 FIXED, 3 PERCENT
INSERT INTO m_cure_item (item_id, name, description, item_type, cure_type, cure_value, event_id) VALUES ('1', 'Stamina Drink', 'Restores stamina to its maximum.', '2', '1', '0', '0');
INSERT INTO m_cure_item (item_id, name, description, item_type, cure_type, cure_value, event_id) VALUES ('2', 'Stamina Drink Half', 'Restores half of the maximum stamina.', '2', '3', '50', '0');

-- MstAssistItemData (a skill of its own, MstSkillData columns): item_id is APP_DEFINE.LIVE.ASSIST_ITEM_TYPE (1 start,
-- 3 lane, 4 score), item_type the dialog's row; active_kind 1 GAME_START; 40 EFFECT_JUDGE_WIDE for finish_kind 2
-- SECONDS, 61 EFFECT_CHANGE_DEFAULT_FLICK_MARKER, 32 EFFECT_SCORE_UP_RATIO (%); an item held is spent, else lost_coin
INSERT INTO m_assist_item (item_id, lost_coin, item_type, discount_ids, lost_coin_discount, discount_open_date, discount_close_date, id, skill_id, lv, exp, name, live_comment, comment, skill_type, sort_type, next_skill_id, active_kind, active_param, active_ratio, finish_kind, finish_param, effect_kind, effect_param) VALUES ('1', '1500', '1', '', '0', '', '', '1', '1', '1', '0', 'Start Dash', 'Wide timing', 'Widens the timing of the notes for the first 20 seconds.', '3', '1', '0', '1', '0', '10000', '2', '20', '40', '0');
INSERT INTO m_assist_item (item_id, lost_coin, item_type, discount_ids, lost_coin_discount, discount_open_date, discount_close_date, id, skill_id, lv, exp, name, live_comment, comment, skill_type, sort_type, next_skill_id, active_kind, active_param, active_ratio, finish_kind, finish_param, effect_kind, effect_param) VALUES ('3', '1000', '3', '', '0', '', '', '3', '3', '1', '0', 'Flick Helper', 'Flicks to taps', 'Turns every flick note into a tap note.', '3', '1', '0', '1', '0', '10000', '0', '0', '61', '0');
INSERT INTO m_assist_item (item_id, lost_coin, item_type, discount_ids, lost_coin_discount, discount_open_date, discount_close_date, id, skill_id, lv, exp, name, live_comment, comment, skill_type, sort_type, next_skill_id, active_kind, active_param, active_ratio, finish_kind, finish_param, effect_kind, effect_param) VALUES ('4', '3000', '4', '', '0', '', '', '4', '4', '1', '0', 'Score Booster', 'Score up', 'Raises the score by 10% for the whole live.', '3', '1', '0', '1', '0', '10000', '0', '0', '32', '10');

-- m_message (MST_MESSAGE) of song select, ranking, live preparation (supporter, assist items, stamina recovery) and the result
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MUSIC_NAME_LIVE', '{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TEAM_NAME', '{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USER_RANKING', 'Ranking');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SUPPORT_CENTER_SKILL_WARNING', 'The supporter''s center skill works in this live.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CENTER_SKILL', 'Center skill');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SUPPORT_NOTICE', 'A supporter joins your live.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SUPPORT', 'Supporter');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ASSIST_BTN_TITLE', 'Assist items');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ASSIST_EVERY_VIEW', 'Do not show this every time');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DEFAULT_ASSIST_DESCRIPTION', 'Choose assist items to use in this live.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ASSIST_ERROR', 'Not enough coins for these assist items.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ASSIST_COMMING_SOON', 'Coming soon');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ASSIST_START', 'Start');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ASSIST_LANE', 'Lane');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ASSIST_SCORE', 'Score');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_SORT_PLAY_TIME', 'Last play');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_SORT_REGIST_DATE', 'Friends since');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_SORT_RANK', 'Rank');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_SORT_RARE', 'Rarity');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_SORT_PARAMETER', 'Appeal');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_SORT_ATTRIBUTE', 'Attribute');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CURE_ITEM_SHOW_MODAL_TITLE', 'Restore stamina');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SELECT_CURE_VIEW_CURE', 'Use');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SELECT_CURE_VIEW_COUNT_FORMAT', 'Held: {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SELECT_CURE_VIEW_NAME_FORMAT', '{0} ({1})');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SELECT_CURE_VIEW_ALL_CURE', 'full restore');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SELECT_CURE_VIEW_CURE_FORMAT', 'restores {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SELECT_CURE_VIEW_OVER_LIFE', 'Stamina will go over its maximum.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USE_CURE_ITEM_NOTICE', 'That many would restore more stamina than is missing.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_CURE_LIFE', 'Stamina restored by {0}.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_CURE_ALL_LIFE', 'Stamina fully restored.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_MAX_LIFE', 'Stamina is already full.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_PURCHASE_CURE', 'Use {0} stones to restore stamina?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_HAVE_STELLA_FORMAT', '{0} stones (paid {1})');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_REMAINING_STELLA_FORMAT', '{0} stones (paid {1})');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOT_ENOUGH_MAX_LIFE', 'This live needs more stamina than your maximum.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GET_GOLD', 'Coins');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GET_FP', 'Friend points');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GET_DROP', 'Drops');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NO_DROP', 'No drops');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GET_TRUST', 'Bond');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_SUPPORT_APPLY', 'Send a friend request to this supporter?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_SUCCES_BTN', 'Send request');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_APPLY_CANCEL', 'No thanks');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_REQUEST_SUCCESS', 'The friend request has been sent.');
-- MstVoiceData: the result voice of each grade (VOICE.PLAY_TYPE.LIVE_RESULT_SS..C) for every profile; the result screen plays one for the centre
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('1202', '1', '202', 'Perfect!', 'LIVE_RESULT_1_202', 'LIVE_RESULT', '0', '0', '1');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('1203', '1', '203', 'Wonderful!', 'LIVE_RESULT_1_203', 'LIVE_RESULT', '0', '0', '1');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('1204', '1', '204', 'Great live!', 'LIVE_RESULT_1_204', 'LIVE_RESULT', '0', '0', '1');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('1205', '1', '205', 'Good job!', 'LIVE_RESULT_1_205', 'LIVE_RESULT', '0', '0', '1');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('1206', '1', '206', 'We did it!', 'LIVE_RESULT_1_206', 'LIVE_RESULT', '0', '0', '1');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('2202', '2', '202', 'Perfect!', 'LIVE_RESULT_2_202', 'LIVE_RESULT', '0', '0', '2');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('2203', '2', '203', 'Wonderful!', 'LIVE_RESULT_2_203', 'LIVE_RESULT', '0', '0', '2');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('2204', '2', '204', 'Great live!', 'LIVE_RESULT_2_204', 'LIVE_RESULT', '0', '0', '2');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('2205', '2', '205', 'Good job!', 'LIVE_RESULT_2_205', 'LIVE_RESULT', '0', '0', '2');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('2206', '2', '206', 'We did it!', 'LIVE_RESULT_2_206', 'LIVE_RESULT', '0', '0', '2');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('3202', '3', '202', 'Perfect!', 'LIVE_RESULT_3_202', 'LIVE_RESULT', '0', '0', '3');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('3203', '3', '203', 'Wonderful!', 'LIVE_RESULT_3_203', 'LIVE_RESULT', '0', '0', '3');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('3204', '3', '204', 'Great live!', 'LIVE_RESULT_3_204', 'LIVE_RESULT', '0', '0', '3');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('3205', '3', '205', 'Good job!', 'LIVE_RESULT_3_205', 'LIVE_RESULT', '0', '0', '3');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('3206', '3', '206', 'We did it!', 'LIVE_RESULT_3_206', 'LIVE_RESULT', '0', '0', '3');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('4202', '4', '202', 'Perfect!', 'LIVE_RESULT_4_202', 'LIVE_RESULT', '0', '0', '4');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('4203', '4', '203', 'Wonderful!', 'LIVE_RESULT_4_203', 'LIVE_RESULT', '0', '0', '4');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('4204', '4', '204', 'Great live!', 'LIVE_RESULT_4_204', 'LIVE_RESULT', '0', '0', '4');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('4205', '4', '205', 'Good job!', 'LIVE_RESULT_4_205', 'LIVE_RESULT', '0', '0', '4');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('4206', '4', '206', 'We did it!', 'LIVE_RESULT_4_206', 'LIVE_RESULT', '0', '0', '4');

-- m_message: the live settings dialog (SpeedSettingDialogController) and the timing check (OtoTimingCheckModal, CalibrationDialogController)
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_SETTING_TITLE', 'Live settings');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MUSIC_SPEED_TITLE', 'Note speed');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MUSIC_SPEED_HI', 'Fast');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MUSIC_SPEED_LOW', 'Slow');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SAMPLE_PLAY_TITLE', 'Sample play');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('EXECUTION', 'Go');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SPECK_SETTING_HIGH', 'High');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SPECK_SETTING_MID', 'Middle');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SPECK_SETTING_LOW', 'Low');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SET_ON', 'On');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SET_OFF', 'Off');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ENJOY_SE_SETTING_TITLE', 'Live sound effects');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TUNING_MESSAGE', 'Adjust the timing of the notes to the music.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ADJUST', 'Adjust');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OTO_GAME_TUNING_TITLE', 'Timing');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OTO_GAME_TUNING_MESSAGE', 'Move the value until the notes meet the music.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OTO_GAME_TUNING_COMMENT', 'Tap with the beat to check it.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OTO_GAME_TUNING_SLOW', 'Later');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OTO_GAME_TUNING_FAST', 'Earlier');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OTO_GAME_TUNING_ADJUST_VALUE', 'Offset');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OTO_GAME_TUNING_TEST_MODE', 'Test');

-- m_message: the title's offers for an interrupted live (TitlePanelController.MoveNextPanel, MusicBreakData)
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TITLE_CONFILM_BREAKED_GAME_START', 'The last live was interrupted. Play it again?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TITLE_CONFILM_BREAKED_RESULT_API', 'The result of the last live was not sent. Send it now?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TITLE_CONFILM_BREAKED_RESULT_DISP', 'Show the result of the last live?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MUSIC_BREAK_DATA_LIMIT', 'The interrupted live was too long ago and was dropped.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CONTINUE_BTN', 'Continue');

-- m_message: the pause menu's skill list button (OtoPauseMenu.lblSkill)
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SKILL', 'Skills');

-- m_message: the unlock check dialog (UnlockCheckDialogController) and its conditions (MST_MESSAGE.MST_UNLOCK.CONDITIONS_TYPE_MESSAGE_FORMAT,
-- formatted by UnlockConditionApiData.unlockMessage: {0} rank / count / grade / score, STORY_CLEAR {0} part {1} chapter {2} story,
-- STYLE_* {0} the style id; the CHARA/TEAM types get the names appended)
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_LIVE', 'Locked live');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_DAILY_EVENT', 'Locked: Daily Lesson');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CHARA_AROUSAL', 'Locked: Awakening');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DETAIL_TITLE', 'To unlock');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_NAME_TITLE', 'Live');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DIFFICULTY_TITLE', 'Difficulty');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CHECK_LIVE_BUTTON', 'Go to the live');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CHECK_RANK_TEXT', 'Your rank is not high enough yet.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CHECK_STAGE_TEXT', 'That live is not unlocked yet.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_NONE', 'Not unlocked yet.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_API', 'Meet the condition {0} times.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_RANK', 'Reach rank {0}.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_STORY_CLEAR', 'Read Part {0}, Chapter {1}, Story {2}.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_SCENARIO_LIVE', 'Clear the story live.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_EVENT_ITEM', 'Collect {0} event items.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_ITEM_SUM', 'Collect {0} items.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_CLEAR', 'Clear this live.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_CLEAR_COUNT', 'Clear this live {0} times.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_FULL_COMBO', 'Get a full combo in this live.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_PERFECT_COMBO', 'Get all PERFECT in this live.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_GRADE', 'Clear this live with grade {0} or better.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_MISS_COUNT', 'Clear this live with {0} misses or fewer.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_COMBO', 'Reach a {0} combo in this live.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_PERFECT_COUNT', 'Hit {0} PERFECTs in this live.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_PLAY_COUNT', 'Play this live {0} times.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_SCORE', 'Score {0} or more in this live.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_CHARA_INCLUDE', 'Play this live with: ');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_CHARA_EXCLUDE', 'Play this live without: ');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_TEAM_INCLUDE', 'Play this live with a team of: ');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_TEAM_EXCLUDE', 'Play this live without members of: ');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_DECK_LEVEL', 'Play this live with a team of total level {0} or more.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_DECK_TRUST', 'Play this live with a team of total bond {0} or more.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_STYLE_LV', 'Raise card {0} to Lv.{1}.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_STYLE_AROUSAL', 'Awaken card {0} {1} times.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_STYLE_OVER_LIMIT', 'Over-limit card {0} {1} times.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_STYLE_TRUST', 'Raise card {0}''s bond to {1}.');
-- m_message: texts the screens of this area read through MST_MESSAGE getters that had no row
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_LIVE_SELECT', 'Live');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_LIVE_FRIEND', 'Supporter');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_LIVE_DECK', 'Deck');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_LIVE_DECK_SCENARIO', 'Deck');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_LIVE_STAGE_RANKING', 'Ranking');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GET_EXP', 'Exp');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GET_CHARA_EXP', 'Member exp');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SKILL_GET_VALUE_UP', 'Event skill +{0}%');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FAILED_BREAKE_DATA', 'The live data could not be sent. The game restarts.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FAILED_CHEAT_DATA', 'The live data is not valid. The game restarts.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OUT_OF_RANKING', 'Out of ranking');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_MAX_MESSAGE', 'Make room to get new members.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_GRADE', 'Grade');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_CHALLENGE_SCORE_CONDITION', 'Grade {0} or better');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_CHALLENGE_SCORE_LIMIT', 'Clear with the grade');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_CHALLENGE_COMBO_LIMIT', 'Clear with the combo');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_CHALLENGE_PLAY_TITLE', 'Challenge');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_CHALLENGE_PLAY_LIMIT', 'Clear the live');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_CHALLENGE_MUSIC_NAME', 'Song: {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_CHALLENGE_DIFFICULTY', 'Difficulty: {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_BOOST_OFF', 'Boost off');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_BOOST_RATIO', 'Boost x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_RATIO', 'x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ATTRIBUTE_RED', 'Shout');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ATTRIBUTE_BLUE', 'Beat');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ATTRIBUTE_GREEN', 'Melody');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_NOTICE', 'This live belongs to the story.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOT_ASSIST', 'No assist items in this live');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RECOMMENDED_UNIT_DIALOG_TITLE', 'Recommended deck');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RECOMMENDED_UNIT_DIALOG_HIGHSCORE', 'High score');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RECOMMENDED_UNIT_DIALOG_NOTICE', 'No event skill is active now.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RECOMMENDED_UNIT_DIALOG_ITEM_COUNT_UP', 'More event items');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RECOMMENDED_UNIT_DIALOG_EVENT_POINT_UP', 'More event points');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RECOMMENDED_UNIT_DIALOG_TARGET_ITEM_COUNT_UP', 'More of this item');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DECK_RECOMMENDED', 'Recommended');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DECK_BAN_FORMATIN', 'This deck can not be used in this live.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ASSIST_CHORUS', 'Chorus up');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ASSIST_CHANGE', 'Color change');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('BROOCH_ACTIVE_DETAIL_TITLE', 'Active brooches');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('BROOCH_ACTIVE_DETAIL_EMPTY', 'No brooch is active.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USE_CURE_ITEM', 'Use an item');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USE_CURE_STONE', 'Use stones');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_CURE', 'Recover');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_CURE_LIFE', 'Stamina recovered.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_ITEM_CURE', 'Use {0} to recover {1} stamina?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_SELECT_ITEM_TYPE', 'How do you recover stamina?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ATTENTION', 'Attention');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GIVE_UP_MESSAGE', 'If you give up, the stamina used is not returned.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SKILL_DESCRIPTION', 'Skills work by chance while the live plays.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TUNING_CONTINUE', 'Continue');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GIVE_UP', 'Give up');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RESTART', 'Restart');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('JUDGE_NARROW_SCORE_UP', 'Narrow timing, more score');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('JUDGE_WIDE_SCORE_DOWN', 'Wide timing, less score');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CHECK_STORY_BUTTON', 'Read story');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CHECK_STORY_TEXT', 'Unlock the story it needs first.');
