-- Master rows of the story area (main story, adventure scenes, character episodes, friends, pins), read by the
-- stand-in game server (stubs/GameServer) after master_data.sql. Every column has a value (no NULL cells); dates
-- parse; JSON columns hold valid JSON. Texts are this project's own placeholders.
-- A story's scene_id equals its story_id (AdvTitleViewComponent looks the story up by the scene id), and the
-- scene's script is 002_Rabbit/data/scenarios/scenario_{scene_id:D5}.
-- Read only by the server: reward_id = the user exp of a story's first clear; first_clear_reward = a JSON list of
-- rewards {item_type (DROP_TYPE), item_id, item_quantity} given on the first clear.

-- m_scenario_part: part 101 is the first main part (StoryChapterSelectPanelController falls back to it)
INSERT INTO m_scenario_part (part_id, part_no, part_name, part_color, part_item_flg, part_type) VALUES ('101', '1', 'Part One', '{"main":{"r":255,"g":128,"b":170},"sub":{"r":120,"g":40,"b":80}}', '0', '1');
-- part 102 is the second main part (the part and chapter screens page to it); its story unlock item is item 102
INSERT INTO m_scenario_part (part_id, part_no, part_name, part_color, part_item_flg, part_type) VALUES ('102', '2', 'Part Two', '{"main":{"r":120,"g":200,"b":255},"sub":{"r":40,"g":80,"b":120}}', '1', '1');

-- m_scenario_chapter: chapter numbers count within a part; view_list answers key chapters by chapter_no
INSERT INTO m_scenario_chapter (chapter_id, chapter_no, chapter_type, part_id, chapter_name, chapter_sub_name, chapter_img_name) VALUES ('1', '1', '1', '101', 'First Steps', 'Chapter 1', 'story/chapter_0001.png');
INSERT INTO m_scenario_chapter (chapter_id, chapter_no, chapter_type, part_id, chapter_name, chapter_sub_name, chapter_img_name) VALUES ('2', '1', '1', '102', 'A New Season', 'Chapter 1', 'story/chapter_0001.png');
INSERT INTO m_scenario_chapter (chapter_id, chapter_no, chapter_type, part_id, chapter_name, chapter_sub_name, chapter_img_name) VALUES ('3', '2', '1', '102', 'The Tour', 'Chapter 2', 'story/chapter_0001.png');
-- chapter 4 holds Part One Chapter 1's side stories (chapter_type 2: the story list shows them under the main story of their story_no)
INSERT INTO m_scenario_chapter (chapter_id, chapter_no, chapter_type, part_id, chapter_name, chapter_sub_name, chapter_img_name) VALUES ('4', '1', '2', '101', 'First Steps', 'Chapter 1', 'story/chapter_0001.png');

-- m_scenario_story: story 101 is open from the start (StoryFooter.OnPrevStory falls back to story 101), 102 opens
-- when 101 is cleared, 103 when 102 is cleared. Story 101 has voices (voice_flg): its scene plays the voice of a row's voice_name.
INSERT INTO m_scenario_story (story_id, story_no, chapter_id, story_name, scene_id, bg_image_name, reward_id, voice_flg, ending_type, self_unlock_id, other_unlock_id, open_date, first_clear_reward, reward_effect_type) VALUES ('101', '1', '1', 'The Audition', '101', 'story_background/bg_0001.png', '30', '1', '0', '1001', '', '2000-01-01 00:00:00', '[{"item_type":2,"item_id":0,"item_quantity":10},{"item_type":3,"item_id":0,"item_quantity":500}]', '0');
INSERT INTO m_scenario_story (story_id, story_no, chapter_id, story_name, scene_id, bg_image_name, reward_id, voice_flg, ending_type, self_unlock_id, other_unlock_id, open_date, first_clear_reward, reward_effect_type) VALUES ('102', '2', '1', 'After School Practice', '102', 'story_background/bg_0002.png', '30', '0', '0', '1002', '', '2000-01-01 00:00:00', '[{"item_type":3,"item_id":0,"item_quantity":500}]', '0');
INSERT INTO m_scenario_story (story_id, story_no, chapter_id, story_name, scene_id, bg_image_name, reward_id, voice_flg, ending_type, self_unlock_id, other_unlock_id, open_date, first_clear_reward, reward_effect_type) VALUES ('103', '3', '1', 'The First Stage', '103', 'story_background/bg_0001.png', '40', '0', '0', '1003', '', '2000-01-01 00:00:00', '[{"item_type":2,"item_id":0,"item_quantity":20}]', '0');
-- side story 105 (chapter 4) hangs under story 101 and is open from the start
INSERT INTO m_scenario_story (story_id, story_no, chapter_id, story_name, scene_id, bg_image_name, reward_id, voice_flg, ending_type, self_unlock_id, other_unlock_id, open_date, first_clear_reward, reward_effect_type) VALUES ('105', '1', '4', 'Before the Audition', '105', 'story_background/bg_0001.png', '10', '0', '0', '1105', '', '2000-01-01 00:00:00', '[]', '0');
-- part 102: story 201 is open from the start (the part's first story; its scene plays a movie, an SD scene and ending 1),
-- 202 opens with one story item of the part
-- (an API condition), 203 (Chapter 2) when 202 is cleared
INSERT INTO m_scenario_story (story_id, story_no, chapter_id, story_name, scene_id, bg_image_name, reward_id, voice_flg, ending_type, self_unlock_id, other_unlock_id, open_date, first_clear_reward, reward_effect_type) VALUES ('201', '1', '2', 'New Faces', '201', 'story_background/bg_0001.png', '30', '0', '1', '1201', '', '2000-01-01 00:00:00', '[]', '0');
INSERT INTO m_scenario_story (story_id, story_no, chapter_id, story_name, scene_id, bg_image_name, reward_id, voice_flg, ending_type, self_unlock_id, other_unlock_id, open_date, first_clear_reward, reward_effect_type) VALUES ('202', '2', '2', 'The Invitation', '202', 'story_background/bg_0002.png', '30', '0', '0', '1202', '', '2000-01-01 00:00:00', '[]', '0');
INSERT INTO m_scenario_story (story_id, story_no, chapter_id, story_name, scene_id, bg_image_name, reward_id, voice_flg, ending_type, self_unlock_id, other_unlock_id, open_date, first_clear_reward, reward_effect_type) VALUES ('203', '1', '3', 'On the Road', '203', 'story_background/bg_0001.png', '30', '0', '0', '1203', '', '2000-01-01 00:00:00', '[]', '0');
-- 204 (Chapter 2) opens when 203 is read and its story live (scenario stage 2001) is cleared
INSERT INTO m_scenario_story (story_id, story_no, chapter_id, story_name, scene_id, bg_image_name, reward_id, voice_flg, ending_type, self_unlock_id, other_unlock_id, open_date, first_clear_reward, reward_effect_type) VALUES ('204', '2', '3', 'Seaside Stage', '204', 'story_background/bg_0002.png', '30', '0', '0', '1204', '', '2000-01-01 00:00:00', '[]', '0');

-- the story live of 204: group 2001 plays music 1's charts (score id 1); clear_condition lists what a play must reach
-- (CONDITIONS_TYPE 16 LIVE_SCORE); the stage counts as cleared once clear_condition_count of them are met in one play.
-- 204's unlock names the stage (SCENARIO_LIVE, 4: the story list marks the row as a story live's) and ends with a
-- condition of type 2 (UNLOCK_TYPE.SCENARIO, which StoryUnlockCheckDialogController reads from the last condition to
-- offer the live; as a CONDITIONS_TYPE it is RANK, here rank 1; StorySelectPanelController.SelectionScenarioLive
-- takes the stage from the last condition)
INSERT INTO m_scenario_stage_group (stage_group_id, name, music_id, music_score_id, record_jacket, fever_movie_id, rare_fever_movie_id, red_marker_rate, blue_marker_rate, green_marker_rate, background_id, sort_no, category_ids) VALUES ('2001', 'First Step', '1', '1', '1', '0', '0', '34', '33', '33', '1', '1', '');
INSERT INTO m_scenario_stage (story_id, part_id, retry_lost_hp, clear_condition_count, clear_condition, skill_apply_type, assist_use_type, clear_condition_type, friend_gacha_pt, guest_gacha_pt, stage_id, stage_group_id, difficulty_label, difficulty_id, fever_score, fever_combo, rare_fever_score, rare_fever_combo, base_user_exp, base_chara_exp, base_game_coin, lost_hp, grade_ss, grade_s, grade_a, grade_b, grade_c, drop_grade_ss_item_id, drop_grade_s_item_id, drop_grade_a_item_id, drop_grade_b_item_id, drop_grade_c_item_id, drop_perfect_item_id, clear_item, self_unlock_id, other_unlock_id) VALUES ('204', '102', '5', '1', '[{"type":16,"score":300}]', '0', '0', '1', '10', '5', '2001', '2001', '1', '1', '1000', '20', '2000', '40', '20', '50', '300', '10', '560', '500', '400', '250', '100', '0', '0', '0', '0', '0', '0', '', '0', '');

-- ending 1 (story 201's ending_type): its cast of one actor (its staff roll is below); its bgm's
-- cue sheet is bgm_ending_0001.acb, its background file_name
INSERT INTO m_ending (ending_id, title, file_name, bgm_id) VALUES ('1', 'A New Season', 'story_background/bg_0002.png', '1');
INSERT INTO m_ending_actor (id, ending_id, chara_profile_id, chara_name, team_id, actor_name, voice_name) VALUES ('1', '1', '1', 'Mio', '1', 'Mio', '');

-- m_chara_position (MstCharaPositionData): where an adventure row's position_type places its actor (x, y in screen
-- units, a uniform scale); AdvActorCharaDataView and the move command read them
INSERT INTO m_chara_position (position_type, position_name, position_x, position_y, scale) VALUES ('1', 'left', '-320', '0', '1');
INSERT INTO m_chara_position (position_type, position_name, position_x, position_y, scale) VALUES ('2', 'center', '0', '0', '1');
INSERT INTO m_chara_position (position_type, position_name, position_x, position_y, scale) VALUES ('3', 'right', '320', '0', '1');

-- m_chara_face (MstCharaFaceData): the main characters' eye blink and lip sync (face 0), parts read from their CPK
INSERT INTO m_chara_face (id, chara_actor_id, face_type, eye_blink_flg, eye_blink_speed, eye_blink_interval, lip_sync_flg, lip_sync_speed) VALUES ('2', '2', '0', '1', '100', '3000', '1', '100');
INSERT INTO m_chara_face (id, chara_actor_id, face_type, eye_blink_flg, eye_blink_speed, eye_blink_interval, lip_sync_flg, lip_sync_speed) VALUES ('3', '3', '0', '1', '100', '3000', '1', '100');
INSERT INTO m_chara_face (id, chara_actor_id, face_type, eye_blink_flg, eye_blink_speed, eye_blink_interval, lip_sync_flg, lip_sync_speed) VALUES ('4', '4', '0', '1', '100', '3000', '1', '100');

-- m_unlock (MstUnlockData): story_id names the story the unlock opens. Main stories open in order (the server
-- opens a story once the one before it is cleared), so a story's unlock_condition names the story before it
-- (STORY_CLEAR), which the story list and its unlock dialog list under "To unlock".
INSERT INTO m_unlock (unlock_id, dest_data, display_condition, unlock_condition, stage_id, story_id, event_id) VALUES ('1001', '', '', '[]', '0', '101', '0');
INSERT INTO m_unlock (unlock_id, dest_data, display_condition, unlock_condition, stage_id, story_id, event_id) VALUES ('1002', '', '', '[{"type":3,"story_id":101}]', '0', '102', '0');
INSERT INTO m_unlock (unlock_id, dest_data, display_condition, unlock_condition, stage_id, story_id, event_id) VALUES ('1003', '', '', '[{"type":3,"story_id":102}]', '0', '103', '0');
INSERT INTO m_unlock (unlock_id, dest_data, display_condition, unlock_condition, stage_id, story_id, event_id) VALUES ('1105', '', '', '[]', '0', '105', '0');
INSERT INTO m_unlock (unlock_id, dest_data, display_condition, unlock_condition, stage_id, story_id, event_id) VALUES ('1201', '', '', '[]', '0', '201', '0');
INSERT INTO m_unlock (unlock_id, dest_data, display_condition, unlock_condition, stage_id, story_id, event_id) VALUES ('1202', '', '', '[{"type":"API","unlock_condition":[{"item_id":102,"count":1}]}]', '0', '202', '0');
INSERT INTO m_unlock (unlock_id, dest_data, display_condition, unlock_condition, stage_id, story_id, event_id) VALUES ('1203', '', '', '[{"type":3,"story_id":202}]', '0', '203', '0');
INSERT INTO m_unlock (unlock_id, dest_data, display_condition, unlock_condition, stage_id, story_id, event_id) VALUES ('1204', '', '', '[{"type":4,"stage_id":2001},{"type":2,"rank":1,"stage_id":2001}]', '2001', '204', '0');

-- m_message (MST_MESSAGE.STORY): labels of the story screens
INSERT INTO m_message (key, message) VALUES ('STORY_PART_NO', 'Part {0}');
INSERT INTO m_message (key, message) VALUES ('STORY_CHAPTER_NO', 'Chapter {0}');
INSERT INTO m_message (key, message) VALUES ('STORY_THE_CHAPTER_NO', 'Chapter {0} ');
INSERT INTO m_message (key, message) VALUES ('STORY_STORY_NO', 'Story {0}');
INSERT INTO m_message (key, message) VALUES ('STORY_THE_STORY_NO', 'Story {0}');
INSERT INTO m_message (key, message) VALUES ('STORY_READ', 'Read');
INSERT INTO m_message (key, message) VALUES ('STORY_START_READ', 'Start reading Part {0}?');
INSERT INTO m_message (key, message) VALUES ('STORY_PART_CHANGE_TITLE', 'Main Story');
INSERT INTO m_message (key, message) VALUES ('SHIORI', 'Latest');

-- m_chara_episode (character episodes, chat scenes scenario_chara_{scene_episode_id:D5}) and m_chara_story
-- (character stories, adventure scenes scene_story_{scene_story_id:D5}). Their unlocks read "lv" / "trust" from
-- unlock_condition (EpisodeItemDataView / CharaStoryItemDataView.CreateUnlockIcon); STYLE_LV is met when a card
-- of that style reaches the level. Read only by the server: first_read_reward = a JSON list of rewards {item_type
-- (DROP_TYPE), item_id, item_quantity} given when the episode or story is read the first time. Style 1001 offers
-- both kinds (m_chara_style.scenario_type 3).
INSERT INTO m_chara_episode (episode_id, chara_style_id, episode_no, scene_episode_id, title, self_unlock_id, other_unlock_id, unlock_message, first_read_reward) VALUES ('100101', '1001', '1', '1001', 'A Message from Mio', '2001', '', 'Open from the start', '[{"item_type":2,"item_id":0,"item_quantity":5}]');
INSERT INTO m_chara_episode (episode_id, chara_style_id, episode_no, scene_episode_id, title, self_unlock_id, other_unlock_id, unlock_message, first_read_reward) VALUES ('100102', '1001', '2', '1002', 'Late Night Lessons', '2002', '', 'Raise Mio to Lv.5', '[{"item_type":2,"item_id":0,"item_quantity":5}]');
INSERT INTO m_chara_episode (episode_id, chara_style_id, episode_no, scene_episode_id, title, self_unlock_id, other_unlock_id, unlock_message, first_read_reward) VALUES ('100201', '1002', '1', '1011', 'A Message from Rin', '2001', '', 'Open from the start', '[]');
INSERT INTO m_chara_episode (episode_id, chara_style_id, episode_no, scene_episode_id, title, self_unlock_id, other_unlock_id, unlock_message, first_read_reward) VALUES ('100501', '1005', '1', '1001', 'A Message from Mio', '2001', '', 'Open from the start', '[]');
INSERT INTO m_chara_episode (episode_id, chara_style_id, episode_no, scene_episode_id, title, self_unlock_id, other_unlock_id, unlock_message, first_read_reward) VALUES ('110101', '1101', '1', '1001', 'A Message from Mio', '2001', '', 'Open from the start', '[]');
INSERT INTO m_chara_episode (episode_id, chara_style_id, episode_no, scene_episode_id, title, self_unlock_id, other_unlock_id, unlock_message, first_read_reward) VALUES ('110201', '1102', '1', '1001', 'A Message from Mio', '2001', '', 'Open from the start', '[]');
INSERT INTO m_chara_episode (episode_id, chara_style_id, episode_no, scene_episode_id, title, self_unlock_id, other_unlock_id, unlock_message, first_read_reward) VALUES ('100601', '1006', '1', '1011', 'A Message from Rin', '2001', '', 'Open from the start', '[]');
INSERT INTO m_chara_episode (episode_id, chara_style_id, episode_no, scene_episode_id, title, self_unlock_id, other_unlock_id, unlock_message, first_read_reward) VALUES ('100301', '1003', '1', '1021', 'A Message from Sora', '2001', '', 'Open from the start', '[]');
INSERT INTO m_chara_episode (episode_id, chara_style_id, episode_no, scene_episode_id, title, self_unlock_id, other_unlock_id, unlock_message, first_read_reward) VALUES ('100401', '1004', '1', '1031', 'A Message from Hana', '2001', '', 'Open from the start', '[]');
INSERT INTO m_chara_story (chara_story_id, chara_style_id, episode_no, scene_story_id, title, self_unlock_id, other_unlock_id, unlock_message, voice_flg, bg_image_name, first_read_reward) VALUES ('100101', '1001', '1', '1001', 'Mio on Air', '2001', '', 'Open from the start', '0', 'story_background/bg_0001.png', '[{"item_type":3,"item_id":0,"item_quantity":1000}]');
INSERT INTO m_chara_story (chara_story_id, chara_style_id, episode_no, scene_story_id, title, self_unlock_id, other_unlock_id, unlock_message, voice_flg, bg_image_name, first_read_reward) VALUES ('100102', '1001', '2', '1002', 'Backstage Secrets', '2002', '', 'Raise Mio to Lv.5', '0', 'story_background/bg_0002.png', '[{"item_type":3,"item_id":0,"item_quantity":1000}]');
INSERT INTO m_unlock (unlock_id, dest_data, display_condition, unlock_condition, stage_id, story_id, event_id) VALUES ('2001', '', '', '[]', '0', '0', '0');
INSERT INTO m_unlock (unlock_id, dest_data, display_condition, unlock_condition, stage_id, story_id, event_id) VALUES ('2002', '', '', '[{"type":"STYLE_LV","chara_style_id":1001,"lv":5}]', '0', '0', '0');

-- m_message: labels and notices of the adventure and the episode screens (MST_MESSAGE.CHARA, MST_MESSAGE.STORY)
INSERT OR IGNORE INTO m_message (key, message) VALUES ('EPISODE_TITLE', 'Episodes');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UN_READ', 'Unread');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FULL_VIEW', 'Full View');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OVERLIMIT_UR', 'This episode is still locked. Raise this card to read it.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OVERLIMIT_SSR', 'This episode is still locked. Raise this card to read it.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_STORY_END', 'End');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_END_ADVENTUR_MESSAGE', 'End the story here?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_CPK_LOAD_ERROR_MESSAGE', 'The characters of this story could not be loaded.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SCENARIO_LOAD_ERROR_MESSAGE', 'The story could not be loaded.');

-- m_config (MST_CONFING): caps of the friend screen's lists (requests received / requests sent); the server
-- refuses a request beyond FRIEND_PENDING_MAX, friends beyond m_user_rank.friend_max
INSERT INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('FRIEND_REQUEST_MAX', '30', '30', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('FRIEND_PENDING_MAX', '30', '30', '2000-01-01 00:00:00', '2099-12-31 23:59:59');

-- m_message: texts the screens of this area read through MST_MESSAGE getters that had no row
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_CHAPTER_SELECT', 'Story');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_STORY_SELECT', 'Story');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_MAIN', 'Main story');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_SPECIAL', 'Special');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_EVENT', 'Event story');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_SPECIAL_STORY', 'Special');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_SIDE_STORY_NO', 'Part {0} Chapter {1} Side {2}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_SIDE_STORY_TITLE', 'Part {0} Chapter {1} Side {2}: {3}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_UNLOCK_BUTTON', 'Unlock');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_UNLOCK', 'Unlock');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_SCENARIO_LIVE_START', 'Start the story live');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_LIVE_SELECT', 'Story live');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_SKIP', 'Skip');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_READ_STORY', 'Read story');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_SCENARIO_LIVE_CONNENCTION_TEXT', 'Clear the story live {0} time(s) to unlock.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SCENARIO_LIVE_CONNECTION_MULTIPLE_TEXT', 'Clear the story lives {0} times in all to unlock.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_UNLOCK_STORY_ITEM_TEXT', 'Unlocking uses {0} story items. (You have {1}.)');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_RELEASE_PART_CONTENT', 'How to open Part {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_GET_UNLOCK_ITEM_CHECK', 'Unlock check');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_SCENARIO_UNLOCK_ITEM_CHECK_TITLE', 'Unlocked by the story live');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_STORY_UNLOCK_ITEM_CHECK_ATTENTION', 'Story items of Part {0} are used. An unlock can not be undone.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_STORY_UNLOCK_REWARD_CARD_TEXT', 'Part {0} reward: {1}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_STORY_UNLOCK_REWARD_ITEM_TEXT', 'Part {0} reward: {1} {2}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_UNLOCK_BY_SCENARIO_LIVE', 'Unlocked by the story live.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_UNLOCK_STORY', 'Part {0} Chapter {1} Story {2} "{3}" is unlocked.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_MOVIE_SKIP_CHECK', 'Skip the movie?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_ENDING_SKIP_CHECK', 'Skip the ending movie?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_PART_RELEASE_TITLE', 'New part opened');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHIORI_CHECK', 'Read on from the bookmark?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('EVENT_STORY_MODAL_TEXT', 'This story needs {0} event items. (You have {1}.)');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GO_EVENT_BUTTON', 'Go to event');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_UNRELEASED_PART_FORMAT', 'Part {0} is not open yet.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SCENARIO_PART_TWO_RELEASE', 'Part 2 is open!');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SCENARIO_PART_THREE_RELEASE', 'Part 3 is open!');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_ITEM_HAVE_FORMAT', 'Story items: {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_STORY', 'Part {0} Chapter {1} Story {2}: {3}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_STORY_CLEAR', 'Read Chapter {0} Story {1}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_CHARA_COUNT_IN_TEAM_FORMAT', '{0} x{1}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_CHARA_INCLUDE_ATTENTION', 'The current deck may not meet the condition.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_TEAM_INCLUDE_ATTENTION', 'The current deck does not meet the condition.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_CONDITION_LIVE_NO_USE_ASSIST_ITEM', 'Assist items can not be used in this live.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_SKILL_APPLY_RANGE_MAIN_ONLY', 'Skills work on the main lane only. ');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_SKILL_APPLY_RANGE_ALL', 'Skills work on every lane. ');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_SKILL_APPLY_RANGE_MAIN_ONLY_ATTENTION', 'Only the main lane''s skills work.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_SKILL_APPLY_RANGE_ALL_ATTENTION', 'Every lane''s skills work.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_ASSIST_USE_USE_ALLOWED', 'Assist items allowed. ');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNLOCK_ASSIST_USE_USE_PROHIBITED', 'No assist items. ');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DETAIL_CONDISION_TITLE', 'Condition');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_CONDITION_TITLE', 'Live condition');
-- m_ending_staff_roll / m_ending_staff_roll_group: the staff roll of ending 1 (APP_DEFINE.ENDING.TYPE.RANKING, which
-- the debug page's ending plays): one group of text rows (roll_type 1, centred), scrolled in scroll_speed seconds
INSERT INTO m_ending_staff_roll_group (roll_group_id, ending_id, scroll_speed, movie_flg) VALUES ('1', '1', '4', '0');
INSERT INTO m_ending_staff_roll (id, ending_id, roll_type, roll_group_id, text, image_name, aspect_type, movie_name, start_frame, end_frame) VALUES ('1', '1', '1', '1', 'Rabbit', '', '0', '', '0', '0');
INSERT INTO m_ending_staff_roll (id, ending_id, roll_type, roll_group_id, text, image_name, aspect_type, movie_name, start_frame, end_frame) VALUES ('2', '1', '1', '1', 'Thank you for playing', '', '0', '', '0', '0');
