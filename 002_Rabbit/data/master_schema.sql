-- Master database schema (master.db), written from the game's own readers:
-- MasterDataPack maps each table to the Mst*Data class that reads its rows; the columns are the
-- ones those constructors (and their base classes) read by name. AppSqlite.GetAllRecords reads
-- every cell as a string and nests rows by the primary key, so every table needs one; its
-- PRAGMA table_info reader takes only the column with pk = 1, so each key is a single column
-- (tables whose rows have no id of their own get an id column that only keys the row).
-- Schema only, no rows.

-- MasterSqlite.Version: GetAllRecords("m_version")["MASTER"]["version"]
CREATE TABLE m_version (
	type TEXT NOT NULL,
	version TEXT,
	PRIMARY KEY (type)
);

-- MST_CONFING (MasterDataPack.mstConfig, keyed by key)
CREATE TABLE m_config (
	key TEXT NOT NULL,
	config_value TEXT,
	custom_value TEXT,
	open_date TEXT,
	close_date TEXT,
	PRIMARY KEY (key)
);

-- MST_MESSAGE / MESSAGE_DEFINE (MasterDataPack.mMessage, keyed by key)
CREATE TABLE m_message (
	key TEXT NOT NULL,
	message TEXT,
	PRIMARY KEY (key)
);

-- MasterDataPack.GetSkillTypeData: skill filter labels (sort_type -> name) per skill_type
CREATE TABLE m_skill_sort_type (
	id TEXT NOT NULL,
	skill_type TEXT,
	sort_type TEXT,
	name TEXT,
	sort_no TEXT,
	PRIMARY KEY (id)
);

-- MstAvatarAttribute
CREATE TABLE m_avatar_attribute (
	attribute_id TEXT NOT NULL,
	name TEXT,
	PRIMARY KEY (attribute_id)
);

-- MstAvatarExchange
CREATE TABLE m_avatar_exchange (
	exchange_id TEXT NOT NULL,
	avatar_item_id TEXT,
	name TEXT,
	description TEXT,
	category TEXT,
	price_item_type TEXT,
	price TEXT,
	limit_type TEXT,
	limit_count TEXT,
	promotion_type TEXT,
	open_date TEXT,
	close_date TEXT,
	PRIMARY KEY (exchange_id)
);

-- MstAvatarItem
CREATE TABLE m_avatar_item (
	avatar_item_id TEXT NOT NULL,
	category TEXT,
	position_group TEXT,
	slave_number TEXT,
	motion_flg TEXT,
	rare TEXT,
	chara_profile_id TEXT,
	costume_id TEXT,
	name TEXT,
	description TEXT,
	max_lv TEXT,
	max_exp TEXT,
	pool_exp TEXT,
	allow_direction TEXT,
	attribute_value TEXT,
	sell_price TEXT,
	self_unlock_id TEXT,
	attribute_list TEXT,
	release_date TEXT,
	PRIMARY KEY (avatar_item_id)
);

-- MstAvatarMessage
CREATE TABLE m_avatar_message (
	message_id TEXT NOT NULL,
	avatar_item_id TEXT,
	text TEXT,
	PRIMARY KEY (message_id)
);

-- MstAvatarMotion
CREATE TABLE m_avatar_motion (
	motion_id TEXT NOT NULL,
	name TEXT,
	description TEXT,
	file_name TEXT,
	effect_resource_id TEXT,
	motion_category TEXT,
	situation TEXT,
	PRIMARY KEY (motion_id)
);

-- MstAvatarSkill
CREATE TABLE m_avatar_skill (
	skill_id TEXT NOT NULL,
	avatar_item_id TEXT,
	name TEXT,
	description TEXT,
	avatar_lv TEXT,
	PRIMARY KEY (skill_id)
);

-- MstAvatarUnlock
CREATE TABLE m_avatar_unlock (
	avatar_unlock_id TEXT NOT NULL,
	avatar_item_id TEXT,
	unlock_lv TEXT,
	avatar_motion_id TEXT,
	motion_id TEXT,
	bonus_item TEXT,
	PRIMARY KEY (avatar_unlock_id)
);

-- MstAvatarSampleData
CREATE TABLE m_avatar_sample (
	sample_id TEXT NOT NULL,
	name TEXT,
	open_date TEXT,
	close_date TEXT,
	name_color TEXT,
	date_color TEXT,
	backface_color TEXT,
	PRIMARY KEY (sample_id)
);

-- MstBackgroundData
CREATE TABLE m_background (
	background_id TEXT NOT NULL,
	name TEXT,
	description TEXT,
	display_start_date TEXT,
	display_end_date TEXT,
	background_type TEXT,
	background_group_id TEXT,
	had_flg TEXT,
	sort_no TEXT,
	PRIMARY KEY (background_id)
);

-- MstBroochData
CREATE TABLE m_brooch (
	brooch_id TEXT NOT NULL,
	name TEXT,
	comment TEXT,
	brooch_skill_id TEXT,
	brooch_passive_skill_id TEXT,
	can_equip_duplicate TEXT,
	PRIMARY KEY (brooch_id)
);

-- MstBroochSkillData
CREATE TABLE m_brooch_skill (
	brooch_skill_id TEXT NOT NULL,
	detail_comment TEXT,
	PRIMARY KEY (brooch_skill_id)
);

-- MstBroochPassiveSkillData
CREATE TABLE m_brooch_passive_skill (
	id TEXT NOT NULL,
	brooch_passive_skill_id TEXT,
	lv TEXT,
	exp TEXT,
	name TEXT,
	comment TEXT,
	detail_comment TEXT,
	live_comment TEXT,
	skill_condition_id TEXT,
	passive_effect_id TEXT,
	max_effect_count TEXT,
	PRIMARY KEY (id)
);

-- MstSkillConditionData
CREATE TABLE m_skill_condition (
	id TEXT NOT NULL,
	skill_condition_id TEXT,
	need_chara_profile_id TEXT,
	need_chara_attribute_id TEXT,
	PRIMARY KEY (id)
);

-- MstPassiveEffectData
CREATE TABLE m_passive_effect (
	passive_effect_id TEXT NOT NULL,
	unit_up_status_shout TEXT,
	unit_up_status_beat TEXT,
	unit_up_status_melody TEXT,
	PRIMARY KEY (passive_effect_id)
);

-- MstCharaData
CREATE TABLE m_chara (
	chara_id TEXT NOT NULL,
	chara_profile_id TEXT,
	chara_style_id TEXT,
	rare_id TEXT,
	name TEXT,
	team_id TEXT,
	label_id TEXT,
	production_id TEXT,
	main_attribute_id TEXT,
	tag1 TEXT,
	tag2 TEXT,
	tag3 TEXT,
	max_lv TEXT,
	max_exp TEXT,
	growth_type TEXT,
	gacha_text TEXT,
	start_attribute_red_value TEXT,
	max_attribute_red_value TEXT,
	start_attribute_green_value TEXT,
	max_attribute_green_value TEXT,
	start_attribute_blue_value TEXT,
	max_attribute_blue_value TEXT,
	center_skill_id TEXT,
	appeal_skill_id TEXT,
	sale_price TEXT,
	powerup_exp TEXT,
	powerup_material_price TEXT,
	powerup_skill_exp TEXT,
	overlimit_chara_id TEXT,
	arousal_material_item_id1 TEXT,
	arousal_material_item_id2 TEXT,
	arousal_material_item_id3 TEXT,
	material_storage_flg TEXT,
	additional_secret_flg TEXT,
	chara_gallery_open_date TEXT,
	additional_gacha_brooch TEXT,
	voice_ids TEXT,
	gacha_voice_ids TEXT,
	PRIMARY KEY (chara_id)
);

-- MstCharaActorData
CREATE TABLE m_chara_actor (
	chara_actor_id TEXT NOT NULL,
	chara_actor_name TEXT,
	name_plate_id TEXT,
	chara_type TEXT,
	chara_profile_id TEXT,
	PRIMARY KEY (chara_actor_id)
);

-- MstCharaProfileData
CREATE TABLE m_chara_profile (
	chara_profile_id TEXT NOT NULL,
	chara_type TEXT,
	name TEXT,
	first_name TEXT,
	family_name TEXT,
	age TEXT,
	birthday TEXT,
	team_id TEXT,
	hometown TEXT,
	height TEXT,
	weight TEXT,
	blood_type TEXT,
	shoe_size TEXT,
	profile_text TEXT,
	favorite_color TEXT,
	symbol_id TEXT,
	general_param TEXT,
	voice_actor TEXT,
	profile_gallery_condition_id TEXT,
	image_color TEXT,
	PRIMARY KEY (chara_profile_id)
);

-- MstCharaProfileCommentData
CREATE TABLE m_chara_profile_comment (
	profile_comment_id TEXT NOT NULL,
	profile_id TEXT,
	comment TEXT,
	PRIMARY KEY (profile_comment_id)
);

-- MstCharaRareData
CREATE TABLE m_chara_rare (
	rare_id TEXT NOT NULL,
	rare_value TEXT,
	rare_center_skill_exp TEXT,
	rare_appeal_skill_exp TEXT,
	max_over_limit_count TEXT,
	rare_price TEXT,
	rare_exp TEXT,
	rare_exp_add_value TEXT,
	rare_exp_material_price TEXT,
	overlimit_price TEXT,
	name TEXT,
	normal_scout_point TEXT,
	max_lv_scout_point TEXT,
	PRIMARY KEY (rare_id)
);

-- MstCharaStyleData
CREATE TABLE m_chara_style (
	chara_style_id TEXT NOT NULL,
	scenario_type TEXT,
	avatar_item_id TEXT,
	animation_type TEXT,
	max_arousal_count TEXT,
	arousal_status_up_value TEXT,
	arousal_price TEXT,
	ur_evolution_material TEXT,
	max_ur_arousal_count TEXT,
	arousal_ur_status_up_value TEXT,
	arousal_ur_price TEXT,
	chara_filter_ids TEXT,
	arousal_data_1 TEXT,
	arousal_data_2 TEXT,
	arousal_data_3 TEXT,
	arousal_data_4 TEXT,
	arousal_data_5 TEXT,
	arousal_data_6 TEXT,
	arousal_data_7 TEXT,
	arousal_data_8 TEXT,
	arousal_data_9 TEXT,
	arousal_ur_data_1 TEXT,
	arousal_ur_data_2 TEXT,
	arousal_ur_data_3 TEXT,
	arousal_ur_data_4 TEXT,
	arousal_ur_data_5 TEXT,
	arousal_ur_data_6 TEXT,
	arousal_ur_data_7 TEXT,
	arousal_ur_data_8 TEXT,
	arousal_ur_data_9 TEXT,
	arousal_ur_data_10 TEXT,
	PRIMARY KEY (chara_style_id)
);

-- MstCharaFilterData
CREATE TABLE m_chara_filter (
	chara_filter_id TEXT NOT NULL,
	name TEXT,
	sort_no TEXT,
	PRIMARY KEY (chara_filter_id)
);

-- MstCharaPositionData
CREATE TABLE m_chara_position (
	position_type TEXT NOT NULL,
	position_name TEXT,
	position_x TEXT,
	position_y TEXT,
	scale TEXT,
	PRIMARY KEY (position_type)
);

-- MstCharaFaceData
CREATE TABLE m_chara_face (
	id TEXT NOT NULL,
	chara_actor_id TEXT,
	face_type TEXT,
	eye_blink_flg TEXT,
	eye_blink_speed TEXT,
	eye_blink_interval TEXT,
	lip_sync_flg TEXT,
	lip_sync_speed TEXT,
	PRIMARY KEY (id)
);

-- MstCharaEpisodeData
CREATE TABLE m_chara_episode (
	episode_id TEXT NOT NULL,
	chara_style_id TEXT,
	episode_no TEXT,
	scene_episode_id TEXT,
	title TEXT,
	self_unlock_id TEXT,
	other_unlock_id TEXT,
	unlock_message TEXT,
	first_read_reward TEXT,
	PRIMARY KEY (episode_id)
);

-- MstCharaStoryData
CREATE TABLE m_chara_story (
	chara_story_id TEXT NOT NULL,
	chara_style_id TEXT,
	episode_no TEXT,
	scene_story_id TEXT,
	title TEXT,
	self_unlock_id TEXT,
	other_unlock_id TEXT,
	unlock_message TEXT,
	voice_flg TEXT,
	bg_image_name TEXT,
	first_read_reward TEXT,
	PRIMARY KEY (chara_story_id)
);

-- MstVoiceData
CREATE TABLE m_voice (
	voice_id TEXT NOT NULL,
	chara_profile_id TEXT,
	play_type TEXT,
	message TEXT,
	cue_name TEXT,
	file_name TEXT,
	trust TEXT,
	grouping_element TEXT,
	display_chara_profile_id TEXT,
	PRIMARY KEY (voice_id)
);

-- MstTitleData
CREATE TABLE m_title (
	id TEXT NOT NULL,
	display_step_id TEXT,
	normal_image_id TEXT,
	event_image_id TEXT,
	event_display_start_date TEXT,
	event_display_end_date TEXT,
	voice_ids TEXT,
	PRIMARY KEY (id)
);

-- MstItemData
CREATE TABLE m_item (
	item_id TEXT NOT NULL,
	item_type TEXT,
	name TEXT,
	comment TEXT,
	rare_value TEXT,
	PRIMARY KEY (item_id)
);

-- MstArousalItemData
CREATE TABLE m_arousal_item (
	item_id TEXT NOT NULL,
	name TEXT,
	comment TEXT,
	type TEXT,
	rare_value TEXT,
	chara_profile_id TEXT,
	PRIMARY KEY (item_id)
);

-- MstAssistItemData
CREATE TABLE m_assist_item (
	item_id TEXT NOT NULL,
	lost_coin TEXT,
	item_type TEXT,
	discount_ids TEXT,
	lost_coin_discount TEXT,
	discount_open_date TEXT,
	discount_close_date TEXT,
	id TEXT,
	skill_id TEXT,
	lv TEXT,
	exp TEXT,
	name TEXT,
	live_comment TEXT,
	comment TEXT,
	skill_type TEXT,
	sort_type TEXT,
	next_skill_id TEXT,
	active_kind TEXT,
	active_param TEXT,
	active_ratio TEXT,
	finish_kind TEXT,
	finish_param TEXT,
	effect_kind TEXT,
	effect_param TEXT,
	PRIMARY KEY (item_id)
);

-- MstCureItemData
CREATE TABLE m_cure_item (
	item_id TEXT NOT NULL,
	name TEXT,
	description TEXT,
	item_type TEXT,
	cure_type TEXT,
	cure_value TEXT,
	event_id TEXT,
	PRIMARY KEY (item_id)
);

-- MstOverLimitItemData
CREATE TABLE m_over_limit_item (
	item_id TEXT NOT NULL,
	name TEXT,
	comment TEXT,
	PRIMARY KEY (item_id)
);

-- MstPuddingItemData
CREATE TABLE m_pudding_item (
	item_id TEXT NOT NULL,
	rare_id TEXT,
	name TEXT,
	powerup_exp TEXT,
	powerup_material_price TEXT,
	powerup_skill_exp TEXT,
	main_attribute_id TEXT,
	sorting_order TEXT,
	description TEXT,
	PRIMARY KEY (item_id)
);

-- MstConvertItem
CREATE TABLE m_convert_item (
	convert_id TEXT NOT NULL,
	base_item_type TEXT,
	base_item_id TEXT,
	convert_item_type TEXT,
	convert_item_id TEXT,
	PRIMARY KEY (convert_id)
);

-- MstCatalogData
CREATE TABLE m_catalog (
	item_id TEXT NOT NULL,
	item_display_flg TEXT,
	item_data TEXT,
	PRIMARY KEY (item_id)
);

-- MstMultiCatalogItemData
CREATE TABLE m_multi_catalog_item (
	item_id TEXT NOT NULL,
	name TEXT,
	close_date TEXT,
	PRIMARY KEY (item_id)
);

-- MstMultiCatalogCharaData
CREATE TABLE m_multi_catalog_chara (
	multi_catalog_chara_id TEXT NOT NULL,
	name TEXT,
	item_id TEXT,
	chara_id TEXT,
	lv TEXT,
	secret_flg TEXT,
	additional_item TEXT,
	PRIMARY KEY (multi_catalog_chara_id)
);

-- MstPinsData
CREATE TABLE m_pins (
	pins_id TEXT NOT NULL,
	name TEXT,
	comment TEXT,
	pins_challenge_id TEXT,
	effect_kind TEXT,
	effect_condition TEXT,
	effect_param TEXT,
	display_start_date TEXT,
	display_end_date TEXT,
	effect_param_type TEXT,
	PRIMARY KEY (pins_id)
);

-- MstMusicData
CREATE TABLE m_music (
	music_id TEXT NOT NULL,
	name TEXT,
	record_jacket TEXT,
	file_path TEXT,
	team_id TEXT,
	label_id TEXT,
	production_id TEXT,
	PRIMARY KEY (music_id)
);

-- MstTeamData
CREATE TABLE m_team (
	team_id TEXT NOT NULL,
	name TEXT,
	sort_no TEXT,
	growthboard_display_flg TEXT,
	display_start_date TEXT,
	profile_gallery_display_flg TEXT,
	profile_gallery_open_date TEXT,
	PRIMARY KEY (team_id)
);

-- MstStageCategory
CREATE TABLE m_stage_category (
	category_id TEXT NOT NULL,
	name TEXT,
	sort TEXT,
	PRIMARY KEY (category_id)
);

-- MstStageGroupData
CREATE TABLE m_stage_group (
	stage_group_id TEXT NOT NULL,
	name TEXT,
	music_id TEXT,
	music_score_id TEXT,
	record_jacket TEXT,
	fever_movie_id TEXT,
	rare_fever_movie_id TEXT,
	red_marker_rate TEXT,
	blue_marker_rate TEXT,
	green_marker_rate TEXT,
	background_id TEXT,
	sort_no TEXT,
	category_ids TEXT,
	PRIMARY KEY (stage_group_id)
);

-- MstStageData
CREATE TABLE m_stage (
	friend_gacha_pt TEXT,
	guest_gacha_pt TEXT,
	stage_id TEXT NOT NULL,
	stage_group_id TEXT,
	difficulty_label TEXT,
	difficulty_id TEXT,
	fever_score TEXT,
	fever_combo TEXT,
	rare_fever_score TEXT,
	rare_fever_combo TEXT,
	base_user_exp TEXT,
	base_chara_exp TEXT,
	base_game_coin TEXT,
	lost_hp TEXT,
	grade_ss TEXT,
	grade_s TEXT,
	grade_a TEXT,
	grade_b TEXT,
	grade_c TEXT,
	drop_grade_ss_item_id TEXT,
	drop_grade_s_item_id TEXT,
	drop_grade_a_item_id TEXT,
	drop_grade_b_item_id TEXT,
	drop_grade_c_item_id TEXT,
	drop_perfect_item_id TEXT,
	clear_item TEXT,
	self_unlock_id TEXT,
	other_unlock_id TEXT,
	PRIMARY KEY (stage_id)
);

-- MstStageGroupData
CREATE TABLE m_tool_stage_group (
	stage_group_id TEXT NOT NULL,
	name TEXT,
	music_id TEXT,
	music_score_id TEXT,
	record_jacket TEXT,
	fever_movie_id TEXT,
	rare_fever_movie_id TEXT,
	red_marker_rate TEXT,
	blue_marker_rate TEXT,
	green_marker_rate TEXT,
	background_id TEXT,
	sort_no TEXT,
	category_ids TEXT,
	PRIMARY KEY (stage_group_id)
);

-- MstStageData
CREATE TABLE m_tutorial_stage (
	friend_gacha_pt TEXT,
	guest_gacha_pt TEXT,
	stage_id TEXT NOT NULL,
	stage_group_id TEXT,
	difficulty_label TEXT,
	difficulty_id TEXT,
	fever_score TEXT,
	fever_combo TEXT,
	rare_fever_score TEXT,
	rare_fever_combo TEXT,
	base_user_exp TEXT,
	base_chara_exp TEXT,
	base_game_coin TEXT,
	lost_hp TEXT,
	grade_ss TEXT,
	grade_s TEXT,
	grade_a TEXT,
	grade_b TEXT,
	grade_c TEXT,
	drop_grade_ss_item_id TEXT,
	drop_grade_s_item_id TEXT,
	drop_grade_a_item_id TEXT,
	drop_grade_b_item_id TEXT,
	drop_grade_c_item_id TEXT,
	drop_perfect_item_id TEXT,
	clear_item TEXT,
	self_unlock_id TEXT,
	other_unlock_id TEXT,
	PRIMARY KEY (stage_id)
);

-- MstStageGroupData
CREATE TABLE m_tutorial_stage_group (
	stage_group_id TEXT NOT NULL,
	name TEXT,
	music_id TEXT,
	music_score_id TEXT,
	record_jacket TEXT,
	fever_movie_id TEXT,
	rare_fever_movie_id TEXT,
	red_marker_rate TEXT,
	blue_marker_rate TEXT,
	green_marker_rate TEXT,
	background_id TEXT,
	sort_no TEXT,
	category_ids TEXT,
	PRIMARY KEY (stage_group_id)
);

-- MstStageChallengeData
CREATE TABLE m_stage_challenge (
	stage_id TEXT NOT NULL,
	complete_item_type TEXT,
	complete_item_id TEXT,
	complete_item_quantity TEXT,
	PRIMARY KEY (stage_id)
);

-- MstEventStageChallengeData
CREATE TABLE m_event_stage_challenge (
	event_id TEXT,
	stage_id TEXT NOT NULL,
	complete_item_type TEXT,
	complete_item_id TEXT,
	complete_item_quantity TEXT,
	PRIMARY KEY (stage_id)
);

-- MstDailyEventStageGroupData
CREATE TABLE m_daily_event_stage_group (
	seq_id TEXT NOT NULL,
	daily_id TEXT,
	stage_group_id TEXT,
	name TEXT,
	music_id TEXT,
	music_score_id TEXT,
	record_jacket TEXT,
	fever_movie_id TEXT,
	rare_fever_movie_id TEXT,
	red_marker_rate TEXT,
	blue_marker_rate TEXT,
	green_marker_rate TEXT,
	background_id TEXT,
	sort_no TEXT,
	category_ids TEXT,
	PRIMARY KEY (seq_id)
);

-- MstDailyEventStageData
CREATE TABLE m_daily_event_stage (
	friend_gacha_pt TEXT,
	guest_gacha_pt TEXT,
	stage_id TEXT NOT NULL,
	stage_group_id TEXT,
	difficulty_label TEXT,
	difficulty_id TEXT,
	fever_score TEXT,
	fever_combo TEXT,
	rare_fever_score TEXT,
	rare_fever_combo TEXT,
	base_user_exp TEXT,
	base_chara_exp TEXT,
	base_game_coin TEXT,
	lost_hp TEXT,
	grade_ss TEXT,
	grade_s TEXT,
	grade_a TEXT,
	grade_b TEXT,
	grade_c TEXT,
	drop_grade_ss_item_id TEXT,
	drop_grade_s_item_id TEXT,
	drop_grade_a_item_id TEXT,
	drop_grade_b_item_id TEXT,
	drop_grade_c_item_id TEXT,
	drop_perfect_item_id TEXT,
	clear_item TEXT,
	self_unlock_id TEXT,
	other_unlock_id TEXT,
	PRIMARY KEY (stage_id)
);

-- MstStageRatioData
CREATE TABLE m_stage_ratio (
	establishment_id TEXT NOT NULL,
	event_id TEXT,
	stage_group_id TEXT,
	get_red_item_id TEXT,
	get_blue_item_id TEXT,
	get_green_item_id TEXT,
	easy_ratio TEXT,
	normal_ratio TEXT,
	hard_ratio TEXT,
	expert_ratio TEXT,
	PRIMARY KEY (establishment_id)
);

-- MstSkillData
CREATE TABLE m_skill (
	id TEXT NOT NULL,
	skill_id TEXT,
	lv TEXT,
	exp TEXT,
	name TEXT,
	live_comment TEXT,
	comment TEXT,
	skill_type TEXT,
	sort_type TEXT,
	next_skill_id TEXT,
	active_kind TEXT,
	active_param TEXT,
	active_ratio TEXT,
	finish_kind TEXT,
	finish_param TEXT,
	effect_kind TEXT,
	effect_param TEXT,
	PRIMARY KEY (id)
);

-- MstScenarioPartData
CREATE TABLE m_scenario_part (
	part_id TEXT NOT NULL,
	part_no TEXT,
	part_name TEXT,
	part_color TEXT,
	part_item_flg TEXT,
	part_type TEXT,
	PRIMARY KEY (part_id)
);

-- MstScenarioChapterData
CREATE TABLE m_scenario_chapter (
	chapter_id TEXT NOT NULL,
	chapter_no TEXT,
	chapter_type TEXT,
	part_id TEXT,
	chapter_name TEXT,
	chapter_sub_name TEXT,
	chapter_img_name TEXT,
	PRIMARY KEY (chapter_id)
);

-- MstScenarioStoryData
CREATE TABLE m_scenario_story (
	story_id TEXT NOT NULL,
	story_no TEXT,
	chapter_id TEXT,
	story_name TEXT,
	scene_id TEXT,
	bg_image_name TEXT,
	reward_id TEXT,
	voice_flg TEXT,
	ending_type TEXT,
	self_unlock_id TEXT,
	other_unlock_id TEXT,
	open_date TEXT,
	first_clear_reward TEXT,
	reward_effect_type TEXT,
	PRIMARY KEY (story_id)
);

-- MstScenarioStageGroupData
CREATE TABLE m_scenario_stage_group (
	stage_group_id TEXT NOT NULL,
	name TEXT,
	music_id TEXT,
	music_score_id TEXT,
	record_jacket TEXT,
	fever_movie_id TEXT,
	rare_fever_movie_id TEXT,
	red_marker_rate TEXT,
	blue_marker_rate TEXT,
	green_marker_rate TEXT,
	background_id TEXT,
	sort_no TEXT,
	category_ids TEXT,
	PRIMARY KEY (stage_group_id)
);

-- MstScenarioStageData
CREATE TABLE m_scenario_stage (
	story_id TEXT,
	part_id TEXT,
	retry_lost_hp TEXT,
	clear_condition_count TEXT,
	clear_condition TEXT,
	skill_apply_type TEXT,
	assist_use_type TEXT,
	clear_condition_type TEXT,
	friend_gacha_pt TEXT,
	guest_gacha_pt TEXT,
	stage_id TEXT NOT NULL,
	stage_group_id TEXT,
	difficulty_label TEXT,
	difficulty_id TEXT,
	fever_score TEXT,
	fever_combo TEXT,
	rare_fever_score TEXT,
	rare_fever_combo TEXT,
	base_user_exp TEXT,
	base_chara_exp TEXT,
	base_game_coin TEXT,
	lost_hp TEXT,
	grade_ss TEXT,
	grade_s TEXT,
	grade_a TEXT,
	grade_b TEXT,
	grade_c TEXT,
	drop_grade_ss_item_id TEXT,
	drop_grade_s_item_id TEXT,
	drop_grade_a_item_id TEXT,
	drop_grade_b_item_id TEXT,
	drop_grade_c_item_id TEXT,
	drop_perfect_item_id TEXT,
	clear_item TEXT,
	self_unlock_id TEXT,
	other_unlock_id TEXT,
	PRIMARY KEY (stage_id)
);

-- MstUnlockData
CREATE TABLE m_unlock (
	unlock_id TEXT NOT NULL,
	dest_data TEXT,
	display_condition TEXT,
	unlock_condition TEXT,
	stage_id TEXT,
	story_id TEXT,
	event_id TEXT,
	PRIMARY KEY (unlock_id)
);

-- MstUserStepData
CREATE TABLE m_user_step (
	step_id TEXT NOT NULL,
	comment TEXT,
	open_functions TEXT,
	modal_type TEXT,
	self_unlock_id TEXT,
	other_unlock_id TEXT,
	increment_number TEXT,
	story_functions TEXT,
	part_id TEXT,
	PRIMARY KEY (step_id)
);

-- MstUserRankData
CREATE TABLE m_user_rank (
	rank TEXT NOT NULL,
	exp TEXT,
	friend_max TEXT,
	life_max TEXT,
	PRIMARY KEY (rank)
);

-- MstTutorialData
CREATE TABLE m_tutorial (
	step_id TEXT NOT NULL,
	next_step_id TEXT,
	page_id TEXT,
	panel_id TEXT,
	panel_params TEXT,
	available_page_id TEXT,
	comment TEXT,
	actor_id TEXT,
	PRIMARY KEY (step_id)
);

-- MstSubTutorialData
CREATE TABLE m_sub_tutorial (
	sub_tutorial_id TEXT NOT NULL,
	file_path TEXT,
	message TEXT,
	prefab_type TEXT,
	panel_id TEXT,
	params TEXT,
	actor_id TEXT,
	PRIMARY KEY (sub_tutorial_id)
);

-- MstEndingData
CREATE TABLE m_ending (
	ending_id TEXT NOT NULL,
	title TEXT,
	file_name TEXT,
	bgm_id TEXT,
	PRIMARY KEY (ending_id)
);

-- MstEndingActorData
CREATE TABLE m_ending_actor (
	id TEXT NOT NULL,
	ending_id TEXT,
	chara_profile_id TEXT,
	chara_name TEXT,
	team_id TEXT,
	actor_name TEXT,
	voice_name TEXT,
	PRIMARY KEY (id)
);

-- MstEndingStaffRollData (id: row key only, not read by the class)
CREATE TABLE m_ending_staff_roll (
	id TEXT NOT NULL,
	ending_id TEXT,
	roll_type TEXT,
	roll_group_id TEXT,
	text TEXT,
	image_name TEXT,
	aspect_type TEXT,
	movie_name TEXT,
	start_frame TEXT,
	end_frame TEXT,
	PRIMARY KEY (id)
);

-- MstEndingStaffRollGroupData
CREATE TABLE m_ending_staff_roll_group (
	roll_group_id TEXT NOT NULL,
	ending_id TEXT,
	scroll_speed TEXT,
	movie_flg TEXT,
	PRIMARY KEY (roll_group_id)
);

-- MstPhotoData
CREATE TABLE m_photo (
	photo_id TEXT NOT NULL,
	story_id TEXT,
	photo_group_id TEXT,
	photo_name TEXT,
	sort_id TEXT,
	photo_img_name_s TEXT,
	photo_img_name_full TEXT,
	PRIMARY KEY (photo_id)
);

-- MstPhotoGroupData
CREATE TABLE m_photo_group (
	photo_group_id TEXT NOT NULL,
	name TEXT,
	sort_id TEXT,
	type TEXT,
	PRIMARY KEY (photo_group_id)
);

-- MstMovieData
CREATE TABLE m_movie (
	movie_id TEXT NOT NULL,
	movie_name TEXT,
	sort_id TEXT,
	PRIMARY KEY (movie_id)
);

-- MstHelpData
CREATE TABLE m_help (
	help_id TEXT NOT NULL,
	title TEXT,
	PRIMARY KEY (help_id)
);

-- MstHelpItemData
CREATE TABLE m_help_item (
	help_item_id TEXT NOT NULL,
	help_id TEXT,
	title TEXT,
	modal_type TEXT,
	text TEXT,
	image_url TEXT,
	html TEXT,
	PRIMARY KEY (help_item_id)
);

-- MstFaqData
CREATE TABLE m_faq (
	faq_id TEXT NOT NULL,
	question TEXT,
	answer TEXT,
	PRIMARY KEY (faq_id)
);

-- MstTipsData
CREATE TABLE m_tips (
	tips_id TEXT NOT NULL,
	text TEXT,
	PRIMARY KEY (tips_id)
);

-- MstMailContentData
CREATE TABLE m_mail_content (
	content_id TEXT NOT NULL,
	content TEXT,
	PRIMARY KEY (content_id)
);

-- MstRabitterData
CREATE TABLE m_rabitter (
	rabitter_id TEXT NOT NULL,
	account_name TEXT,
	sub_account_name TEXT,
	comment TEXT,
	icon_type TEXT,
	open_date TEXT,
	PRIMARY KEY (rabitter_id)
);

-- MstEventData
CREATE TABLE m_event (
	event_id TEXT NOT NULL,
	event_type TEXT,
	bgm_id TEXT,
	title TEXT,
	messesage TEXT,
	info_id TEXT,
	assist_flg TEXT,
	open_date TEXT,
	close_date TEXT,
	open_flg TEXT,
	exchange_close_date TEXT,
	exchange_back_image TEXT,
	recover_second TEXT,
	max_stamina TEXT,
	item_get_message TEXT,
	PRIMARY KEY (event_id)
);

-- MstEventItemData
CREATE TABLE m_event_item (
	item_id TEXT NOT NULL,
	event_id TEXT,
	title TEXT,
	item_text TEXT,
	read_name TEXT,
	image_url TEXT,
	PRIMARY KEY (item_id)
);

-- MstEventStageData
CREATE TABLE m_event_stage (
	event_id TEXT,
	event_point TEXT,
	lost_item_count TEXT,
	friend_gacha_pt TEXT,
	guest_gacha_pt TEXT,
	stage_id TEXT NOT NULL,
	stage_group_id TEXT,
	difficulty_label TEXT,
	difficulty_id TEXT,
	fever_score TEXT,
	fever_combo TEXT,
	rare_fever_score TEXT,
	rare_fever_combo TEXT,
	base_user_exp TEXT,
	base_chara_exp TEXT,
	base_game_coin TEXT,
	lost_hp TEXT,
	grade_ss TEXT,
	grade_s TEXT,
	grade_a TEXT,
	grade_b TEXT,
	grade_c TEXT,
	drop_grade_ss_item_id TEXT,
	drop_grade_s_item_id TEXT,
	drop_grade_a_item_id TEXT,
	drop_grade_b_item_id TEXT,
	drop_grade_c_item_id TEXT,
	drop_perfect_item_id TEXT,
	clear_item TEXT,
	self_unlock_id TEXT,
	other_unlock_id TEXT,
	PRIMARY KEY (stage_id)
);

-- MstEventStageGroupData
CREATE TABLE m_event_stage_group (
	start_date TEXT,
	end_date TEXT,
	event_id TEXT,
	stage_group_id TEXT NOT NULL,
	name TEXT,
	music_id TEXT,
	music_score_id TEXT,
	record_jacket TEXT,
	fever_movie_id TEXT,
	rare_fever_movie_id TEXT,
	red_marker_rate TEXT,
	blue_marker_rate TEXT,
	green_marker_rate TEXT,
	background_id TEXT,
	sort_no TEXT,
	category_ids TEXT,
	PRIMARY KEY (stage_group_id)
);

-- MstEventStageRatioData
CREATE TABLE m_event_stage_ratio (
	id TEXT NOT NULL,
	event_id TEXT,
	stage_id TEXT,
	drop_item_id_1 TEXT,
	drop_item_id_2 TEXT,
	drop_item_id_3 TEXT,
	drop_item_id_4 TEXT,
	drop_item_ratio_1 TEXT,
	drop_item_ratio_2 TEXT,
	drop_item_ratio_3 TEXT,
	drop_item_ratio_4 TEXT,
	PRIMARY KEY (id)
);

-- MstEventCostRatioData
CREATE TABLE m_event_cost_ratio (
	m_event_cost_ratio_id TEXT NOT NULL,
	event_id TEXT,
	ratio TEXT,
	PRIMARY KEY (m_event_cost_ratio_id)
);

-- MstEventStorySceneData
CREATE TABLE m_event_story_scene (
	id TEXT NOT NULL,
	event_id TEXT,
	scene_id TEXT,
	sequence_no TEXT,
	message TEXT,
	balloon_type TEXT,
	sub_message TEXT,
	sub_balloon_type TEXT,
	actor_id TEXT,
	movie_path TEXT,
	motion_type TEXT,
	parameter TEXT,
	PRIMARY KEY (id)
);

-- MstEventSpecialStoryData
CREATE TABLE m_event_special_story (
	special_story_id TEXT NOT NULL,
	event_id TEXT,
	event_scene_id TEXT,
	scenario_story_id TEXT,
	PRIMARY KEY (special_story_id)
);

-- MstEventBackgroundData
CREATE TABLE m_event_background (
	m_event_background_id TEXT NOT NULL,
	event_id TEXT,
	background_id TEXT,
	change_date TEXT,
	PRIMARY KEY (m_event_background_id)
);

-- MstEventHomeButtonData
CREATE TABLE m_event_home_button (
	id TEXT NOT NULL,
	page_id TEXT,
	panel_id TEXT,
	panel_params TEXT,
	image_name TEXT,
	open_date TEXT,
	close_date TEXT,
	PRIMARY KEY (id)
);

-- MstEventSubTutorialData
CREATE TABLE m_event_sub_tutorial (
	event_id TEXT,
	event_type TEXT,
	event_panel_id TEXT,
	display_timing TEXT,
	is_auto TEXT,
	sub_tutorial_id TEXT NOT NULL,
	file_path TEXT,
	message TEXT,
	prefab_type TEXT,
	panel_id TEXT,
	params TEXT,
	actor_id TEXT,
	PRIMARY KEY (sub_tutorial_id)
);

-- MstEventSkillData
CREATE TABLE m_event_skill (
	event_skill_id TEXT NOT NULL,
	event_id TEXT,
	name TEXT,
	comment TEXT,
	live_comment TEXT,
	effect_value TEXT,
	effect_target_id TEXT,
	effect_kind TEXT,
	PRIMARY KEY (event_skill_id)
);

-- MstEventSkillCharaData
CREATE TABLE m_event_skill_chara (
	id TEXT NOT NULL,
	event_skill_id TEXT,
	chara_id TEXT,
	PRIMARY KEY (id)
);

-- MstEventExchangeData
CREATE TABLE m_event_exchange (
	exchange_id TEXT NOT NULL,
	event_id TEXT,
	display_text TEXT,
	item_type TEXT,
	item_id TEXT,
	item_quantity TEXT,
	need_point TEXT,
	repeat_terms TEXT,
	repeat_value TEXT,
	color_type TEXT,
	PRIMARY KEY (exchange_id)
);

-- MstEventRankingData
CREATE TABLE m_event_ranking (
	exchange_id TEXT NOT NULL,
	event_id TEXT,
	ranking_type TEXT,
	from_rank TEXT,
	to_rank TEXT,
	item_type TEXT,
	item_id TEXT,
	item_quantity TEXT,
	PRIMARY KEY (exchange_id)
);

-- MstEventExchangeItemData
CREATE TABLE m_event_exchange_item (
	need_item_data TEXT,
	id TEXT NOT NULL,
	event_id TEXT,
	get_item_type TEXT,
	get_item_id TEXT,
	get_item_count TEXT,
	direct_flg TEXT,
	max_exchange_count TEXT,
	open_date TEXT,
	item_name TEXT,
	description TEXT,
	limited_flg TEXT,
	PRIMARY KEY (id)
);

-- MstEventCharaSelectData
CREATE TABLE m_event_chara_select (
	chara_select_id TEXT NOT NULL,
	event_id TEXT,
	chara_data TEXT,
	reward TEXT,
	PRIMARY KEY (chara_select_id)
);

-- MstEventCollectData
CREATE TABLE m_event_collect (
	id TEXT NOT NULL,
	main_attribute TEXT,
	event_id TEXT,
	stage_group_id TEXT,
	date_count TEXT,
	lost_item_id TEXT,
	PRIMARY KEY (id)
);

-- MstEventMissionData
CREATE TABLE m_event_mission (
	event_id TEXT NOT NULL,
	story_flg TEXT,
	separate_asset_bundle_flg TEXT,
	all_clear_reward TEXT,
	PRIMARY KEY (event_id)
);

-- MstEventMissionAreaData
CREATE TABLE m_event_mission_area (
	area_id TEXT NOT NULL,
	event_id TEXT,
	area_no TEXT,
	area_name TEXT,
	event_scene_id TEXT,
	open_date TEXT,
	force_open_flg TEXT,
	clear_mission_count TEXT,
	clear_map_count TEXT,
	hide_flg TEXT,
	chara_select_flg TEXT,
	background_name TEXT,
	area_location TEXT,
	clear_reward TEXT,
	PRIMARY KEY (area_id)
);

-- MstEventMissionMapData
CREATE TABLE m_event_mission_map (
	map_id TEXT NOT NULL,
	area_id TEXT,
	event_scene_id TEXT,
	event_id TEXT,
	map_no TEXT,
	map_name TEXT,
	boss_flg TEXT,
	clear_mission_count TEXT,
	open_date TEXT,
	clear_reward TEXT,
	PRIMARY KEY (map_id)
);

-- MstEventMissionContentData
CREATE TABLE m_event_mission_content (
	mission_id TEXT NOT NULL,
	event_id TEXT,
	map_id TEXT,
	difficulty_id TEXT,
	mission_name TEXT,
	mission_text TEXT,
	increment_type TEXT,
	mission_group TEXT,
	clear_exclude_flg TEXT,
	stage_id TEXT,
	reward TEXT,
	mission_content TEXT,
	gauge_color TEXT,
	PRIMARY KEY (mission_id)
);

-- MstEventAppealData
CREATE TABLE m_event_appeal (
	appeal_event_id TEXT NOT NULL,
	event_id TEXT,
	combo_magnification TEXT,
	all_clear_reward TEXT,
	PRIMARY KEY (appeal_event_id)
);

-- MstEventAppealMapData
CREATE TABLE m_event_appeal_map (
	map_id TEXT NOT NULL,
	event_id TEXT,
	map_no TEXT,
	map_name TEXT,
	scene_id TEXT,
	map_open_text TEXT,
	img_url TEXT,
	open_date TEXT,
	need_appeal_pt TEXT,
	need_item_data TEXT,
	PRIMARY KEY (map_id)
);

-- MstEventAppealContentData
CREATE TABLE m_event_appeal_content (
	mission_id TEXT NOT NULL,
	event_id TEXT,
	map_id TEXT,
	mission_name TEXT,
	mission_text TEXT,
	scene_id TEXT,
	clear_count TEXT,
	reward TEXT,
	stage_id TEXT,
	mission_content TEXT,
	PRIMARY KEY (mission_id)
);

-- MstEventTourData
CREATE TABLE m_event_tour (
	event_id TEXT NOT NULL,
	all_mission_clear_reward TEXT,
	all_area_clear_reward TEXT,
	PRIMARY KEY (event_id)
);

-- MstEventTourArea
CREATE TABLE m_event_tour_area (
	tour_area_id TEXT NOT NULL,
	event_id TEXT,
	area_name TEXT,
	story_id TEXT,
	open_date TEXT,
	description TEXT,
	area_no TEXT,
	reward TEXT,
	PRIMARY KEY (tour_area_id)
);

-- MstEventTourMissionData
CREATE TABLE m_event_tour_mission (
	tour_mission_id TEXT NOT NULL,
	event_id TEXT,
	tour_area_id TEXT,
	mission_name TEXT,
	mission_text TEXT,
	clear_count TEXT,
	stage_id TEXT,
	reward TEXT,
	mission_content TEXT,
	PRIMARY KEY (tour_mission_id)
);

-- MstEventGuerrillaRankData
CREATE TABLE m_event_guerrilla_rank (
	rank_id TEXT NOT NULL,
	event_id TEXT,
	rank TEXT,
	rank_name TEXT,
	require_score TEXT,
	img_path TEXT,
	bg_img_path TEXT,
	reward TEXT,
	PRIMARY KEY (rank_id)
);

-- MstGuerrillaTimetableData
CREATE TABLE m_guerrilla_timetable (
	guerrilla_id TEXT NOT NULL,
	day_id TEXT,
	comment TEXT,
	start_time TEXT,
	end_time TEXT,
	PRIMARY KEY (guerrilla_id)
);

-- MstEventBingoData
CREATE TABLE m_event_bingo (
	event_id TEXT NOT NULL,
	duplicate_flg TEXT,
	type TEXT,
	chara_select_flg TEXT,
	story_assetbundle_flg TEXT,
	map_complete_reward TEXT,
	all_complete_reward TEXT,
	PRIMARY KEY (event_id)
);

-- MstEventBingoCardData
CREATE TABLE m_event_bingo_card (
	card_id TEXT NOT NULL,
	event_id TEXT,
	card_type TEXT,
	chara_type TEXT,
	title TEXT,
	body TEXT,
	card_text TEXT,
	use_quantity TEXT,
	challenge_count TEXT,
	sort_num TEXT,
	map_id TEXT,
	get_border_quality TEXT,
	PRIMARY KEY (card_id)
);

-- MstEventBingoGridData
CREATE TABLE m_event_bingo_grid (
	id TEXT NOT NULL,
	event_id TEXT,
	card_id TEXT,
	grid_no TEXT,
	event_stage_id TEXT,
	over_stage_difficulty_flg TEXT,
	achievement_type TEXT,
	achievement_id TEXT,
	achievement_quantity TEXT,
	achievement_text TEXT,
	stage_difficulty_id TEXT,
	PRIMARY KEY (id)
);

-- MstEventBingoListData
CREATE TABLE m_event_bingo_list (
	id TEXT NOT NULL,
	card_id TEXT,
	event_id TEXT,
	bingo_no TEXT,
	bingo_grid_no TEXT,
	reword_id TEXT,
	reword_quantity TEXT,
	reword_type TEXT,
	PRIMARY KEY (id)
);

-- MstEventBingoStoryMapData
CREATE TABLE m_event_bingo_story_map (
	map_id TEXT NOT NULL,
	event_id TEXT,
	map_no TEXT,
	scene_id TEXT,
	open_date TEXT,
	PRIMARY KEY (map_id)
);

-- MstEventBingoStorySceneData
CREATE TABLE m_event_bingo_story_scene (
	id TEXT NOT NULL,
	event_id TEXT,
	scene_id TEXT,
	sequence_no TEXT,
	message TEXT,
	balloon_type TEXT,
	sub_message TEXT,
	sub_balloon_type TEXT,
	actor_id TEXT,
	motion_type TEXT,
	PRIMARY KEY (id)
);

-- MstEventBingoGachaData
CREATE TABLE m_event_bingo_gacha (
	event_bingo_gacha_id TEXT NOT NULL,
	event_bingo_gacha_data_id TEXT,
	event_id TEXT,
	gacha_panel_id TEXT,
	name TEXT,
	description TEXT,
	item_id TEXT,
	item_type TEXT,
	item_quantity TEXT,
	start_date TEXT,
	end_date TEXT,
	PRIMARY KEY (event_bingo_gacha_id)
);

-- MstEventBingoGachaItemData
CREATE TABLE m_event_bingo_gacha_item (
	gacha_data_unique_id TEXT NOT NULL,
	event_bingo_gacha_data_id TEXT,
	ratio TEXT,
	rare_rank TEXT,
	item_quantity TEXT,
	item_id TEXT,
	item_type TEXT,
	PRIMARY KEY (gacha_data_unique_id)
);

-- MstEventBoxGachaData
CREATE TABLE m_event_box_gacha (
	id TEXT NOT NULL,
	event_id TEXT,
	name TEXT,
	description TEXT,
	open_date TEXT,
	close_date TEXT,
	PRIMARY KEY (id)
);

-- MstEventBoxGachaStepData
CREATE TABLE m_event_box_gacha_step (
	id TEXT NOT NULL,
	event_id TEXT,
	event_box_gacha_id TEXT,
	event_box_gacha_data_id TEXT,
	name TEXT,
	description TEXT,
	play_count TEXT,
	next_step_id TEXT,
	loop_flg TEXT,
	item_type TEXT,
	item_id TEXT,
	item_quantity TEXT,
	step_no TEXT,
	PRIMARY KEY (id)
);

-- MstEventBoxGachaItemData
CREATE TABLE m_event_box_gacha_item (
	id TEXT NOT NULL,
	rare_rank TEXT,
	event_box_gacha_data_id TEXT,
	stock_count TEXT,
	ratio TEXT,
	limited_flg TEXT,
	order_no TEXT,
	allow_reset_flg TEXT,
	name TEXT,
	description TEXT,
	item_type TEXT,
	item_id TEXT,
	item_quantity TEXT,
	PRIMARY KEY (id)
);

-- MstEventLoopListData
CREATE TABLE m_event_loop_list (
	id TEXT NOT NULL,
	event_id TEXT,
	stage_number TEXT,
	event_stage_group_id TEXT,
	asset_bundle_id TEXT,
	PRIMARY KEY (id)
);

-- MstEventLoopEffectData
CREATE TABLE m_event_loop_effect (
	id TEXT NOT NULL,
	event_id TEXT,
	round TEXT,
	stage_number TEXT,
	asset_bundle_id TEXT,
	title TEXT,
	bgm_name TEXT,
	PRIMARY KEY (id)
);

-- MstEventLoopRewardData
CREATE TABLE m_event_loop_reward (
	id TEXT NOT NULL,
	event_id TEXT,
	round TEXT,
	repeat_flg TEXT,
	reward TEXT,
	PRIMARY KEY (id)
);

-- MstEventLoopRoundEffectData
CREATE TABLE m_event_loop_round_effect (
	id TEXT NOT NULL,
	event_id TEXT,
	start_round TEXT,
	end_round TEXT,
	repeat_period TEXT,
	asset_bundle_id TEXT,
	PRIMARY KEY (id)
);

-- MstEventMedleyGroupData
CREATE TABLE m_event_medley_group (
	medley_group_id TEXT NOT NULL,
	event_id TEXT,
	group_name TEXT,
	sort_no TEXT,
	PRIMARY KEY (medley_group_id)
);

-- MstEventMedleyListData
CREATE TABLE m_event_medley_list (
	medley_list_id TEXT NOT NULL,
	medley_group_id TEXT,
	medley_setting_id TEXT,
	medley_mission_id TEXT,
	difficulty TEXT,
	event_point TEXT,
	encore_event_point TEXT,
	stage_ids TEXT,
	encore_stage_ids TEXT,
	clear_condition_count TEXT,
	condition TEXT,
	require_stamina TEXT,
	actor_id TEXT,
	face_type TEXT,
	words TEXT,
	friend_gacha_pt TEXT,
	guest_gacha_pt TEXT,
	base_user_exp TEXT,
	base_chara_exp TEXT,
	base_game_coin TEXT,
	grade_ss TEXT,
	grade_s TEXT,
	grade_a TEXT,
	grade_b TEXT,
	grade_c TEXT,
	PRIMARY KEY (medley_list_id)
);

-- MstEventMedleyMissionData
CREATE TABLE m_event_medley_mission (
	medley_mittion_id TEXT NOT NULL,
	combo_norma TEXT,
	miss_norma TEXT,
	score_norma TEXT,
	combo_reward TEXT,
	miss_reward TEXT,
	score_reward TEXT,
	PRIMARY KEY (medley_mittion_id)
);

-- MstEventMofuChara
CREATE TABLE m_event_mofu_chara (
	mofu_chara_id TEXT NOT NULL,
	type TEXT,
	chara_profile_id TEXT,
	name TEXT DEFAULT '',
	PRIMARY KEY (mofu_chara_id)
);

-- MstEventMofuItem
CREATE TABLE m_event_mofu_item (
	item_id TEXT NOT NULL,
	item_type TEXT,
	mofu_chara_id TEXT,
	name TEXT,
	description TEXT,
	PRIMARY KEY (item_id)
);

-- MstEventMofuExchangeItem
CREATE TABLE m_event_mofu_exchange_item (
	exchange_id TEXT NOT NULL,
	need_coin TEXT,
	get_item_id TEXT,
	max_exchnage_count TEXT,
	PRIMARY KEY (exchange_id)
);

-- MstEventMofuMotion
CREATE TABLE m_event_mofu_motion (
	id TEXT NOT NULL,
	motion_id TEXT,
	mofu_chara_id TEXT,
	file_name TEXT,
	effect_resource_id TEXT,
	rate TEXT,
	situation TEXT,
	PRIMARY KEY (id)
);

-- MstPuddingFactoryCategory
CREATE TABLE m_pudding_factory_category (
	category_id TEXT NOT NULL,
	sort_no TEXT,
	layer_depth TEXT,
	PRIMARY KEY (category_id)
);

-- MstPuddingFactoryItem
CREATE TABLE m_pudding_factory_item (
	item_id TEXT NOT NULL,
	category_id TEXT,
	sort_no TEXT,
	item_name TEXT,
	change_color TEXT,
	release_date TEXT,
	PRIMARY KEY (item_id)
);

-- MstPuddingFactoryDefaultItem
CREATE TABLE m_pudding_factory_default_item (
	layer_depth TEXT NOT NULL,
	item_id TEXT,
	color TEXT,
	PRIMARY KEY (layer_depth)
);

-- MstGachaData
CREATE TABLE m_gacha (
	gacha_id TEXT NOT NULL,
	gacha_group_id TEXT,
	gacha_chara_data_id TEXT,
	gacha_modal_banner_id TEXT,
	gacha_panel_id TEXT,
	name TEXT,
	description TEXT,
	scene_ids TEXT,
	gacha_type TEXT,
	band_type TEXT,
	item_quantity TEXT,
	coin TEXT,
	max_gacha_count TEXT,
	multiple_max_gacha_count TEXT,
	first_sale_type TEXT,
	first_sale_coin TEXT,
	first_sale_count TEXT,
	multiple_name TEXT,
	multiple_description TEXT,
	multiple_scene_ids TEXT,
	multiple_coin TEXT,
	multiple_count TEXT,
	multiple_rare_count TEXT,
	multiple_rare_gacha_chara_data_id TEXT,
	multiple_sale_type TEXT,
	multiple_sale_coin TEXT,
	multiple_sale_count TEXT,
	start_date TEXT,
	end_date TEXT,
	bonus_start_date TEXT,
	bonus_end_date TEXT,
	bonus_reward_id TEXT,
	multiple_bonus_reward_id TEXT,
	view_rare_id TEXT,
	bonus_item_data TEXT,
	multiple_bonus_item_data TEXT,
	item_id TEXT,
	item_type TEXT,
	PRIMARY KEY (gacha_id)
);

-- MstEventGachaData
CREATE TABLE m_event_gacha (
	gacha_id TEXT NOT NULL,
	gacha_group_id TEXT,
	gacha_chara_data_id TEXT,
	gacha_modal_banner_id TEXT,
	gacha_panel_id TEXT,
	name TEXT,
	description TEXT,
	scene_ids TEXT,
	gacha_type TEXT,
	band_type TEXT,
	item_quantity TEXT,
	coin TEXT,
	max_gacha_count TEXT,
	multiple_max_gacha_count TEXT,
	first_sale_type TEXT,
	first_sale_coin TEXT,
	first_sale_count TEXT,
	multiple_name TEXT,
	multiple_description TEXT,
	multiple_scene_ids TEXT,
	multiple_coin TEXT,
	multiple_count TEXT,
	multiple_rare_count TEXT,
	multiple_rare_gacha_chara_data_id TEXT,
	multiple_sale_type TEXT,
	multiple_sale_coin TEXT,
	multiple_sale_count TEXT,
	start_date TEXT,
	end_date TEXT,
	bonus_start_date TEXT,
	bonus_end_date TEXT,
	bonus_reward_id TEXT,
	multiple_bonus_reward_id TEXT,
	view_rare_id TEXT,
	bonus_item_data TEXT,
	multiple_bonus_item_data TEXT,
	item_id TEXT,
	item_type TEXT,
	PRIMARY KEY (gacha_id)
);

-- MstGachaGroupData
CREATE TABLE m_gacha_group (
	gacha_group_id TEXT NOT NULL,
	sort_no TEXT,
	banner_id TEXT,
	bg_id TEXT,
	status TEXT,
	view_chara_ids TEXT,
	view_secret_chara_ids TEXT,
	view_chara_rare_limit TEXT,
	bg_rgb TEXT,
	view_priority TEXT,
	description TEXT,
	icon_type TEXT,
	end_datetime_display_flg TEXT,
	view_effect_type TEXT,
	display_probability_chara_data_title1 TEXT DEFAULT '',
	display_probability_chara_data_id_before1 TEXT DEFAULT '0',
	display_probability_chara_data_id_after1 TEXT DEFAULT '0',
	display_probability_chara_data_title2 TEXT DEFAULT '',
	display_probability_chara_data_id_before2 TEXT DEFAULT '0',
	display_probability_chara_data_id_after2 TEXT DEFAULT '0',
	display_probability_chara_data_title3 TEXT DEFAULT '',
	display_probability_chara_data_id_before3 TEXT DEFAULT '0',
	display_probability_chara_data_id_after3 TEXT DEFAULT '0',
	PRIMARY KEY (gacha_group_id)
);

-- MstGachaCharaData
CREATE TABLE m_gacha_chara (
	gacha_chara_data_unique_id TEXT NOT NULL,
	gacha_chara_data_id TEXT,
	chara_id TEXT,
	lv TEXT,
	ratio TEXT,
	secret_flg TEXT,
	open_brooch_frame_count TEXT,
	PRIMARY KEY (gacha_chara_data_unique_id)
);

-- MstScoutData
CREATE TABLE m_scout (
	scout_id TEXT NOT NULL,
	scout_name TEXT,
	gacha_group_id TEXT,
	start_date TEXT,
	end_date TEXT,
	bg_image_name TEXT,
	PRIMARY KEY (scout_id)
);

-- MstScoutCharaData
CREATE TABLE m_scout_chara (
	scout_chara_id TEXT NOT NULL,
	scout_id TEXT,
	chara_id TEXT,
	cost TEXT,
	daily_max_count TEXT,
	scout_max_count TEXT,
	display_start_date TEXT,
	display_end_date TEXT,
	secret_flg TEXT,
	PRIMARY KEY (scout_chara_id)
);

-- MstScoutPickUpData
CREATE TABLE m_scout_pickup (
	scout_pickup_id TEXT NOT NULL,
	pickup_admin_name TEXT,
	pickup_game_name TEXT,
	scout_pickup_chara_ids TEXT,
	discount_type TEXT,
	discount TEXT,
	sort_no TEXT,
	start_date TEXT,
	end_date TEXT,
	next_scout_pickup_ids TEXT,
	scout_pickup_secret_chara_ids TEXT,
	PRIMARY KEY (scout_pickup_id)
);

-- MstShopData
CREATE TABLE m_shop (
	shop_id TEXT NOT NULL,
	os_type TEXT,
	platform_type TEXT,
	item_name TEXT,
	item_price_name TEXT,
	item_quantity_name TEXT,
	production_id TEXT,
	priority TEXT,
	start_date TEXT,
	end_date TEXT,
	image_id TEXT,
	max_bonus_count TEXT,
	item_data TEXT,
	bonus_item_data TEXT,
	PRIMARY KEY (shop_id)
);

-- MstLoginBonusData
CREATE TABLE m_login_bonus (
	item_data TEXT,
	login_bonus_id TEXT NOT NULL,
	yyyymm TEXT,
	no TEXT,
	login_bonus_text_id TEXT,
	item_quantity TEXT,
	item_id TEXT,
	item_type TEXT,
	PRIMARY KEY (login_bonus_id)
);

-- MstLoginBonusTextData
CREATE TABLE m_login_bonus_text (
	login_bonus_text_id TEXT NOT NULL,
	text TEXT,
	chara_actor_id TEXT,
	PRIMARY KEY (login_bonus_text_id)
);

-- MstCycleLoginBonusData
CREATE TABLE m_cycle_login_bonus (
	cycle_login_bonus_id TEXT NOT NULL,
	yyyymm TEXT,
	cycle_login_bonus_item_id TEXT,
	cycle_login_bonus_chara_id TEXT,
	PRIMARY KEY (cycle_login_bonus_id)
);

-- MstCycleLoginBonusCharaData
CREATE TABLE m_cycle_login_bonus_chara (
	id TEXT NOT NULL,
	cycle_login_bonus_chara_id TEXT,
	chara_profile_id TEXT,
	chara_image TEXT,
	cue_name TEXT,
	text TEXT,
	PRIMARY KEY (id)
);

-- MstCycleLoginBonusItemData
CREATE TABLE m_cycle_login_bonus_item (
	id TEXT NOT NULL,
	cycle_login_bonus_item_id TEXT,
	no TEXT,
	item_data TEXT,
	PRIMARY KEY (id)
);

-- MstSpLoginBonus
CREATE TABLE m_sp_login_bonus (
	sp_login_bonus_id TEXT NOT NULL,
	asset_bundle_id TEXT,
	title TEXT,
	text TEXT,
	open_date TEXT,
	close_date TEXT,
	voice_flg TEXT,
	bgm_name TEXT,
	reward TEXT,
	PRIMARY KEY (sp_login_bonus_id)
);

-- MstSubLoginBonusData
CREATE TABLE m_sub_login_bonus (
	sub_login_bonus_id TEXT NOT NULL,
	type TEXT,
	assets_bundle_id TEXT,
	open_date TEXT,
	close_date TEXT,
	mail_title TEXT,
	mail_content TEXT,
	description TEXT,
	outline_color TEXT,
	PRIMARY KEY (sub_login_bonus_id)
);

-- MstSubLoginBonusItemData
CREATE TABLE m_sub_login_bonus_item (
	id TEXT NOT NULL,
	sub_login_bonus_id TEXT,
	no TEXT,
	grid_no TEXT,
	item_data TEXT,
	PRIMARY KEY (id)
);

-- MstMissionData
CREATE TABLE m_daily_mission (
	mission_id TEXT NOT NULL,
	mission_type TEXT,
	bg_img_url TEXT,
	notice_text TEXT,
	open_date TEXT,
	close_date TEXT,
	PRIMARY KEY (mission_id)
);

-- MstMissionCategoryData
CREATE TABLE m_daily_mission_category (
	mission_category_id TEXT NOT NULL,
	category_id TEXT,
	title TEXT,
	unit TEXT,
	description TEXT,
	page_id TEXT,
	panel_ids TEXT,
	PRIMARY KEY (mission_category_id)
);

-- MstMissionRankData
CREATE TABLE m_daily_mission_rank (
	mission_rank_id TEXT NOT NULL,
	mission_type TEXT,
	category_id TEXT,
	rank TEXT,
	norma TEXT,
	gift_type TEXT,
	item_data TEXT,
	PRIMARY KEY (mission_rank_id)
);

-- MstGrowthBoardData
CREATE TABLE m_growth_board (
	board_id TEXT NOT NULL,
	route_id TEXT,
	chara_profile_id TEXT,
	board_name TEXT,
	img_url TEXT,
	PRIMARY KEY (board_id)
);

-- MstGrowthBoardGridData
CREATE TABLE m_growth_board_grid (
	grid_unique_id TEXT NOT NULL,
	board_id TEXT,
	grid_id TEXT,
	grid_type TEXT,
	grid_index TEXT,
	prev_grid_id TEXT,
	grid_unlock_id TEXT,
	icon_type TEXT,
	lesson_id TEXT,
	rich_flg TEXT,
	need_sp TEXT,
	need_item TEXT,
	need_paid_coin TEXT,
	use_item_type TEXT,
	stamp_file_name TEXT,
	grid_reward_id TEXT,
	display_start_date TEXT,
	PRIMARY KEY (grid_unique_id)
);

-- MstGrowthBoardGridRewardData
CREATE TABLE m_growth_board_grid_reward (
	grid_reward_id TEXT NOT NULL,
	reward_text TEXT,
	reward_sub_text TEXT,
	clear_reward TEXT,
	profile_comment_id TEXT,
	PRIMARY KEY (grid_reward_id)
);

-- MstBonusCampaign
CREATE TABLE m_bonus_campaign (
	id TEXT NOT NULL,
	bonus_value_type TEXT,
	bonus_type TEXT,
	bonus_value TEXT,
	start_date TEXT,
	end_date TEXT,
	target_type TEXT,
	target_ids TEXT,
	PRIMARY KEY (id)
);

-- MstAvatarTalk
CREATE TABLE m_avatar_talk (
	talk_id TEXT NOT NULL,
	name TEXT,
	lv TEXT,
	avatar_item_id_1 TEXT,
	avatar_item_id_2 TEXT,
	avatar_item_id_3 TEXT,
	avatar_item_id_4 TEXT,
	PRIMARY KEY (talk_id)
);

-- MstAvatarTalkScene
CREATE TABLE m_avatar_talk_scene (
	scene_id TEXT NOT NULL,
	talk_id TEXT,
	sequence_no TEXT,
	command_name TEXT,
	parameter TEXT,
	avatar_id TEXT,
	motion_id TEXT,
	actor_name TEXT,
	message TEXT,
	name_color TEXT,
	name_plate_id TEXT,
	text_color TEXT,
	balloon_type TEXT,
	position_type TEXT,
	input_wait_state TEXT,
	image_name TEXT,
	PRIMARY KEY (scene_id)
);
