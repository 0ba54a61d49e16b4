-- Master rows for the card screens (jobs 17-20): sale / storage settings, appeal skill levels, pudding (power-up)
-- items, over-limit and arousal items, two cards with an over-limit and arousal steps, and one Rabbit Note board
-- per idol. Formats the stand-in server reads: arousal_data_N and need_item are JSON lists
-- [{"item_id":..,"item_count":..}]; clear_reward is {"chara_status_up":{shout,beat,melody},"reward":[ItemApiData]}.

-- m_config (MST_CONFING): sale price factor, scout points on sale, member storage
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('SALE_PRICE_CONST_1', '0.5', '0.5', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('SCOUT_POINT_GET_FLG', '0', '0', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MEMBER_STORAGE_EXPAND_VALUE', '10', '10', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MEMBER_STORAGE_MAX_VALUE', '200', '200', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MEMBER_STORAGE_EXPAND_NEED_STONE_VALUE', '50', '50', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MEMBER_MOVE_TO_STORAGE_LIMIT_COUNT', '50', '50', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MEMBER_MOVE_TO_LIST_LIMIT_COUNT', '50', '50', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('CHARA_COUNT_ATTENTION_VALUE', '90', '90', '2000-01-01 00:00:00', '2099-12-31 23:59:59');

-- m_skill: levels 2-5 of the appeal skill 1 (exp = total skill exp for the level)
INSERT INTO m_skill (id, skill_id, lv, exp, name, live_comment, comment, skill_type, sort_type, next_skill_id, active_kind, active_param, active_ratio, finish_kind, finish_param, effect_kind, effect_param) VALUES ('1102', '1', '2', '20', 'Cheer', 'Score up', 'Raises the score a little.', '1', '1', '0', '3', '10', '3200', '1', '5', '32', '12');
INSERT INTO m_skill (id, skill_id, lv, exp, name, live_comment, comment, skill_type, sort_type, next_skill_id, active_kind, active_param, active_ratio, finish_kind, finish_param, effect_kind, effect_param) VALUES ('1103', '1', '3', '60', 'Cheer', 'Score up', 'Raises the score a little.', '1', '1', '0', '3', '10', '3400', '1', '5', '32', '14');
INSERT INTO m_skill (id, skill_id, lv, exp, name, live_comment, comment, skill_type, sort_type, next_skill_id, active_kind, active_param, active_ratio, finish_kind, finish_param, effect_kind, effect_param) VALUES ('1104', '1', '4', '120', 'Cheer', 'Score up', 'Raises the score a little.', '1', '1', '0', '3', '10', '3600', '1', '5', '32', '16');
INSERT INTO m_skill (id, skill_id, lv, exp, name, live_comment, comment, skill_type, sort_type, next_skill_id, active_kind, active_param, active_ratio, finish_kind, finish_param, effect_kind, effect_param) VALUES ('1105', '1', '5', '200', 'Cheer', 'Score up', 'Raises the score a lot.', '1', '1', '0', '3', '10', '3800', '1', '5', '32', '18');

-- m_pudding_item: power-up materials, one per attribute (1 shout, 2 beat, 3 melody)
INSERT INTO m_pudding_item (item_id, rare_id, name, powerup_exp, powerup_material_price, powerup_skill_exp, main_attribute_id, sorting_order, description) VALUES ('9001', '1', 'Shout Pudding', '150', '50', '5', '1', '1', 'A pudding that trains a Shout member.');
INSERT INTO m_pudding_item (item_id, rare_id, name, powerup_exp, powerup_material_price, powerup_skill_exp, main_attribute_id, sorting_order, description) VALUES ('9002', '1', 'Beat Pudding', '150', '50', '5', '2', '2', 'A pudding that trains a Beat member.');
INSERT INTO m_pudding_item (item_id, rare_id, name, powerup_exp, powerup_material_price, powerup_skill_exp, main_attribute_id, sorting_order, description) VALUES ('9003', '1', 'Melody Pudding', '150', '50', '5', '3', '3', 'A pudding that trains a Melody member.');

-- m_over_limit_item (card/deck/top user_overlimit_item)
INSERT INTO m_over_limit_item (item_id, name, comment) VALUES ('9101', 'Limit Ribbon', 'Used to break the limit of a UR member.');

-- m_arousal_item: arousal materials (type 1 attribute, 2 original, 3 UR); also the Rabbit Note grid items
INSERT INTO m_arousal_item (item_id, name, comment, type, rare_value, chara_profile_id) VALUES ('9201', 'Shout Soul', 'A soul for Shout members.', '1', '1', '0');
INSERT INTO m_arousal_item (item_id, name, comment, type, rare_value, chara_profile_id) VALUES ('9202', 'Mio Soul', 'A soul only Mio can use.', '2', '2', '1');
INSERT INTO m_arousal_item (item_id, name, comment, type, rare_value, chara_profile_id) VALUES ('9203', 'UR Soul', 'A soul for UR members.', '3', '4', '0');

-- two cards of Mio: 1101 (R) breaks its limit into 1102 (SR); style 1101 has two arousal steps
INSERT INTO m_chara_style (chara_style_id, scenario_type, avatar_item_id, animation_type, max_arousal_count, arousal_status_up_value, arousal_price, ur_evolution_material, max_ur_arousal_count, arousal_ur_status_up_value, arousal_ur_price, chara_filter_ids, arousal_data_1, arousal_data_2, arousal_data_3, arousal_data_4, arousal_data_5, arousal_data_6, arousal_data_7, arousal_data_8, arousal_data_9, arousal_ur_data_1, arousal_ur_data_2, arousal_ur_data_3, arousal_ur_data_4, arousal_ur_data_5, arousal_ur_data_6, arousal_ur_data_7, arousal_ur_data_8, arousal_ur_data_9, arousal_ur_data_10) VALUES ('1101', '1', '0', '1', '2', '50', '1000', '', '0', '0', '0', '1', '[{"item_id":9201,"item_count":2}]', '[{"item_id":9201,"item_count":3},{"item_id":9202,"item_count":1}]', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '');
INSERT INTO m_chara_style (chara_style_id, scenario_type, avatar_item_id, animation_type, max_arousal_count, arousal_status_up_value, arousal_price, ur_evolution_material, max_ur_arousal_count, arousal_ur_status_up_value, arousal_ur_price, chara_filter_ids, arousal_data_1, arousal_data_2, arousal_data_3, arousal_data_4, arousal_data_5, arousal_data_6, arousal_data_7, arousal_data_8, arousal_data_9, arousal_ur_data_1, arousal_ur_data_2, arousal_ur_data_3, arousal_ur_data_4, arousal_ur_data_5, arousal_ur_data_6, arousal_ur_data_7, arousal_ur_data_8, arousal_ur_data_9, arousal_ur_data_10) VALUES ('1102', '1', '0', '1', '1', '80', '2000', '', '0', '0', '0', '1', '[{"item_id":9201,"item_count":5}]', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '');
INSERT INTO m_chara (chara_id, chara_profile_id, chara_style_id, rare_id, name, team_id, label_id, production_id, main_attribute_id, tag1, tag2, tag3, max_lv, max_exp, growth_type, gacha_text, start_attribute_red_value, max_attribute_red_value, start_attribute_green_value, max_attribute_green_value, start_attribute_blue_value, max_attribute_blue_value, center_skill_id, appeal_skill_id, sale_price, powerup_exp, powerup_material_price, powerup_skill_exp, overlimit_chara_id, arousal_material_item_id1, arousal_material_item_id2, arousal_material_item_id3, material_storage_flg, additional_secret_flg, chara_gallery_open_date, additional_gacha_brooch, voice_ids, gacha_voice_ids) VALUES ('1101', '1', '1101', '2', 'Mio (R) Practice', '1', '1', '1', '1', '', '', '', '40', '5000', '1', 'Let us practice!', '210', '700', '150', '500', '140', '480', '2', '1', '150', '180', '80', '10', '1102', '9201', '9202', '0', '0', '0', '2000-01-01 00:00:00', '', '101', '101');
INSERT INTO m_chara (chara_id, chara_profile_id, chara_style_id, rare_id, name, team_id, label_id, production_id, main_attribute_id, tag1, tag2, tag3, max_lv, max_exp, growth_type, gacha_text, start_attribute_red_value, max_attribute_red_value, start_attribute_green_value, max_attribute_green_value, start_attribute_blue_value, max_attribute_blue_value, center_skill_id, appeal_skill_id, sale_price, powerup_exp, powerup_material_price, powerup_skill_exp, overlimit_chara_id, arousal_material_item_id1, arousal_material_item_id2, arousal_material_item_id3, material_storage_flg, additional_secret_flg, chara_gallery_open_date, additional_gacha_brooch, voice_ids, gacha_voice_ids) VALUES ('1102', '1', '1102', '3', 'Mio (SR) Practice', '1', '1', '1', '1', '', '', '', '60', '12000', '1', 'I broke my limit!', '320', '1300', '230', '900', '210', '860', '2', '1', '300', '300', '100', '15', '0', '9201', '0', '0', '0', '0', '2000-01-01 00:00:00', '', '101', '101');

-- m_growth_board: one board per idol (route 1)
INSERT INTO m_growth_board (board_id, route_id, chara_profile_id, board_name, img_url) VALUES ('1', '1', '1', 'Mio Note', '');
INSERT INTO m_growth_board (board_id, route_id, chara_profile_id, board_name, img_url) VALUES ('2', '1', '2', 'Rin Note', '');
INSERT INTO m_growth_board (board_id, route_id, chara_profile_id, board_name, img_url) VALUES ('3', '1', '3', 'Sora Note', '');
INSERT INTO m_growth_board (board_id, route_id, chara_profile_id, board_name, img_url) VALUES ('4', '1', '4', 'Hana Note', '');

-- m_growth_board_grid: per board a start (type 0), three lesson grids (type 1) and a goal (type 3);
-- grid_index = column * 5 + row; icon_type 0 start, 1 goal, 3/4/5 status shout/beat/melody; use_item_type 1 items and sp
INSERT INTO m_growth_board_grid (grid_unique_id, board_id, grid_id, grid_type, grid_index, prev_grid_id, grid_unlock_id, icon_type, lesson_id, rich_flg, need_sp, need_item, need_paid_coin, use_item_type, stamp_file_name, grid_reward_id, display_start_date) VALUES ('101', '1', '1', '0', '2', '0', '0', '0', '1', '0', '0', '', '0', '1', '', '0', '2000-01-01 00:00:00');
INSERT INTO m_growth_board_grid (grid_unique_id, board_id, grid_id, grid_type, grid_index, prev_grid_id, grid_unlock_id, icon_type, lesson_id, rich_flg, need_sp, need_item, need_paid_coin, use_item_type, stamp_file_name, grid_reward_id, display_start_date) VALUES ('102', '1', '2', '1', '7', '1', '0', '3', '1', '0', '10', '[{"item_id":9201,"item_count":1}]', '30', '1', '', '1', '2000-01-01 00:00:00');
INSERT INTO m_growth_board_grid (grid_unique_id, board_id, grid_id, grid_type, grid_index, prev_grid_id, grid_unlock_id, icon_type, lesson_id, rich_flg, need_sp, need_item, need_paid_coin, use_item_type, stamp_file_name, grid_reward_id, display_start_date) VALUES ('103', '1', '3', '1', '12', '2', '0', '4', '1', '0', '20', '[{"item_id":9201,"item_count":2}]', '50', '1', '', '2', '2000-01-01 00:00:00');
INSERT INTO m_growth_board_grid (grid_unique_id, board_id, grid_id, grid_type, grid_index, prev_grid_id, grid_unlock_id, icon_type, lesson_id, rich_flg, need_sp, need_item, need_paid_coin, use_item_type, stamp_file_name, grid_reward_id, display_start_date) VALUES ('104', '1', '4', '1', '17', '3', '0', '5', '1', '0', '30', '[{"item_id":9202,"item_count":1}]', '80', '1', '', '3', '2000-01-01 00:00:00');
INSERT INTO m_growth_board_grid (grid_unique_id, board_id, grid_id, grid_type, grid_index, prev_grid_id, grid_unlock_id, icon_type, lesson_id, rich_flg, need_sp, need_item, need_paid_coin, use_item_type, stamp_file_name, grid_reward_id, display_start_date) VALUES ('105', '1', '5', '3', '22', '4', '0', '1', '1', '0', '0', '', '0', '3', '', '4', '2000-01-01 00:00:00');
INSERT INTO m_growth_board_grid (grid_unique_id, board_id, grid_id, grid_type, grid_index, prev_grid_id, grid_unlock_id, icon_type, lesson_id, rich_flg, need_sp, need_item, need_paid_coin, use_item_type, stamp_file_name, grid_reward_id, display_start_date) VALUES ('201', '2', '1', '0', '2', '0', '0', '0', '1', '0', '0', '', '0', '1', '', '0', '2000-01-01 00:00:00');
INSERT INTO m_growth_board_grid (grid_unique_id, board_id, grid_id, grid_type, grid_index, prev_grid_id, grid_unlock_id, icon_type, lesson_id, rich_flg, need_sp, need_item, need_paid_coin, use_item_type, stamp_file_name, grid_reward_id, display_start_date) VALUES ('202', '2', '2', '1', '7', '1', '0', '4', '1', '0', '10', '[{"item_id":9201,"item_count":1}]', '30', '1', '', '2', '2000-01-01 00:00:00');
INSERT INTO m_growth_board_grid (grid_unique_id, board_id, grid_id, grid_type, grid_index, prev_grid_id, grid_unlock_id, icon_type, lesson_id, rich_flg, need_sp, need_item, need_paid_coin, use_item_type, stamp_file_name, grid_reward_id, display_start_date) VALUES ('203', '2', '3', '3', '12', '2', '0', '1', '1', '0', '0', '', '0', '3', '', '4', '2000-01-01 00:00:00');
INSERT INTO m_growth_board_grid (grid_unique_id, board_id, grid_id, grid_type, grid_index, prev_grid_id, grid_unlock_id, icon_type, lesson_id, rich_flg, need_sp, need_item, need_paid_coin, use_item_type, stamp_file_name, grid_reward_id, display_start_date) VALUES ('301', '3', '1', '0', '2', '0', '0', '0', '1', '0', '0', '', '0', '1', '', '0', '2000-01-01 00:00:00');
INSERT INTO m_growth_board_grid (grid_unique_id, board_id, grid_id, grid_type, grid_index, prev_grid_id, grid_unlock_id, icon_type, lesson_id, rich_flg, need_sp, need_item, need_paid_coin, use_item_type, stamp_file_name, grid_reward_id, display_start_date) VALUES ('302', '3', '2', '1', '7', '1', '0', '5', '1', '0', '10', '[{"item_id":9201,"item_count":1}]', '30', '1', '', '3', '2000-01-01 00:00:00');
INSERT INTO m_growth_board_grid (grid_unique_id, board_id, grid_id, grid_type, grid_index, prev_grid_id, grid_unlock_id, icon_type, lesson_id, rich_flg, need_sp, need_item, need_paid_coin, use_item_type, stamp_file_name, grid_reward_id, display_start_date) VALUES ('303', '3', '3', '3', '12', '2', '0', '1', '1', '0', '0', '', '0', '3', '', '4', '2000-01-01 00:00:00');
INSERT INTO m_growth_board_grid (grid_unique_id, board_id, grid_id, grid_type, grid_index, prev_grid_id, grid_unlock_id, icon_type, lesson_id, rich_flg, need_sp, need_item, need_paid_coin, use_item_type, stamp_file_name, grid_reward_id, display_start_date) VALUES ('401', '4', '1', '0', '2', '0', '0', '0', '1', '0', '0', '', '0', '1', '', '0', '2000-01-01 00:00:00');
INSERT INTO m_growth_board_grid (grid_unique_id, board_id, grid_id, grid_type, grid_index, prev_grid_id, grid_unlock_id, icon_type, lesson_id, rich_flg, need_sp, need_item, need_paid_coin, use_item_type, stamp_file_name, grid_reward_id, display_start_date) VALUES ('402', '4', '2', '1', '7', '1', '0', '3', '1', '0', '10', '[{"item_id":9201,"item_count":1}]', '30', '1', '', '1', '2000-01-01 00:00:00');
INSERT INTO m_growth_board_grid (grid_unique_id, board_id, grid_id, grid_type, grid_index, prev_grid_id, grid_unlock_id, icon_type, lesson_id, rich_flg, need_sp, need_item, need_paid_coin, use_item_type, stamp_file_name, grid_reward_id, display_start_date) VALUES ('403', '4', '3', '3', '12', '2', '0', '1', '1', '0', '0', '', '0', '3', '', '4', '2000-01-01 00:00:00');

-- m_growth_board_grid_reward
INSERT INTO m_growth_board_grid_reward (grid_reward_id, reward_text, reward_sub_text, clear_reward, profile_comment_id) VALUES ('1', 'Shout up', 'Shout +30', '{"chara_status_up":{"shout":30}}', '0');
INSERT INTO m_growth_board_grid_reward (grid_reward_id, reward_text, reward_sub_text, clear_reward, profile_comment_id) VALUES ('2', 'Beat up', 'Beat +30', '{"chara_status_up":{"beat":30}}', '0');
INSERT INTO m_growth_board_grid_reward (grid_reward_id, reward_text, reward_sub_text, clear_reward, profile_comment_id) VALUES ('3', 'Melody up', 'Melody +30', '{"chara_status_up":{"melody":30}}', '0');
INSERT INTO m_growth_board_grid_reward (grid_reward_id, reward_text, reward_sub_text, clear_reward, profile_comment_id) VALUES ('4', 'Goal', 'Gold 5,000', '{"reward":[{"item_type":3,"item_id":0,"item_quantity":5000}]}', '0');
INSERT INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('SELL_SELECT_MAX_VALUE', '50', '50', '2000-01-01 00:00:00', '2099-12-31 23:59:59');

-- m_chara_filter: the idols the card list's chara filter offers (ids match m_chara_style chara_filter_ids)
INSERT INTO m_chara_filter (chara_filter_id, name, sort_no) VALUES ('1', 'Mio', '1');
INSERT INTO m_chara_filter (chara_filter_id, name, sort_no) VALUES ('2', 'Rin', '2');
INSERT INTO m_chara_filter (chara_filter_id, name, sort_no) VALUES ('3', 'Sora', '3');
INSERT INTO m_chara_filter (chara_filter_id, name, sort_no) VALUES ('4', 'Hana', '4');

-- m_message: the texts the card, Rabbit Note, formation and daily-mission screens read (OR IGNORE: a key another area also adds keeps one row)
INSERT OR IGNORE INTO m_message (key, message) VALUES ('BUTTON_ITEM_CHECK', 'Check items');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('BUTTON_RUN_CHECK', 'Break the limit');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('BUTTON_UR_RUN_CHECK', 'Break the limit with items');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CENTER_SKILL_TITLE', 'Center skill');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NORMAL_SKILL_TITLE', 'Appeal skill');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_NO_SKILL_NAME_NORMAL', 'Appeal skill');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_OVER_UR_AROUSAL', 'UR awakening');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_UNDER_SSR_AROUSL', 'Awakening');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_OVER_UR_AROUSAL_MEMBER', 'UR awakening member');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_UNDER_SSR_AROUSL_MEMBER', 'Awakening member');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NEED_SOUL', 'Souls needed');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NO_AROUSAL_MAX', 'Awaken the member to the full first.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NO_OVERLIMIT', 'The limit can not be broken now.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NO_OVERLIMIT_CHARA', 'There is no other copy of this member.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NO_OVERLIMIT_ITEM', 'Limit-break items are short.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NO_SELECT_PARTNER', 'Choose a partner card.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OVERLIMIT_TITLE', 'Choose a partner');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OVERLIMIT_UR_TITLE', 'Items to use');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OVER_LIMIT_TARGET_CHARA_TITLE', 'After the limit break');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHORT_GOLD_MESSAGE', 'Not enough gold.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHORT_SOUL_MESSAGE', 'Not enough souls.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SORTAGE_OVERLIMIT', 'No partner to break the limit with.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('AROUSAL_ITEM_QUANTITY', '{0} needed / {1} owned');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NEED_GOLD_FORMAT', '{0:#,0} gold');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('QUANTITY_DOWN_FORMAT', '{0} owned, {1} left after');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('QUANTITY_LACK_FORMAT', '{0} owned, {1} short');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USER_HAVE_COUNT', 'Owned');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_AROUSAL', 'Awaken');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_AROUSAL_LOCK', 'No awakening');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_AROUSAL_MAX', 'Fully awakened');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_OVERLIMIT', 'Limit break');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_OVERLIMIT_LOCK', 'No limit break');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_POWER_UP', 'Power up');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_POWER_UP_MAX', 'Max level');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_OVER_SELECT', 'The level is full with the members chosen.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_TAB_0', 'Idols');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_TAB_1', 'Materials');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('POSSIBLE_UR_RUN', 'UR possible');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SKILL_EXP_GET', 'Skill up');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIST_AROUSAL_MESSAGE', 'Choose a member to awaken.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIST_FORMATION_MESSAGE', 'Choose a member for the deck.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIST_OVERLIMIT_MESSAGE', 'Choose a member to break the limit of.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIST_POWERUP_MESSAGE', 'Choose a member to power up.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MEMBER_FAREWELL', 'Farewell');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MOVE_TO_CHARA_LIST_BUTTON_TEXT', 'To the list');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MOVE_TO_CHARA_LIST_MESSAGE', 'Move these members to the list?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MOVE_TO_STORAGE_BUTTON_TEXT', 'To storage');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MOVE_TO_STORAGE_MESSAGE', 'Move these members to storage?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MOVE_TO_LIST_SUCCESS_MESSAGE', 'The members moved to the list.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MOVE_TO_STORAGE_SUCCESS_MESSAGE', 'The members moved to storage.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOTICE_STORAGE_EMPTY', 'Storage is empty.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOTICE_CHARA_MOVE', 'Choose members to move.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOSELECT_MEMBER_MESSAGE', 'No member is chosen.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOT_SELECT_MORE_MESSAGE', 'No more members can be chosen.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NO_STOCK_ITEM_MESSAGE', 'You have none of this item.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PUDDING_CANNOT_MOVE_TO_STORAGE', 'Materials can not go to storage.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TRANSITION_CHARA_LIST_BUTTON_NAME', 'Member list');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TRANSITION_CHARA_STORAGE_BUTTON_NAME', 'Storage');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SALE_MEMBER_CHEAK_MESSAGE', 'You got {0:#,0} gold.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SALE_NOT_SR_MESSAGE', 'Say farewell to {0} members for {1:#,0} gold?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SALE_SCOUT_MESSAGE', '
({0} scout points)');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MEMBER_STORAGE_MAX', 'Storage is full.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORAGE_EXPAND', 'Expand');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DISPLAY_GROUP_TITLE', 'Show');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PRIORITY_GROUP_TITLE', 'Priority');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SORT_GROUP_TITLE', 'Sort');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FILTER_BUTTON', 'Filter');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('BROOCH_SKILL_LEVEL_MAX', 'Max');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CANNOT_SET_HOME', 'This member can not be set on Home.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_LOCK', 'Lock');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HOME_SET_CHARA', 'Set {1} on Home in place of {0}?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HOME_RESET_CHARA', 'Return Home to the deck center?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SETTING_HOME', 'On Home');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SET_HOME', 'Set on Home');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TRUST', 'Trust');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_NO_SKILL', '-----');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_NO_SKILL_DESCRIPTION', 'No center skill.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_NO_SKILL_NAME_CENTER', 'No center');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHANGE_DECK_NAME', 'Enter a deck name.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHANGE_DECK_NAME_BUTTON', 'Rename');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DECK_EDIT_FAILED', 'A member can not be in the deck twice.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DECK_NAME_TITLE', 'Deck');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GROUP_FORMATION', 'Set in order');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIN_DECK', 'Main deck');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOT_CREATE_DECK', 'The deck has no center.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RECOMMEND_DECK', 'Fill the deck with the strongest members?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RECOMMEND_FORMATION', 'Recommended');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RESET_DECK', 'Empty this deck?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RESET_FORMATION', 'Reset');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SET_MAIN_DECK', 'Use as main deck');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ATTRIBUTE_BEAT_ENG', 'BEAT');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ATTRIBUTE_MELODY_ENG', 'MELODY');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ATTRIBUTE_SHOUT_ENG', 'SHOUT');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ATTRIBUTE_BEAT_JP', 'Beat');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ATTRIBUTE_MELODY_JP', 'Melody');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ATTRIBUTE_SHOUT_JP', 'Shout');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DEAD_END', 'This lesson is not open yet.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_ADD_VALUE', '+{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_GET_REWARD', 'Get {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_HAVE_COUNT', 'Owned {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_LESSON_FLAG', 'Lesson {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_NOTE_TITLE', '{0} Note');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_PROFILE', 'A profile of {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_STATUS_UP', '{0} +{1}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_STATUS_UP_TEXT', '{0} of the idol +{1}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_USE_SP', '
SP {0} used ({1} -> {2})');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_FREE_PAID_COIN', '{0} stones');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_PAID_COIN', '(paid {0})');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_USE_STONE', '{0} stones');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GRID_OPEN_NOTICE_ATTENTION', 'The idol got stronger!');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_ITEM', 'Hall item');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HAVE_STONE_2', 'Stones');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HOME_BG_RABBIT_NOTE', 'Home background');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OPENED', 'Opened');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OPEN_ITEM', 'Open with items');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OPEN_STONE', 'Open with stones');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PROFILE', 'Profile');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RABBIT_CHAT_BG', 'Chat background');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RABBIT_NOTE_OPEN_GRID_COVER_STONE', 'Open this lesson with stones?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RABBIT_NOTE_OPEN_GRID_SP', 'Open this lesson with SP?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RABBIT_NOTE_OPEN_GRID_SP_AND_ITEM', 'Open this lesson with the items and SP?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SP', 'SP');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STATUS_DETAIL', 'Growth');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STATUS_UP', 'Status up');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TRANSITION_MAP', 'To the lessons');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNIT_ITEM', 'x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UNIT_STONE', '{0} stones');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DAILY_MISSION_NONE_TEXT', 'No missions today.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GO_TO_LIVE', 'To lives');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_FILTER_MODAL_CHARA_PROFILE_ID', 'By idol');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_SORT_PRIORITY_OSIMEN', 'Favourite first');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_FILTER_MODAL_NOT_OWNED', 'Not owned');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_FILTER_MODAL_NONE', 'No filter');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_SORT_NEW', 'New');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_FILTER_CHARA_PROFILE_ID', 'By idol');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_SORT_RARE', 'Rarity');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_FILTER_MODAL_EVENT_SPECIAL_EFFECT', 'Event bonus');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_SORT_AROUSAL_COUNT', 'Awakening');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_SORT_TRUST', 'Trust');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_SORT_ATTRIBUTE', 'Attribute');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_FILTER_EVENT_SPECIAL_EFFECT', 'Event bonus');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DONE', 'OK');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_SORT_ATTRIBUTE_TOTAL_VALUE', 'Total');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_FILTER_MODAL_OWNED', 'Owned');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_FILTER_MODAL_LIVE_GET_TRUST_UP', 'Trust up');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_SORT_PRIORITY_NONE', 'None');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_SORT_PRIORITY_DECK', 'Deck first');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_SORT_ID', 'Number');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_FILTER_NONE', 'All');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_FILTER_NEXT_AROUSAL_UR', 'UR possible');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_SORT_STORAGE_INSERT', 'Stored');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_SORT_SCOUT_POINT', 'Scout points');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_FILTER_MODAL_MEMBER_SUCCESS_RATIO_UP', 'Success up');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_SORT_LEVEL', 'Level');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_FILTER_MODAL_NEXT_AROUSAL_UR', 'UR possible');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_FILTER_MODAL_APPEAL_SKILL', 'Appeal skill');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CARD_FILTER_MODAL_MEMBER_GET_EXP_UP', 'Exp up');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HIDE_CHARA_MESSAGE', 'This member is hidden.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('EVENT_SKILL', 'Event skill');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FILTER_GROUP_TITLE', 'Filter by member');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_MEMBER_BTN_TEXT', 'Remove');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RESET', 'Reset');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHORT_STELLA_MESSAGE', '{0} more stones are needed. Buy stones?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('UR_OVERLIMIT_HELP', 'Limit-break items raise the level limit of a UR member.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RECOMMEND_TITLE', 'Recommended deck');
