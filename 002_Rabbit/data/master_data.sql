-- Master rows (master.db), the stand-in game server's data: stubs/GameServer builds master.db from
-- master_schema.sql followed by this file. A few rows per table that the start flow reads (version, config,
-- messages, title, tutorial, ranks, the tutorial's cards and stage, login bonus, shop). Every column is given a
-- value (AppSqlite reads each cell as text; dates must parse, numbers must parse), no NULL cells.
-- Texts are this project's own placeholders.

-- m_version: common.version.master of every answer is this row (stubs/GameServer reads it back)
INSERT INTO m_version (type, version) VALUES ('MASTER', '1');

-- m_config (MST_CONFING): keys the start flow reads; CURE_HP_SECOND is also the server's stamina timer
INSERT INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('TERMS_VERSION', '1', '1', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('PRIVACY_POLICY_VERSION', '1', '1', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MUSIC_BREAK_DATA_LIMIT', '1440', '1440', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('CURE_HP_SECOND', '180', '180', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('DOWNLOAD_DISPLAY_LIMIT_COUNT', '30', '30', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
-- DOWNLOAD_DISPLAY_LIMIT_SIZE is compared with the sum of resource.db file_size, in bytes (FileManager.ShowResourceDownloadDialog)
INSERT INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('DOWNLOAD_DISPLAY_LIMIT_SIZE', '10485760', '10485760', '2000-01-01 00:00:00', '2099-12-31 23:59:59');

-- m_message (MST_MESSAGE): texts of the start flow (title, terms, account, tutorial)
INSERT INTO m_message (key, message) VALUES ('YES', 'Yes');
INSERT INTO m_message (key, message) VALUES ('NO', 'No');
INSERT INTO m_message (key, message) VALUES ('OK', 'OK');
INSERT INTO m_message (key, message) VALUES ('NEXT', 'Next');
INSERT INTO m_message (key, message) VALUES ('BACK', 'Back');
INSERT INTO m_message (key, message) VALUES ('TITLE_MODEL_CHANGE_MESSAGE', 'No play data was found for this device. Start a new game?');
INSERT INTO m_message (key, message) VALUES ('TITLE_RE_INSTALL_MESSAGE', 'The app was installed again. Continue with the saved play data?');
INSERT INTO m_message (key, message) VALUES ('TITLE_RE_INSTALL_CHECK_MESSAGE', 'Start a new game? The saved play data will be lost.');
INSERT INTO m_message (key, message) VALUES ('MODEL_CHANGE_CONTINUE_START_BTN_TEXT', 'Continue');
INSERT INTO m_message (key, message) VALUES ('MODEL_CHANGE_NEW_START_BTN_TEXT', 'New game');
INSERT INTO m_message (key, message) VALUES ('TITLE_CHECK_VOICE_DOWNLOAD', 'Download the story voices now?');
INSERT INTO m_message (key, message) VALUES ('TITLE_VOICE_DOWNLOAD_TUTORIAL', 'The story voices can be downloaded later from the options.');
INSERT INTO m_message (key, message) VALUES ('NAME_INPUT_TITLE', 'Your name');
INSERT INTO m_message (key, message) VALUES ('NAME_INPUT_NOTE', 'Up to 10 characters.');
INSERT INTO m_message (key, message) VALUES ('NO_NAME_INPUT_WARNING', 'Please enter a name.');
INSERT INTO m_message (key, message) VALUES ('SELECT_SD_CHARA', 'Choose one idol to join you.');
INSERT INTO m_message (key, message) VALUES ('CLEAR_REWARD_MESSAGE', 'Tutorial rewards:');
INSERT INTO m_message (key, message) VALUES ('USER_TERM_AGREEMENT', 'Agree');
INSERT INTO m_message (key, message) VALUES ('USER_TERM_DISAGREE', 'Disagree');
INSERT INTO m_message (key, message) VALUES ('TERMS_TITLE', 'Terms of Use');
INSERT INTO m_message (key, message) VALUES ('PRIVACY_POLICY_TITLE', 'Privacy Policy');
INSERT INTO m_message (key, message) VALUES ('UPDATE_TERMS_PRIVACY_POLICY', 'The {0} has been updated. Please read it again.');
INSERT INTO m_message (key, message) VALUES ('UPDATE_TERMS_PRIVACY_POLICY_AND', '{0} and {1}');
INSERT INTO m_message (key, message) VALUES ('USER_TERMS_ANDROID_TEXT', 'Please read and agree to the Terms of Use and the Privacy Policy.');
INSERT INTO m_message (key, message) VALUES ('CHARA_SELECT', 'Choose');
INSERT INTO m_message (key, message) VALUES ('CHARA_SELECT_TALK_1', 'Welcome! Pick the idol you like best.');
INSERT INTO m_message (key, message) VALUES ('CHARA_SELECT_TALK_2', 'Good choice!');
INSERT INTO m_message (key, message) VALUES ('CLEAR_TALK_1', 'That is the end of the tutorial.');
INSERT INTO m_message (key, message) VALUES ('CLEAR_TALK_2', 'Enjoy the game!');
INSERT INTO m_message (key, message) VALUES ('USER_FIRST_NAME', 'Name');
INSERT INTO m_message (key, message) VALUES ('LIVE_RESULT_1', 'Well done on your first live!');
INSERT INTO m_message (key, message) VALUES ('LIVE_RESULT_2', 'Tap the notes in time with the music.');

-- m_title (MstTitleData): shown when the user has opened step 1; voice_ids pick the splash voice
INSERT INTO m_title (id, display_step_id, normal_image_id, event_image_id, event_display_start_date, event_display_end_date, voice_ids) VALUES ('1', '1', '0', '0', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '101,102,103');

-- m_voice: the title voices named above
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('101', '1', '1', 'Hello!', 'LOGO_VOICE_001', 'LOGO_VOICE', '0', '0', '1');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('102', '1', '1', 'Hello!', 'LOGO_VOICE_002', 'LOGO_VOICE', '0', '0', '1');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('103', '1', '1', 'Hello!', 'LOGO_VOICE_003', 'LOGO_VOICE', '0', '0', '1');

-- m_voice: Home voices of the centre chara (PLAY_TYPE 100 first screen R, 101 first screen SR and above, 105/106 touch; GROUPING_ELEMENT 2 HOME), on the preset logo cue sheet
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('201', '1', '100', 'Welcome back, manager!', 'LOGO_VOICE_001', '', '0', '2', '1');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('202', '1', '105', 'Hey, that tickles!', 'LOGO_VOICE_002', '', '0', '2', '1');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('203', '1', '106', 'Are you patting my head?', 'LOGO_VOICE_003', '', '0', '2', '1');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('204', '1', '101', 'Welcome back, manager!', 'LOGO_VOICE_001', '', '0', '2', '1');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('211', '2', '100', 'Good to see you, manager.', 'LOGO_VOICE_001', '', '0', '2', '2');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('212', '2', '105', 'Yes? Do you need something?', 'LOGO_VOICE_002', '', '0', '2', '2');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('213', '2', '106', 'Hm? Was that my head?', 'LOGO_VOICE_003', '', '0', '2', '2');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('214', '2', '101', 'Good to see you, manager.', 'LOGO_VOICE_001', '', '0', '2', '2');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('221', '3', '100', 'Oh, manager! I was waiting for you.', 'LOGO_VOICE_001', '', '0', '2', '3');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('222', '3', '105', 'Eek! You surprised me!', 'LOGO_VOICE_002', '', '0', '2', '3');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('223', '3', '106', 'Ehehe, that feels nice.', 'LOGO_VOICE_003', '', '0', '2', '3');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('224', '3', '101', 'Oh, manager! I was waiting for you.', 'LOGO_VOICE_001', '', '0', '2', '3');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('231', '4', '100', 'Manager, shall we start today too?', 'LOGO_VOICE_001', '', '0', '2', '4');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('232', '4', '105', 'Yes, yes, I am right here.', 'LOGO_VOICE_002', '', '0', '2', '4');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('233', '4', '106', 'My hair will get messy!', 'LOGO_VOICE_003', '', '0', '2', '4');
INSERT INTO m_voice (voice_id, chara_profile_id, play_type, message, cue_name, file_name, trust, grouping_element, display_chara_profile_id) VALUES ('234', '4', '101', 'Manager, shall we start today too?', 'LOGO_VOICE_001', '', '0', '2', '4');

-- m_message / m_config of Home: news topics, the review dialog (INSERT OR IGNORE: another data file may give the same key)
INSERT OR IGNORE INTO m_message (key, message) VALUES ('INFO_VIEW_BTN', 'More');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('INFO_TITLE_IMPORTANT', 'Important');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('INFO_TITLE_MAINTENANCE', 'Maintenance');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('INFO_TITLE_EVENT', 'Event');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('INFO_TITLE_BUG_FIX', 'Fix');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('REVIEW_INDUCTION_TEXT', 'Enjoying the game? Please write a review!');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('REVIEW_INDUCTION_TEXT_RECEIVED', 'Thank you for your review!');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('REVIEW_REVIE_DONE', 'Write a review');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('REVIEW_NEXT_TO_STORE', 'Go to {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('REVIEW_REVIE_CANCLE', 'Not now');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('REVIEW_REVIEW_NAVIGATION', 'You can write a review any time from the options.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('REVIEW_REVIEW_CLOSE', 'Close');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('STORE_ANDROID_URL_REVIEW', 'https://store.example/app/review', 'https://store.example/app/review', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('REVIEW_INDUCTION_REWARD_TEXT', 'Review the game on {0} and receive {1}.', 'Review the game on {0} and receive {1}.', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('REVIEW_INDUCTION_REWARD_TEXT_RECEIVED', 'The review reward has been received.', 'The review reward has been received.', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('REVIEW_ITEM_DATA', '[{"item_type":2,"item_id":0,"item_quantity":50}]', '[{"item_type":2,"item_id":0,"item_quantity":50}]', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MODEL_CODE_BONUS_ITEM_DATA', '[{"item_type":2,"item_id":0,"item_quantity":50}]', '[{"item_type":2,"item_id":0,"item_quantity":50}]', '2000-01-01 00:00:00', '2099-12-31 23:59:59');

-- m_user_step (feature steps); step 1 is open from the start
INSERT INTO m_user_step (step_id, comment, open_functions, modal_type, self_unlock_id, other_unlock_id, increment_number, story_functions, part_id) VALUES ('1', 'start', '', '0', '0', '0', '1', '', '0');

-- m_user_rank: exp = total exp needed for the rank; life_max = stamina maximum
INSERT INTO m_user_rank (rank, exp, friend_max, life_max) VALUES ('1', '0', '10', '20');
INSERT INTO m_user_rank (rank, exp, friend_max, life_max) VALUES ('2', '50', '11', '21');
INSERT INTO m_user_rank (rank, exp, friend_max, life_max) VALUES ('3', '150', '12', '22');
INSERT INTO m_user_rank (rank, exp, friend_max, life_max) VALUES ('4', '300', '13', '23');
INSERT INTO m_user_rank (rank, exp, friend_max, life_max) VALUES ('5', '500', '14', '24');
INSERT INTO m_user_rank (rank, exp, friend_max, life_max) VALUES ('6', '800', '15', '25');
INSERT INTO m_user_rank (rank, exp, friend_max, life_max) VALUES ('7', '1200', '16', '26');
INSERT INTO m_user_rank (rank, exp, friend_max, life_max) VALUES ('8', '1700', '17', '27');
INSERT INTO m_user_rank (rank, exp, friend_max, life_max) VALUES ('9', '2300', '18', '28');
INSERT INTO m_user_rank (rank, exp, friend_max, life_max) VALUES ('10', '3000', '19', '29');

-- teams, profiles, actors, rarities, styles, skills and cards the start flow shows
INSERT INTO m_team (team_id, name, sort_no, growthboard_display_flg, display_start_date, profile_gallery_display_flg, profile_gallery_open_date) VALUES ('1', 'Rabbit', '1', '1', '2000-01-01 00:00:00', '1', '2000-01-01 00:00:00');
INSERT INTO m_chara_profile (chara_profile_id, chara_type, name, first_name, family_name, age, birthday, team_id, hometown, height, weight, blood_type, shoe_size, profile_text, favorite_color, symbol_id, general_param, voice_actor, profile_gallery_condition_id, image_color) VALUES ('1', '1', 'Mio', 'Mio', 'Amano', '16', '04/01', '1', 'Tokyo', '158', '45', 'A', '23', 'Mio loves to sing.', 'pink', '1', '', '-', '0', '{"main":{"r":255,"g":255,"b":255}}');
INSERT INTO m_chara_actor (chara_actor_id, chara_actor_name, name_plate_id, chara_type, chara_profile_id) VALUES ('1', 'Mio', '1', '1', '1');
INSERT INTO m_chara_profile (chara_profile_id, chara_type, name, first_name, family_name, age, birthday, team_id, hometown, height, weight, blood_type, shoe_size, profile_text, favorite_color, symbol_id, general_param, voice_actor, profile_gallery_condition_id, image_color) VALUES ('2', '1', 'Rin', 'Rin', 'Kaga', '16', '04/01', '1', 'Tokyo', '158', '45', 'A', '23', 'Rin loves to sing.', 'pink', '1', '', '-', '0', '{"main":{"r":255,"g":255,"b":255}}');
INSERT INTO m_chara_actor (chara_actor_id, chara_actor_name, name_plate_id, chara_type, chara_profile_id) VALUES ('2', 'Rin', '2', '2', '2');
INSERT INTO m_chara_profile (chara_profile_id, chara_type, name, first_name, family_name, age, birthday, team_id, hometown, height, weight, blood_type, shoe_size, profile_text, favorite_color, symbol_id, general_param, voice_actor, profile_gallery_condition_id, image_color) VALUES ('3', '1', 'Sora', 'Sora', 'Tsuki', '16', '04/01', '1', 'Tokyo', '158', '45', 'A', '23', 'Sora loves to sing.', 'pink', '1', '', '-', '0', '{"main":{"r":255,"g":255,"b":255}}');
INSERT INTO m_chara_actor (chara_actor_id, chara_actor_name, name_plate_id, chara_type, chara_profile_id) VALUES ('3', 'Sora', '3', '2', '3');
INSERT INTO m_chara_profile (chara_profile_id, chara_type, name, first_name, family_name, age, birthday, team_id, hometown, height, weight, blood_type, shoe_size, profile_text, favorite_color, symbol_id, general_param, voice_actor, profile_gallery_condition_id, image_color) VALUES ('4', '1', 'Hana', 'Hana', 'Mori', '16', '04/01', '1', 'Tokyo', '158', '45', 'A', '23', 'Hana loves to sing.', 'pink', '1', '', '-', '0', '{"main":{"r":255,"g":255,"b":255}}');
INSERT INTO m_chara_actor (chara_actor_id, chara_actor_name, name_plate_id, chara_type, chara_profile_id) VALUES ('4', 'Hana', '4', '2', '4');
INSERT INTO m_chara_rare (rare_id, rare_value, rare_center_skill_exp, rare_appeal_skill_exp, max_over_limit_count, rare_price, rare_exp, rare_exp_add_value, rare_exp_material_price, overlimit_price, name, normal_scout_point, max_lv_scout_point) VALUES ('1', '1', '0', '0', '4', '100', '100', '0', '0', '1000', 'N', '0', '0');
INSERT INTO m_chara_rare (rare_id, rare_value, rare_center_skill_exp, rare_appeal_skill_exp, max_over_limit_count, rare_price, rare_exp, rare_exp_add_value, rare_exp_material_price, overlimit_price, name, normal_scout_point, max_lv_scout_point) VALUES ('2', '2', '0', '0', '4', '100', '100', '0', '0', '2000', 'R', '0', '0');
INSERT INTO m_chara_rare (rare_id, rare_value, rare_center_skill_exp, rare_appeal_skill_exp, max_over_limit_count, rare_price, rare_exp, rare_exp_add_value, rare_exp_material_price, overlimit_price, name, normal_scout_point, max_lv_scout_point) VALUES ('3', '3', '0', '0', '4', '100', '100', '0', '0', '5000', 'SR', '0', '0');
INSERT INTO m_chara_rare (rare_id, rare_value, rare_center_skill_exp, rare_appeal_skill_exp, max_over_limit_count, rare_price, rare_exp, rare_exp_add_value, rare_exp_material_price, overlimit_price, name, normal_scout_point, max_lv_scout_point) VALUES ('4', '4', '0', '0', '4', '100', '100', '0', '0', '10000', 'UR', '0', '0');
INSERT INTO m_skill (id, skill_id, lv, exp, name, live_comment, comment, skill_type, sort_type, next_skill_id, active_kind, active_param, active_ratio, finish_kind, finish_param, effect_kind, effect_param) VALUES ('1', '1', '1', '0', 'Cheer', 'Score up', 'Raises the score a little.', '1', '1', '0', '3', '10', '3000', '1', '5', '32', '10');
INSERT INTO m_skill (id, skill_id, lv, exp, name, live_comment, comment, skill_type, sort_type, next_skill_id, active_kind, active_param, active_ratio, finish_kind, finish_param, effect_kind, effect_param) VALUES ('2', '2', '1', '0', 'Leader', 'Appeal up', 'Raises appeal of the team.', '2', '1', '0', '0', '0', '0', '0', '0', '10', '5');
INSERT INTO m_chara_style (chara_style_id, scenario_type, avatar_item_id, animation_type, max_arousal_count, arousal_status_up_value, arousal_price, ur_evolution_material, max_ur_arousal_count, arousal_ur_status_up_value, arousal_ur_price, chara_filter_ids, arousal_data_1, arousal_data_2, arousal_data_3, arousal_data_4, arousal_data_5, arousal_data_6, arousal_data_7, arousal_data_8, arousal_data_9, arousal_ur_data_1, arousal_ur_data_2, arousal_ur_data_3, arousal_ur_data_4, arousal_ur_data_5, arousal_ur_data_6, arousal_ur_data_7, arousal_ur_data_8, arousal_ur_data_9, arousal_ur_data_10) VALUES ('1001', '3', '0', '1', '0', '0', '0', '', '0', '0', '0', '1', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '');
INSERT INTO m_chara (chara_id, chara_profile_id, chara_style_id, rare_id, name, team_id, label_id, production_id, main_attribute_id, tag1, tag2, tag3, max_lv, max_exp, growth_type, gacha_text, start_attribute_red_value, max_attribute_red_value, start_attribute_green_value, max_attribute_green_value, start_attribute_blue_value, max_attribute_blue_value, center_skill_id, appeal_skill_id, sale_price, powerup_exp, powerup_material_price, powerup_skill_exp, overlimit_chara_id, arousal_material_item_id1, arousal_material_item_id2, arousal_material_item_id3, material_storage_flg, additional_secret_flg, chara_gallery_open_date, additional_gacha_brooch, voice_ids, gacha_voice_ids) VALUES ('1001', '1', '1001', '2', 'Mio (R)', '1', '1', '1', '3', '', '', '', '60', '10000', '1', 'Nice to meet you!', '200', '800', '181', '760', '162', '720', '2', '1', '200', '200', '100', '10', '-1', '0', '0', '0', '0', '0', '2000-01-01 00:00:00', '', '101', '101');
INSERT INTO m_chara_style (chara_style_id, scenario_type, avatar_item_id, animation_type, max_arousal_count, arousal_status_up_value, arousal_price, ur_evolution_material, max_ur_arousal_count, arousal_ur_status_up_value, arousal_ur_price, chara_filter_ids, arousal_data_1, arousal_data_2, arousal_data_3, arousal_data_4, arousal_data_5, arousal_data_6, arousal_data_7, arousal_data_8, arousal_data_9, arousal_ur_data_1, arousal_ur_data_2, arousal_ur_data_3, arousal_ur_data_4, arousal_ur_data_5, arousal_ur_data_6, arousal_ur_data_7, arousal_ur_data_8, arousal_ur_data_9, arousal_ur_data_10) VALUES ('1002', '1', '102', '1', '0', '0', '0', '', '0', '0', '0', '2', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '');
INSERT INTO m_chara (chara_id, chara_profile_id, chara_style_id, rare_id, name, team_id, label_id, production_id, main_attribute_id, tag1, tag2, tag3, max_lv, max_exp, growth_type, gacha_text, start_attribute_red_value, max_attribute_red_value, start_attribute_green_value, max_attribute_green_value, start_attribute_blue_value, max_attribute_blue_value, center_skill_id, appeal_skill_id, sale_price, powerup_exp, powerup_material_price, powerup_skill_exp, overlimit_chara_id, arousal_material_item_id1, arousal_material_item_id2, arousal_material_item_id3, material_storage_flg, additional_secret_flg, chara_gallery_open_date, additional_gacha_brooch, voice_ids, gacha_voice_ids) VALUES ('1002', '2', '1002', '2', 'Rin (R)', '1', '1', '1', '1', '', '', '', '60', '10000', '1', 'Nice to meet you!', '201', '800', '182', '760', '160', '720', '2', '1', '200', '200', '100', '10', '-1', '0', '0', '0', '0', '0', '2000-01-01 00:00:00', '', '101', '101');
INSERT INTO m_chara_style (chara_style_id, scenario_type, avatar_item_id, animation_type, max_arousal_count, arousal_status_up_value, arousal_price, ur_evolution_material, max_ur_arousal_count, arousal_ur_status_up_value, arousal_ur_price, chara_filter_ids, arousal_data_1, arousal_data_2, arousal_data_3, arousal_data_4, arousal_data_5, arousal_data_6, arousal_data_7, arousal_data_8, arousal_data_9, arousal_ur_data_1, arousal_ur_data_2, arousal_ur_data_3, arousal_ur_data_4, arousal_ur_data_5, arousal_ur_data_6, arousal_ur_data_7, arousal_ur_data_8, arousal_ur_data_9, arousal_ur_data_10) VALUES ('1003', '1', '0', '1', '0', '0', '0', '', '0', '0', '0', '3', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '');
INSERT INTO m_chara (chara_id, chara_profile_id, chara_style_id, rare_id, name, team_id, label_id, production_id, main_attribute_id, tag1, tag2, tag3, max_lv, max_exp, growth_type, gacha_text, start_attribute_red_value, max_attribute_red_value, start_attribute_green_value, max_attribute_green_value, start_attribute_blue_value, max_attribute_blue_value, center_skill_id, appeal_skill_id, sale_price, powerup_exp, powerup_material_price, powerup_skill_exp, overlimit_chara_id, arousal_material_item_id1, arousal_material_item_id2, arousal_material_item_id3, material_storage_flg, additional_secret_flg, chara_gallery_open_date, additional_gacha_brooch, voice_ids, gacha_voice_ids) VALUES ('1003', '3', '1003', '3', 'Sora (SR)', '1', '1', '1', '2', '', '', '', '70', '10000', '1', 'Nice to meet you!', '302', '1200', '273', '1140', '241', '1080', '2', '1', '300', '300', '100', '10', '-1', '0', '0', '0', '0', '0', '2000-01-01 00:00:00', '', '101', '101');
INSERT INTO m_chara_style (chara_style_id, scenario_type, avatar_item_id, animation_type, max_arousal_count, arousal_status_up_value, arousal_price, ur_evolution_material, max_ur_arousal_count, arousal_ur_status_up_value, arousal_ur_price, chara_filter_ids, arousal_data_1, arousal_data_2, arousal_data_3, arousal_data_4, arousal_data_5, arousal_data_6, arousal_data_7, arousal_data_8, arousal_data_9, arousal_ur_data_1, arousal_ur_data_2, arousal_ur_data_3, arousal_ur_data_4, arousal_ur_data_5, arousal_ur_data_6, arousal_ur_data_7, arousal_ur_data_8, arousal_ur_data_9, arousal_ur_data_10) VALUES ('1004', '1', '0', '1', '0', '0', '0', '', '0', '0', '0', '4', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '');
INSERT INTO m_chara (chara_id, chara_profile_id, chara_style_id, rare_id, name, team_id, label_id, production_id, main_attribute_id, tag1, tag2, tag3, max_lv, max_exp, growth_type, gacha_text, start_attribute_red_value, max_attribute_red_value, start_attribute_green_value, max_attribute_green_value, start_attribute_blue_value, max_attribute_blue_value, center_skill_id, appeal_skill_id, sale_price, powerup_exp, powerup_material_price, powerup_skill_exp, overlimit_chara_id, arousal_material_item_id1, arousal_material_item_id2, arousal_material_item_id3, material_storage_flg, additional_secret_flg, chara_gallery_open_date, additional_gacha_brooch, voice_ids, gacha_voice_ids) VALUES ('1004', '4', '1004', '3', 'Hana (SR)', '1', '1', '1', '3', '', '', '', '70', '10000', '1', 'Nice to meet you!', '303', '1200', '274', '1140', '242', '1080', '2', '1', '300', '300', '100', '10', '-1', '0', '0', '0', '0', '0', '2000-01-01 00:00:00', '', '101', '101');
INSERT INTO m_chara_style (chara_style_id, scenario_type, avatar_item_id, animation_type, max_arousal_count, arousal_status_up_value, arousal_price, ur_evolution_material, max_ur_arousal_count, arousal_ur_status_up_value, arousal_ur_price, chara_filter_ids, arousal_data_1, arousal_data_2, arousal_data_3, arousal_data_4, arousal_data_5, arousal_data_6, arousal_data_7, arousal_data_8, arousal_data_9, arousal_ur_data_1, arousal_ur_data_2, arousal_ur_data_3, arousal_ur_data_4, arousal_ur_data_5, arousal_ur_data_6, arousal_ur_data_7, arousal_ur_data_8, arousal_ur_data_9, arousal_ur_data_10) VALUES ('1005', '1', '0', '1', '0', '0', '0', '', '0', '0', '0', '1', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '');
INSERT INTO m_chara (chara_id, chara_profile_id, chara_style_id, rare_id, name, team_id, label_id, production_id, main_attribute_id, tag1, tag2, tag3, max_lv, max_exp, growth_type, gacha_text, start_attribute_red_value, max_attribute_red_value, start_attribute_green_value, max_attribute_green_value, start_attribute_blue_value, max_attribute_blue_value, center_skill_id, appeal_skill_id, sale_price, powerup_exp, powerup_material_price, powerup_skill_exp, overlimit_chara_id, arousal_material_item_id1, arousal_material_item_id2, arousal_material_item_id3, material_storage_flg, additional_secret_flg, chara_gallery_open_date, additional_gacha_brooch, voice_ids, gacha_voice_ids) VALUES ('1005', '1', '1005', '3', 'Mio (SR)', '1', '1', '1', '1', '', '', '', '70', '10000', '1', 'Nice to meet you!', '304', '1200', '270', '1140', '240', '1080', '2', '1', '300', '300', '100', '10', '-1', '0', '0', '0', '0', '0', '2000-01-01 00:00:00', '', '101', '101');
INSERT INTO m_chara_style (chara_style_id, scenario_type, avatar_item_id, animation_type, max_arousal_count, arousal_status_up_value, arousal_price, ur_evolution_material, max_ur_arousal_count, arousal_ur_status_up_value, arousal_ur_price, chara_filter_ids, arousal_data_1, arousal_data_2, arousal_data_3, arousal_data_4, arousal_data_5, arousal_data_6, arousal_data_7, arousal_data_8, arousal_data_9, arousal_ur_data_1, arousal_ur_data_2, arousal_ur_data_3, arousal_ur_data_4, arousal_ur_data_5, arousal_ur_data_6, arousal_ur_data_7, arousal_ur_data_8, arousal_ur_data_9, arousal_ur_data_10) VALUES ('1006', '1', '0', '1', '0', '0', '0', '', '0', '0', '0', '2', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '');
INSERT INTO m_chara (chara_id, chara_profile_id, chara_style_id, rare_id, name, team_id, label_id, production_id, main_attribute_id, tag1, tag2, tag3, max_lv, max_exp, growth_type, gacha_text, start_attribute_red_value, max_attribute_red_value, start_attribute_green_value, max_attribute_green_value, start_attribute_blue_value, max_attribute_blue_value, center_skill_id, appeal_skill_id, sale_price, powerup_exp, powerup_material_price, powerup_skill_exp, overlimit_chara_id, arousal_material_item_id1, arousal_material_item_id2, arousal_material_item_id3, material_storage_flg, additional_secret_flg, chara_gallery_open_date, additional_gacha_brooch, voice_ids, gacha_voice_ids) VALUES ('1006', '2', '1006', '3', 'Rin (SR)', '1', '1', '1', '2', '', '', '', '70', '10000', '1', 'Nice to meet you!', '305', '1200', '271', '1140', '241', '1080', '2', '1', '300', '300', '100', '10', '-1', '0', '0', '0', '0', '0', '2000-01-01 00:00:00', '', '101', '101');

-- the tutorial live: one music, one stage group and one stage. The stage is also a row of m_stage: after
-- tutorial/stage/start TutorialLivePreTalkingPanelController takes it from m_stage (GetMstStageDataOne) and its
-- group from m_tutorial_stage_group, so the group id (901) is not one of m_stage_group's, which keeps the
-- tutorial stage out of song select. It plays EASY's chart (score 1, difficulty 1) with the tutorial's own deck
-- (MusicInterface.CreateTutorialDeck: five cards and a supporter), whose all-PERFECT live scores 3,223: grade_* are
-- EASY's shares of it (82/73/58/36/15 %, master_data_live.sql).
INSERT INTO m_music (music_id, name, record_jacket, file_path, team_id, label_id, production_id) VALUES ('1', 'First Step', '1', 'music_0001', '1', '1', '1');
INSERT INTO m_tutorial_stage_group (stage_group_id, name, music_id, music_score_id, record_jacket, fever_movie_id, rare_fever_movie_id, red_marker_rate, blue_marker_rate, green_marker_rate, background_id, sort_no, category_ids) VALUES ('901', 'First Step', '1', '1', '1', '0', '0', '34', '33', '33', '1', '1', '0');
INSERT INTO m_tutorial_stage (friend_gacha_pt, guest_gacha_pt, stage_id, stage_group_id, difficulty_label, difficulty_id, fever_score, fever_combo, rare_fever_score, rare_fever_combo, base_user_exp, base_chara_exp, base_game_coin, lost_hp, grade_ss, grade_s, grade_a, grade_b, grade_c, drop_grade_ss_item_id, drop_grade_s_item_id, drop_grade_a_item_id, drop_grade_b_item_id, drop_grade_c_item_id, drop_perfect_item_id, clear_item, self_unlock_id, other_unlock_id) VALUES ('', '', '1', '901', '1', '1', '1000', '30', '2000', '60', '60', '100', '500', '0', '2650', '2350', '1850', '1150', '500', '0', '0', '0', '0', '0', '0', '', '0', '0');
INSERT INTO m_stage (friend_gacha_pt, guest_gacha_pt, stage_id, stage_group_id, difficulty_label, difficulty_id, fever_score, fever_combo, rare_fever_score, rare_fever_combo, base_user_exp, base_chara_exp, base_game_coin, lost_hp, grade_ss, grade_s, grade_a, grade_b, grade_c, drop_grade_ss_item_id, drop_grade_s_item_id, drop_grade_a_item_id, drop_grade_b_item_id, drop_grade_c_item_id, drop_perfect_item_id, clear_item, self_unlock_id, other_unlock_id) VALUES ('', '', '1', '901', '1', '1', '1000', '30', '2000', '60', '60', '100', '500', '0', '2650', '2350', '1850', '1150', '500', '0', '0', '0', '0', '0', '0', '', '0', '0');

-- m_pins (MstPinsData): every user wears a pin (Cache.user.param.pinsId indexes m_pins unchecked in the live and
-- its result), so the server gives a new user pin 1, a pin without effect (effect_kind/effect_param_type 0 = NONE)
INSERT INTO m_pins (pins_id, name, comment, pins_challenge_id, effect_kind, effect_condition, effect_param, display_start_date, display_end_date, effect_param_type) VALUES ('1', 'First Pin', 'The pin every producer starts with.', '0', '0', '0', '0', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '0');

-- m_tutorial (MstTutorialData): the first-run chain. Step 1 is the name input (TitlePanelController);

-- then calibration, the tutorial live, the card gift and the finish; 100 (APP_DEFINE.TUTORIAL.LAST_STEP_ID) ends it.

-- page 100000 = PAGE_ID.TUTORIAL; panels 100001 calibration, 100002 pre-live, 100003 select, 100004 finish
INSERT INTO m_tutorial (step_id, next_step_id, page_id, panel_id, panel_params, available_page_id, comment, actor_id) VALUES ('1', '2', '0', '0', '', '', 'name input', '1');
INSERT INTO m_tutorial (step_id, next_step_id, page_id, panel_id, panel_params, available_page_id, comment, actor_id) VALUES ('2', '3', '100000', '100001', 'message=Let us set the timing first.', '', 'calibration', '1');
INSERT INTO m_tutorial (step_id, next_step_id, page_id, panel_id, panel_params, available_page_id, comment, actor_id) VALUES ('3', '4', '100000', '100002', 'message=Now try your first live!&stage_id=1&chara_ids=1001,1002,1003,1004,1005', '', 'tutorial live', '1');
INSERT INTO m_tutorial (step_id, next_step_id, page_id, panel_id, panel_params, available_page_id, comment, actor_id) VALUES ('4', '5', '100000', '100003', 'message=Choose one idol to join you.', '', 'card gift', '1');
INSERT INTO m_tutorial (step_id, next_step_id, page_id, panel_id, panel_params, available_page_id, comment, actor_id) VALUES ('5', '100', '100000', '100004', 'message=That is all. Enjoy!', '', 'finish', '1');
INSERT INTO m_tutorial (step_id, next_step_id, page_id, panel_id, panel_params, available_page_id, comment, actor_id) VALUES ('100', '100', '0', '0', '', '', 'end', '1');

-- m_login_bonus (monthly): day no -> reward (item_type = APP_DEFINE.DROP_TYPE: 2 free stones, 3 coins, 4 gacha pt)
INSERT INTO m_login_bonus_text (login_bonus_text_id, text, chara_actor_id) VALUES ('1', 'Welcome back!', '1');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":3,"item_id":0,"item_quantity":1000}]', '20261201', '202612', '1', '1', '1000', '0', '3');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":4,"item_id":0,"item_quantity":50}]', '20261202', '202612', '2', '1', '50', '0', '4');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":3,"item_id":0,"item_quantity":1500}]', '20261203', '202612', '3', '1', '1500', '0', '3');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":2,"item_id":0,"item_quantity":10}]', '20261204', '202612', '4', '1', '10', '0', '2');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":3,"item_id":0,"item_quantity":2000}]', '20261205', '202612', '5', '1', '2000', '0', '3');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":4,"item_id":0,"item_quantity":100}]', '20261206', '202612', '6', '1', '100', '0', '4');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":2,"item_id":0,"item_quantity":30}]', '20261207', '202612', '7', '1', '30', '0', '2');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":3,"item_id":0,"item_quantity":1000}]', '20270101', '202701', '1', '1', '1000', '0', '3');
-- the other login bonus kinds, all in January 2099 (the stand-in server's "clock" setting moves it there): the cycle
-- bonus takes the month's place (m_cycle_login_bonus yyyymm; its days in m_cycle_login_bonus_item, its chara row by
-- cycle_login_bonus_chara_id), a sub bonus (m_sub_login_bonus open window, one item a day by no; assets_bundle_id names
-- its dialog's bundle) and a special bonus on the 1st (m_sp_login_bonus open window, reward given with it)
INSERT INTO m_cycle_login_bonus (cycle_login_bonus_id, yyyymm, cycle_login_bonus_item_id, cycle_login_bonus_chara_id) VALUES ('1', '209901', '1', '1');
INSERT INTO m_cycle_login_bonus_chara (id, cycle_login_bonus_chara_id, chara_profile_id, chara_image, cue_name, text) VALUES ('1', '1', '1', 'login_chara_0001.png', '', 'A new year, a new stage!');
INSERT INTO m_cycle_login_bonus_item (id, cycle_login_bonus_item_id, no, item_data) VALUES ('1', '1', '1', '[{"item_type":3,"item_id":0,"item_quantity":2000}]');
INSERT INTO m_cycle_login_bonus_item (id, cycle_login_bonus_item_id, no, item_data) VALUES ('2', '1', '2', '[{"item_type":4,"item_id":0,"item_quantity":200}]');
INSERT INTO m_cycle_login_bonus_item (id, cycle_login_bonus_item_id, no, item_data) VALUES ('3', '1', '3', '[{"item_type":2,"item_id":0,"item_quantity":20}]');
INSERT INTO m_sub_login_bonus (sub_login_bonus_id, type, assets_bundle_id, open_date, close_date, mail_title, mail_content, description, outline_color) VALUES ('1', '0', '1', '2099-01-01 00:00:00', '2099-01-31 23:59:59', 'New year bonus', 'Your new year bonus.', 'Log in every day of the new year.', 'FFFFFF');
INSERT INTO m_sub_login_bonus_item (id, sub_login_bonus_id, no, grid_no, item_data) VALUES ('1', '1', '1', '1', '[{"item_type":4,"item_id":0,"item_quantity":10}]');
INSERT INTO m_sub_login_bonus_item (id, sub_login_bonus_id, no, grid_no, item_data) VALUES ('2', '1', '2', '2', '[{"item_type":4,"item_id":0,"item_quantity":20}]');
INSERT INTO m_sp_login_bonus (sp_login_bonus_id, asset_bundle_id, title, text, open_date, close_date, voice_flg, bgm_name, reward) VALUES ('1', '1', 'Happy new year!', 'Thank you for playing all year.', '2099-01-01 00:00:00', '2099-01-01 23:59:59', '0', '', '[{"item_type":2,"item_id":0,"item_quantity":100}]');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":4,"item_id":0,"item_quantity":50}]', '20270102', '202701', '2', '1', '50', '0', '4');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":3,"item_id":0,"item_quantity":1500}]', '20270103', '202701', '3', '1', '1500', '0', '3');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":2,"item_id":0,"item_quantity":10}]', '20270104', '202701', '4', '1', '10', '0', '2');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":3,"item_id":0,"item_quantity":2000}]', '20270105', '202701', '5', '1', '2000', '0', '3');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":4,"item_id":0,"item_quantity":100}]', '20270106', '202701', '6', '1', '100', '0', '4');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":2,"item_id":0,"item_quantity":30}]', '20270107', '202701', '7', '1', '30', '0', '2');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":3,"item_id":0,"item_quantity":1000}]', '20270201', '202702', '1', '1', '1000', '0', '3');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":4,"item_id":0,"item_quantity":50}]', '20270202', '202702', '2', '1', '50', '0', '4');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":3,"item_id":0,"item_quantity":1500}]', '20270203', '202702', '3', '1', '1500', '0', '3');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":2,"item_id":0,"item_quantity":10}]', '20270204', '202702', '4', '1', '10', '0', '2');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":3,"item_id":0,"item_quantity":2000}]', '20270205', '202702', '5', '1', '2000', '0', '3');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":4,"item_id":0,"item_quantity":100}]', '20270206', '202702', '6', '1', '100', '0', '4');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":2,"item_id":0,"item_quantity":30}]', '20270207', '202702', '7', '1', '30', '0', '2');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":3,"item_id":0,"item_quantity":1000}]', '20270301', '202703', '1', '1', '1000', '0', '3');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":4,"item_id":0,"item_quantity":50}]', '20270302', '202703', '2', '1', '50', '0', '4');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":3,"item_id":0,"item_quantity":1500}]', '20270303', '202703', '3', '1', '1500', '0', '3');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":2,"item_id":0,"item_quantity":10}]', '20270304', '202703', '4', '1', '10', '0', '2');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":3,"item_id":0,"item_quantity":2000}]', '20270305', '202703', '5', '1', '2000', '0', '3');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":4,"item_id":0,"item_quantity":100}]', '20270306', '202703', '6', '1', '100', '0', '4');
INSERT INTO m_login_bonus (item_data, login_bonus_id, yyyymm, no, login_bonus_text_id, item_quantity, item_id, item_type) VALUES ('[{"item_type":2,"item_id":0,"item_quantity":30}]', '20270307', '202703', '7', '1', '30', '0', '2');

-- m_shop: stone packs (billing answers unpaid)
INSERT INTO m_shop (shop_id, os_type, platform_type, item_name, item_price_name, item_quantity_name, production_id, priority, start_date, end_date, image_id, max_bonus_count, item_data, bonus_item_data) VALUES ('1', '0', '2', '60 stones', '120', '60', 'rabbit.stone.60', '1', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '1', '0', '', '');
INSERT INTO m_shop (shop_id, os_type, platform_type, item_name, item_price_name, item_quantity_name, production_id, priority, start_date, end_date, image_id, max_bonus_count, item_data, bonus_item_data) VALUES ('2', '0', '2', '300 stones', '600', '300', 'rabbit.stone.300', '2', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '2', '0', '', '');

-- m_message: texts the screens of this area read through MST_MESSAGE getters that had no row
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USER_NAME', '{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USER_RANK', 'Rank {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USER_CURRENT_EXP', 'Exp {0:#,0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USER_NEXT_EXP', 'Next rank in {0:#,0} exp');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USER_MAX_LEVEL_TEXT', 'Max rank');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GO_TO_NOMAL_LIVE', 'Go to lives');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CLOSE', 'Close');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('COMMON_OPEN_LIMIT', 'Open until {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_BEFORE_DATE_DAY', '{0} days ago');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_BEFORE_DATE_HOUR', '{0} hours ago');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_BEFORE_DATE_MINNTE', '{0} minutes ago');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_BEFORE_DATE_SECOND', '{0} seconds ago');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RESOURCE_DOWNLOAD_MESSAGE', 'Download the game data ({0})?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RESOURCE_DOWNLOAD_BUTTON', 'Download');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RESOURCE_REBOOT_MESSAGE', 'The data could not be read. Restart the game?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TERMS_PRIVACY_POLICY_MODAL_MESSAGE', 'Please read and agree to the Terms of Use and the Privacy Policy.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LOGIN_BONUS_ATENTION', 'Rewards are sent to your gift box.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MANAGER_CAREER_TITLE', 'Manager career');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LOGIN_DATE_UNIT', 'Day {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CYCLE_LOGIN_BONUS_ATENTION', 'Rewards are sent to your gift box.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USER_DECK_NAME', 'Tutorial deck');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CALIBRATION_MESSAGE', 'First, let''s match the timing of the notes to your device.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TUNING_START', 'Tap in time with the notes to set the timing.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TUNING_END', 'The timing is set.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_PRE_TALK_1', 'Next is your first live!');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_PRE_TALK_2', 'Tap the notes when they reach the circles.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_GIVE_UP', 'You gave up the live. Shall we try again?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_RETRY', 'Let''s try the live once more!');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('REOPEN_LIVE', 'Play again');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NEXT_TO_TUNING', 'Set timing');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USER_LAST_NAME_EXSAMPLE', 'e.g. Usagi');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_HOME_TOP', 'Home');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_TUTORIAL_CHARA_DETAIL', 'Member');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_TUTORIAL_CHAPTER_SELECT', 'Story');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_TUTORIAL_STORY_SELECT', 'Story');
