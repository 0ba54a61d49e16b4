-- Master rows of the hall and the minigames (hall stage and save slots, wardrobe, shop, friend visits; Rabbit Run;
-- Mofu; pudding factory), the stand-in game server's data: stubs/GameServer builds master.db from master_schema.sql,
-- master_data.sql and the area files. INSERT OR IGNORE: a key another file already holds (m_config) keeps that
-- file's row. Every column has a value; texts are this project's own placeholders.


-- m_config (MST_CONFING): the hall's cheer gauge (one point each ADD_YELL_SECOND), ornament storage (a new
-- account's size HALL_ORNAMENT_START_MAX, the server's own key; expansion by INCREMENT_MAX_ORNAMENT up to
-- MAX_ORNAMENT), the gold a like of a friend's hall gives (the server's own key), Rabbit Run revision, Mofu care
-- (points per care, cool time, visitor interval)
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('ADD_YELL_SECOND', '60', '60', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MAX_ORNAMENT', '100', '100', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('HALL_ORNAMENT_START_MAX', '30', '0', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('INCREMENT_MAX_ORNAMENT', '10', '10', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('INCREMENT_MAX_ORNAMENT_PAID_COIN', '10', '10', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MAX_ORNAMENT_LOCATE_COUNT', '20', '20', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('HALL_LIKE_REWARD_GAME_COIN', '20', '0', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('HALL_EFFECT_FLAG', '1', '1', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('RUN_GAME_REVISION', '1', '1', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MOFU_EVENT_CARE_COOLTIME', '60', '60', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MOFU_EVENT_CARE_RISE_PT', '10', '10', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MOFU_EVENT_VISITOR_INTERVAL_SECOND', '3600', '3600', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MOFU_DUST_STACK_MINUTES', '30', '30', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MOFU_EVENT_NIGHT_TIME', '22:00-06:00', '22:00-06:00', '2000-01-01 00:00:00', '2099-12-31 23:59:59');

-- m_avatar_attribute (MstAvatarAttribute)
INSERT OR IGNORE INTO m_avatar_attribute (attribute_id, name) VALUES ('1', 'Cute');
INSERT OR IGNORE INTO m_avatar_attribute (attribute_id, name) VALUES ('2', 'Cool');
INSERT OR IGNORE INTO m_avatar_attribute (attribute_id, name) VALUES ('3', 'Pop');

-- m_avatar_item (MstAvatarItem): category = Rabbit.Model.Hall.CATEGORY (1 idol, 2 stage item, 3 background,
-- 4 stage wall, 5 stage roof, 6 frame; 601 is sold in the shop). Idols: one item per chara_profile_id and costume_id (101-104 the first costumes,
-- owned from the start; 111 a second costume sold in the shop). Items with no m_avatar_exchange row are the ones
-- a new account owns. Level curve: max_exp spread evenly over max_lv; pool_exp = cheer gauge size.
INSERT OR IGNORE INTO m_avatar_item (avatar_item_id, category, position_group, slave_number, motion_flg, rare, chara_profile_id, costume_id, name, description, max_lv, max_exp, pool_exp, allow_direction, attribute_value, sell_price, self_unlock_id, attribute_list, release_date) VALUES ('101', '1', '0', '0', '1', '3', '1', '1', 'Mio (stage wear)', 'Mio in her first stage costume.', '5', '400', '30', '1', '10', '0', '0', '1', '2000-01-01 00:00:00');
INSERT OR IGNORE INTO m_avatar_item (avatar_item_id, category, position_group, slave_number, motion_flg, rare, chara_profile_id, costume_id, name, description, max_lv, max_exp, pool_exp, allow_direction, attribute_value, sell_price, self_unlock_id, attribute_list, release_date) VALUES ('102', '1', '0', '0', '1', '3', '2', '1', 'Rin (stage wear)', 'Rin in her first stage costume.', '5', '400', '30', '1', '10', '0', '0', '2', '2000-01-01 00:00:00');
INSERT OR IGNORE INTO m_avatar_item (avatar_item_id, category, position_group, slave_number, motion_flg, rare, chara_profile_id, costume_id, name, description, max_lv, max_exp, pool_exp, allow_direction, attribute_value, sell_price, self_unlock_id, attribute_list, release_date) VALUES ('103', '1', '0', '0', '1', '3', '3', '1', 'Sora (stage wear)', 'Sora in her first stage costume.', '5', '400', '30', '1', '10', '0', '0', '3', '2000-01-01 00:00:00');
INSERT OR IGNORE INTO m_avatar_item (avatar_item_id, category, position_group, slave_number, motion_flg, rare, chara_profile_id, costume_id, name, description, max_lv, max_exp, pool_exp, allow_direction, attribute_value, sell_price, self_unlock_id, attribute_list, release_date) VALUES ('104', '1', '0', '0', '1', '3', '4', '1', 'Hana (stage wear)', 'Hana in her first stage costume.', '5', '400', '30', '1', '10', '0', '0', '1,3', '2000-01-01 00:00:00');
INSERT OR IGNORE INTO m_avatar_item (avatar_item_id, category, position_group, slave_number, motion_flg, rare, chara_profile_id, costume_id, name, description, max_lv, max_exp, pool_exp, allow_direction, attribute_value, sell_price, self_unlock_id, attribute_list, release_date) VALUES ('111', '1', '0', '0', '1', '4', '1', '2', 'Mio (summer wear)', 'Mio in a light summer outfit.', '5', '400', '30', '1', '15', '0', '0', '1', '2000-01-01 00:00:00');
INSERT OR IGNORE INTO m_avatar_item (avatar_item_id, category, position_group, slave_number, motion_flg, rare, chara_profile_id, costume_id, name, description, max_lv, max_exp, pool_exp, allow_direction, attribute_value, sell_price, self_unlock_id, attribute_list, release_date) VALUES ('201', '2', '0', '0', '0', '1', '0', '0', 'Flower stand', 'A stand of flowers for the stage side.', '1', '0', '0', '1', '2', '50', '0', '1', '2000-01-01 00:00:00');
INSERT OR IGNORE INTO m_avatar_item (avatar_item_id, category, position_group, slave_number, motion_flg, rare, chara_profile_id, costume_id, name, description, max_lv, max_exp, pool_exp, allow_direction, attribute_value, sell_price, self_unlock_id, attribute_list, release_date) VALUES ('202', '2', '0', '0', '0', '2', '0', '0', 'Balloon bunch', 'Balloons that sway above the stage.', '1', '0', '0', '1', '3', '80', '0', '3', '2000-01-01 00:00:00');
INSERT OR IGNORE INTO m_avatar_item (avatar_item_id, category, position_group, slave_number, motion_flg, rare, chara_profile_id, costume_id, name, description, max_lv, max_exp, pool_exp, allow_direction, attribute_value, sell_price, self_unlock_id, attribute_list, release_date) VALUES ('301', '3', '0', '0', '0', '1', '0', '0', 'Starry backdrop', 'A night sky behind the stage.', '1', '0', '0', '0', '1', '0', '0', '2', '2000-01-01 00:00:00');
INSERT OR IGNORE INTO m_avatar_item (avatar_item_id, category, position_group, slave_number, motion_flg, rare, chara_profile_id, costume_id, name, description, max_lv, max_exp, pool_exp, allow_direction, attribute_value, sell_price, self_unlock_id, attribute_list, release_date) VALUES ('401', '4', '0', '0', '0', '1', '0', '0', 'Brick wall', 'The hall''s first wall.', '1', '0', '0', '0', '1', '0', '0', '1', '2000-01-01 00:00:00');
INSERT OR IGNORE INTO m_avatar_item (avatar_item_id, category, position_group, slave_number, motion_flg, rare, chara_profile_id, costume_id, name, description, max_lv, max_exp, pool_exp, allow_direction, attribute_value, sell_price, self_unlock_id, attribute_list, release_date) VALUES ('501', '5', '0', '0', '0', '1', '0', '0', 'Spotlight roof', 'A roof rigged with spotlights.', '1', '0', '0', '0', '1', '0', '0', '3', '2000-01-01 00:00:00');
INSERT OR IGNORE INTO m_avatar_item (avatar_item_id, category, position_group, slave_number, motion_flg, rare, chara_profile_id, costume_id, name, description, max_lv, max_exp, pool_exp, allow_direction, attribute_value, sell_price, self_unlock_id, attribute_list, release_date) VALUES ('601', '6', '1', '0', '0', '2', '0', '0', 'Gold frame', 'A gilded frame around the stage.', '1', '0', '0', '0', '2', '60', '0', '2', '2000-01-01 00:00:00');

-- m_avatar_motion (MstAvatarMotion): motion_category = MOTION_CATEGORY (1 hall, 2 talk, 3 special, 4 ornament),
-- situation = SITUATION (1 walk, 2 run, 3 standby, 4 auto, 5 jump, 6 tap, 7 appeal, 8 drag, 9 back stage, 10-12 live,
-- 13-15 unlock motions, 16/17 pickup, 1000/1001 live random/effect) and MST_AVATAR_MOTION (18 natural, 19 fatigue,
-- 20 daydreaming); file_name = the spine animation (the hall motions N01-N15: the shop plays N03 as standby and picks from N04,
-- N07, N08, N09, N13, N14 when its play button is tapped); the special 17 is an unlock motion (15): a screen caches a special's
-- effect only once it is learned, and the hall's appeal and the wardrobe's random pick leave unlock situations out
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('1', 'Walk', 'Walks across the stage.', 'N01', '0', '1', '1');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('2', 'Run', 'Runs across the stage.', 'N02', '0', '1', '2');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('3', 'Standby', 'Waits in place.', 'N03', '0', '1', '3');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('4', 'Tap', 'Reacts to a tap.', 'N04', '0', '1', '6');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('5', 'Appeal', 'Strikes a pose.', 'N05', '1', '1', '7');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('6', 'Drag', 'Dangles while carried.', 'N06', '0', '1', '8');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('7', 'Back stage', 'Gets ready behind the curtain.', 'N07', '0', '1', '9');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('8', 'Pickup in', 'Is lifted up.', 'N08', '0', '1', '16');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('9', 'Pickup out', 'Is set down.', 'N09', '0', '1', '17');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('10', 'Natural', 'Stands at ease.', 'N10', '0', '1', '18');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('11', 'Tired', 'Catches her breath.', 'N11', '0', '1', '19');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('12', 'Dozing', 'Nods off.', 'N12', '0', '1', '20');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('13', 'Wave', 'Waves to the audience.', 'N13', '0', '1', '13');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('14', 'Spin', 'Spins on the spot.', 'N14', '0', '1', '14');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('15', 'Jump', 'Jumps for joy.', 'N15', '0', '1', '15');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('16', 'Chat', 'Talks with a friend.', 'talk', '0', '2', '3');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('17', 'Sparkle', 'Shines in the spotlight.', 'special', '2', '3', '15');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('18', 'Sway', 'Sways gently.', 'sway', '0', '4', '3');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('19', 'Auto', 'Moves on her own.', 'auto', '0', '1', '4');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('20', 'Jump', 'Hops in place.', 'jump', '0', '1', '5');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('21', 'Live', 'Sings on stage.', 'live', '0', '1', '10');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('22', 'Before live', 'Warms up for the live.', 'before_live', '0', '1', '11');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('23', 'After live', 'Bows after the live.', 'after_live', '0', '1', '12');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('24', 'Live dance', 'Dances during the live.', 'live_random', '0', '1', '1000');
INSERT OR IGNORE INTO m_avatar_motion (motion_id, name, description, file_name, effect_resource_id, motion_category, situation) VALUES ('25', 'Live spark', 'Shines during the live.', 'live_effect', '1', '1', '1001');

-- m_avatar_unlock (MstAvatarUnlock): motions an idol learns on reaching unlock_lv (the server's motion_list)
INSERT OR IGNORE INTO m_avatar_unlock (avatar_unlock_id, avatar_item_id, unlock_lv, avatar_motion_id, motion_id, bonus_item) VALUES ('1', '101', '2', '13', '13', '0');
INSERT OR IGNORE INTO m_avatar_unlock (avatar_unlock_id, avatar_item_id, unlock_lv, avatar_motion_id, motion_id, bonus_item) VALUES ('2', '101', '3', '14', '14', '0');
INSERT OR IGNORE INTO m_avatar_unlock (avatar_unlock_id, avatar_item_id, unlock_lv, avatar_motion_id, motion_id, bonus_item) VALUES ('3', '101', '5', '17', '17', '0');
INSERT OR IGNORE INTO m_avatar_unlock (avatar_unlock_id, avatar_item_id, unlock_lv, avatar_motion_id, motion_id, bonus_item) VALUES ('4', '102', '2', '13', '13', '0');
INSERT OR IGNORE INTO m_avatar_unlock (avatar_unlock_id, avatar_item_id, unlock_lv, avatar_motion_id, motion_id, bonus_item) VALUES ('5', '102', '3', '15', '15', '0');
INSERT OR IGNORE INTO m_avatar_unlock (avatar_unlock_id, avatar_item_id, unlock_lv, avatar_motion_id, motion_id, bonus_item) VALUES ('6', '103', '2', '14', '14', '0');
INSERT OR IGNORE INTO m_avatar_unlock (avatar_unlock_id, avatar_item_id, unlock_lv, avatar_motion_id, motion_id, bonus_item) VALUES ('7', '104', '2', '15', '15', '0');
INSERT OR IGNORE INTO m_avatar_unlock (avatar_unlock_id, avatar_item_id, unlock_lv, avatar_motion_id, motion_id, bonus_item) VALUES ('8', '111', '2', '13', '13', '0');
INSERT OR IGNORE INTO m_avatar_unlock (avatar_unlock_id, avatar_item_id, unlock_lv, avatar_motion_id, motion_id, bonus_item) VALUES ('9', '201', '1', '18', '18', '0');

-- m_avatar_skill (MstAvatarSkill): the skill an idol has from avatar_lv (the server's skill_id)
INSERT OR IGNORE INTO m_avatar_skill (skill_id, avatar_item_id, name, description, avatar_lv) VALUES ('1', '101', 'Bright smile', 'Cheers gather a little faster.', '1');
INSERT OR IGNORE INTO m_avatar_skill (skill_id, avatar_item_id, name, description, avatar_lv) VALUES ('2', '101', 'Radiant smile', 'Cheers gather faster.', '4');
INSERT OR IGNORE INTO m_avatar_skill (skill_id, avatar_item_id, name, description, avatar_lv) VALUES ('3', '102', 'Cool gaze', 'Fans stay longer.', '1');
INSERT OR IGNORE INTO m_avatar_skill (skill_id, avatar_item_id, name, description, avatar_lv) VALUES ('4', '103', 'Sky voice', 'The hall sounds brighter.', '1');
INSERT OR IGNORE INTO m_avatar_skill (skill_id, avatar_item_id, name, description, avatar_lv) VALUES ('5', '104', 'Flower step', 'Dances light as petals.', '1');
INSERT OR IGNORE INTO m_avatar_skill (skill_id, avatar_item_id, name, description, avatar_lv) VALUES ('6', '111', 'Summer breeze', 'Cheers gather a little faster.', '1');

-- m_avatar_message (MstAvatarMessage): speech bubbles on the hall stage
INSERT OR IGNORE INTO m_avatar_message (message_id, avatar_item_id, text) VALUES ('1', '101', 'Let''s do our best today!');
INSERT OR IGNORE INTO m_avatar_message (message_id, avatar_item_id, text) VALUES ('2', '101', 'Did you come to watch?');
INSERT OR IGNORE INTO m_avatar_message (message_id, avatar_item_id, text) VALUES ('3', '102', 'Keep up with me.');
INSERT OR IGNORE INTO m_avatar_message (message_id, avatar_item_id, text) VALUES ('4', '103', 'The sky is so clear!');
INSERT OR IGNORE INTO m_avatar_message (message_id, avatar_item_id, text) VALUES ('5', '104', 'The flowers smell nice.');
INSERT OR IGNORE INTO m_avatar_message (message_id, avatar_item_id, text) VALUES ('6', '111', 'Summer is here!');

-- m_avatar_talk (MstAvatarTalk): talks of the hall's talk list; the idols a talk needs (avatar_item_id_1-4, 0 for
-- none) must all be owned (talk 2 needs the shop's 111)
INSERT OR IGNORE INTO m_avatar_talk (talk_id, name, lv, avatar_item_id_1, avatar_item_id_2, avatar_item_id_3, avatar_item_id_4) VALUES ('1', 'After the show', '1', '101', '102', '0', '0');
INSERT OR IGNORE INTO m_avatar_talk (talk_id, name, lv, avatar_item_id_1, avatar_item_id_2, avatar_item_id_3, avatar_item_id_4) VALUES ('2', 'Summer plans', '2', '111', '103', '0', '0');

-- m_avatar_talk_scene (MstAvatarTalkScene): the lines of a talk in sequence_no order
INSERT OR IGNORE INTO m_avatar_talk_scene (scene_id, talk_id, sequence_no, command_name, parameter, avatar_id, motion_id, actor_name, message, name_color, name_plate_id, text_color, balloon_type, position_type, input_wait_state, image_name) VALUES ('1', '1', '1', 'talk', '', '101', '0', 'Mio', 'Rin, we did it! The hall was full.', '#FFFFFF', '1', 'FFFFFF', '1', '1', '1', '');
INSERT OR IGNORE INTO m_avatar_talk_scene (scene_id, talk_id, sequence_no, command_name, parameter, avatar_id, motion_id, actor_name, message, name_color, name_plate_id, text_color, balloon_type, position_type, input_wait_state, image_name) VALUES ('2', '1', '2', 'talk', '', '102', '0', 'Rin', 'Don''t relax yet. Tomorrow we practise again.', '#FFFFFF', '1', 'FFFFFF', '1', '0', '1', '');
INSERT OR IGNORE INTO m_avatar_talk_scene (scene_id, talk_id, sequence_no, command_name, parameter, avatar_id, motion_id, actor_name, message, name_color, name_plate_id, text_color, balloon_type, position_type, input_wait_state, image_name) VALUES ('3', '1', '3', 'talk', '', '101', '0', 'Mio', 'Then let''s go home and rest!', '#FFFFFF', '1', 'FFFFFF', '1', '1', '1', '');
INSERT OR IGNORE INTO m_avatar_talk_scene (scene_id, talk_id, sequence_no, command_name, parameter, avatar_id, motion_id, actor_name, message, name_color, name_plate_id, text_color, balloon_type, position_type, input_wait_state, image_name) VALUES ('4', '2', '1', 'talk', '', '111', '0', 'Mio', 'How do I look in summer wear?', '#FFFFFF', '1', 'FFFFFF', '1', '1', '1', '');
INSERT OR IGNORE INTO m_avatar_talk_scene (scene_id, talk_id, sequence_no, command_name, parameter, avatar_id, motion_id, actor_name, message, name_color, name_plate_id, text_color, balloon_type, position_type, input_wait_state, image_name) VALUES ('5', '2', '2', 'talk', '', '103', '0', 'Sora', 'Like the sky in July!', '#FFFFFF', '1', 'FFFFFF', '1', '0', '1', '');

-- m_avatar_exchange (MstAvatarExchange): the hall shop; price_item_type = PriceItemType (3 gold, 14 sp);
-- limit_type 0 none, 1 total (limit_count over all time), 2 daily
INSERT OR IGNORE INTO m_avatar_exchange (exchange_id, avatar_item_id, name, description, category, price_item_type, price, limit_type, limit_count, promotion_type, open_date, close_date) VALUES ('1', '111', 'Mio (summer wear)', 'A new costume for Mio.', '1', '3', '500', '1', '1', '1', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_avatar_exchange (exchange_id, avatar_item_id, name, description, category, price_item_type, price, limit_type, limit_count, promotion_type, open_date, close_date) VALUES ('2', '201', 'Flower stand', 'Decorate the stage side.', '2', '3', '100', '0', '0', '0', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_avatar_exchange (exchange_id, avatar_item_id, name, description, category, price_item_type, price, limit_type, limit_count, promotion_type, open_date, close_date) VALUES ('3', '202', 'Balloon bunch', 'Balloons over the stage.', '2', '14', '5', '2', '3', '0', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_avatar_exchange (exchange_id, avatar_item_id, name, description, category, price_item_type, price, limit_type, limit_count, promotion_type, open_date, close_date) VALUES ('4', '601', 'Gold frame', 'Frame the whole stage in gold.', '6', '3', '300', '1', '1', '0', '2000-01-01 00:00:00', '2099-12-31 23:59:59');

-- m_avatar_sample (MstAvatarSampleData): the shop's sample sets (its footer banner, HallSampleSetDialog); colours
-- are HTML colours (MstAvatarSampleData.ToColor logs one it cannot read and uses white: sample 3's backface)
INSERT OR IGNORE INTO m_avatar_sample (sample_id, name, open_date, close_date, name_color, date_color, backface_color) VALUES ('1', 'Summer stage', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '#FFFFFF', '#FFFF00', '#3399FF');
INSERT OR IGNORE INTO m_avatar_sample (sample_id, name, open_date, close_date, name_color, date_color, backface_color) VALUES ('2', 'Night concert', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '#FFFF00', '#FFFFFF', '#000066');
INSERT OR IGNORE INTO m_avatar_sample (sample_id, name, open_date, close_date, name_color, date_color, backface_color) VALUES ('3', 'Flower garden', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '#FFFFFF', '#FFFFFF', '#FF99GG');

-- m_event_mofu_chara (MstEventMofuChara): the mofu and its visitors (type 0 the mofu, IsMainAvatar; 2 a visitor idol)
INSERT OR IGNORE INTO m_event_mofu_chara (mofu_chara_id, type, chara_profile_id) VALUES ('1', '0', '0');
INSERT OR IGNORE INTO m_event_mofu_chara (mofu_chara_id, type, chara_profile_id) VALUES ('2', '2', '1');
INSERT OR IGNORE INTO m_event_mofu_chara (mofu_chara_id, type, chara_profile_id) VALUES ('3', '2', '2');

-- m_event_mofu_item (MstEventMofuItem): item_type 1 the mofu coin, 2 care items (usable), 3 treasures (collected)
INSERT OR IGNORE INTO m_event_mofu_item (item_id, item_type, mofu_chara_id, name, description) VALUES ('1', '1', '0', 'Mofu coin', 'Trade these for ornaments.');
INSERT OR IGNORE INTO m_event_mofu_item (item_id, item_type, mofu_chara_id, name, description) VALUES ('11', '2', '1', 'Carrot', 'The mofu''s favourite snack.');
INSERT OR IGNORE INTO m_event_mofu_item (item_id, item_type, mofu_chara_id, name, description) VALUES ('12', '2', '1', 'Soft brush', 'Makes the fur extra fluffy.');
INSERT OR IGNORE INTO m_event_mofu_item (item_id, item_type, mofu_chara_id, name, description) VALUES ('21', '3', '1', 'Shiny pebble', 'Found by the mofu in the garden.');
INSERT OR IGNORE INTO m_event_mofu_item (item_id, item_type, mofu_chara_id, name, description) VALUES ('22', '3', '2', 'Hair ribbon', 'Mio left it behind.');
INSERT OR IGNORE INTO m_event_mofu_item (item_id, item_type, mofu_chara_id, name, description) VALUES ('23', '3', '3', 'Guitar pick', 'Rin dropped it.');

-- m_event_mofu_exchange_item (MstEventMofuExchangeItem): coins for care items (get_item_id = m_event_mofu_item, item_type 2)
INSERT OR IGNORE INTO m_event_mofu_exchange_item (exchange_id, need_coin, get_item_id, max_exchnage_count) VALUES ('1', '20', '11', '3');
INSERT OR IGNORE INTO m_event_mofu_exchange_item (exchange_id, need_coin, get_item_id, max_exchnage_count) VALUES ('2', '40', '12', '1');

-- m_event_mofu_motion (MstEventMofuMotion): motions per character and situation, picked by rate as weight
-- (GetEventMofuMotionBySituation); situations 1-5 cover the commands' defaultSituationId (set on the prefabs) and
-- MofuGameAvatarIdleCommand.leaveSituation (2): 1 idle, 2 leave, 3 item/meal, 4 reward, 5 sleep
INSERT OR IGNORE INTO m_event_mofu_motion (id, motion_id, mofu_chara_id, file_name, effect_resource_id, rate, situation) VALUES ('1', '101', '1', 'idle', '0', '10', '1');
INSERT OR IGNORE INTO m_event_mofu_motion (id, motion_id, mofu_chara_id, file_name, effect_resource_id, rate, situation) VALUES ('2', '102', '1', 'idle_sniff', '0', '5', '1');
INSERT OR IGNORE INTO m_event_mofu_motion (id, motion_id, mofu_chara_id, file_name, effect_resource_id, rate, situation) VALUES ('3', '103', '1', 'leave', '0', '10', '2');
INSERT OR IGNORE INTO m_event_mofu_motion (id, motion_id, mofu_chara_id, file_name, effect_resource_id, rate, situation) VALUES ('4', '104', '1', 'eat', '0', '10', '3');
INSERT OR IGNORE INTO m_event_mofu_motion (id, motion_id, mofu_chara_id, file_name, effect_resource_id, rate, situation) VALUES ('5', '105', '1', 'happy', '0', '10', '4');
INSERT OR IGNORE INTO m_event_mofu_motion (id, motion_id, mofu_chara_id, file_name, effect_resource_id, rate, situation) VALUES ('6', '106', '1', 'sleep', '0', '10', '5');
INSERT OR IGNORE INTO m_event_mofu_motion (id, motion_id, mofu_chara_id, file_name, effect_resource_id, rate, situation) VALUES ('7', '201', '2', 'idle', '0', '10', '1');
INSERT OR IGNORE INTO m_event_mofu_motion (id, motion_id, mofu_chara_id, file_name, effect_resource_id, rate, situation) VALUES ('8', '202', '2', 'leave', '0', '10', '2');
INSERT OR IGNORE INTO m_event_mofu_motion (id, motion_id, mofu_chara_id, file_name, effect_resource_id, rate, situation) VALUES ('9', '203', '2', 'give_item', '0', '10', '3');
INSERT OR IGNORE INTO m_event_mofu_motion (id, motion_id, mofu_chara_id, file_name, effect_resource_id, rate, situation) VALUES ('10', '204', '2', 'happy', '0', '10', '4');
INSERT OR IGNORE INTO m_event_mofu_motion (id, motion_id, mofu_chara_id, file_name, effect_resource_id, rate, situation) VALUES ('11', '301', '3', 'idle', '0', '10', '1');
INSERT OR IGNORE INTO m_event_mofu_motion (id, motion_id, mofu_chara_id, file_name, effect_resource_id, rate, situation) VALUES ('12', '302', '3', 'leave', '0', '10', '2');
INSERT OR IGNORE INTO m_event_mofu_motion (id, motion_id, mofu_chara_id, file_name, effect_resource_id, rate, situation) VALUES ('13', '303', '3', 'give_item', '0', '10', '3');
INSERT OR IGNORE INTO m_event_mofu_motion (id, motion_id, mofu_chara_id, file_name, effect_resource_id, rate, situation) VALUES ('14', '304', '3', 'happy', '0', '10', '4');

-- m_pudding_factory_category (MstPuddingFactoryCategory): category_id = PUDDING_CATEGORY; one part per layer depth
-- (PuddingPresenter draws depth d on layer d - 1). Category 0 (the pudding's main parts: skin 4, line 6, eye 7,
-- caramel 8, whose depths are their ids) has no row; the other categories take the depths the main parts leave free.
INSERT OR IGNORE INTO m_pudding_factory_category (category_id, sort_no, layer_depth) VALUES ('1', '1', '1');
INSERT OR IGNORE INTO m_pudding_factory_category (category_id, sort_no, layer_depth) VALUES ('2', '2', '2');
INSERT OR IGNORE INTO m_pudding_factory_category (category_id, sort_no, layer_depth) VALUES ('3', '3', '3');
INSERT OR IGNORE INTO m_pudding_factory_category (category_id, sort_no, layer_depth) VALUES ('5', '4', '5');

-- m_pudding_factory_item (MstPuddingFactoryItem): change_color 1 = can be recoloured; ids other than the main parts'
INSERT OR IGNORE INTO m_pudding_factory_item (item_id, category_id, sort_no, item_name, change_color, release_date) VALUES ('11', '1', '1', 'Starry sky', '0', '2000-01-01 00:00:00');
INSERT OR IGNORE INTO m_pudding_factory_item (item_id, category_id, sort_no, item_name, change_color, release_date) VALUES ('12', '1', '2', 'Candy shop', '0', '2000-01-01 00:00:00');
INSERT OR IGNORE INTO m_pudding_factory_item (item_id, category_id, sort_no, item_name, change_color, release_date) VALUES ('21', '2', '1', 'Polka dots', '1', '2000-01-01 00:00:00');
INSERT OR IGNORE INTO m_pudding_factory_item (item_id, category_id, sort_no, item_name, change_color, release_date) VALUES ('31', '3', '1', 'Ribbon', '1', '2000-01-01 00:00:00');
INSERT OR IGNORE INTO m_pudding_factory_item (item_id, category_id, sort_no, item_name, change_color, release_date) VALUES ('51', '5', '1', 'Smile', '0', '2000-01-01 00:00:00');
INSERT OR IGNORE INTO m_pudding_factory_item (item_id, category_id, sort_no, item_name, change_color, release_date) VALUES ('52', '5', '2', 'Wink', '0', '2000-01-01 00:00:00');

-- m_pudding_factory_default_item (MstPuddingFactoryDefaultItem): the pudding a reset starts from (the main parts)
INSERT OR IGNORE INTO m_pudding_factory_default_item (layer_depth, item_id, color) VALUES ('4', '4', '#F6D37B');
INSERT OR IGNORE INTO m_pudding_factory_default_item (layer_depth, item_id, color) VALUES ('6', '6', '#7A4A1E');
INSERT OR IGNORE INTO m_pudding_factory_default_item (layer_depth, item_id, color) VALUES ('7', '7', '#000000');
INSERT OR IGNORE INTO m_pudding_factory_default_item (layer_depth, item_id, color) VALUES ('8', '8', '#7A4A1E');

-- m_sub_tutorial (MstSubTutorialData): the hall's set-mode hint (prefab_type 30 = PAGE_PREFAB,
-- Prefabs/Pages/SubTutorial/SubTutorialPanel_280110); once seen, the shop, costume and friend buttons work
INSERT OR IGNORE INTO m_sub_tutorial (sub_tutorial_id, file_path, message, prefab_type, panel_id, params, actor_id) VALUES ('280110', '', '', '30', '280110', '', '0');
-- Rabbit Run's "How to play" (RunGameTitlePanelController.OnTutorial, panel 2701 RUN_GAME_TITLE) and the mofu's detail
-- button (MofuGameTopPanelController.OnDetailButton, panel 3101 MOFU_GAME_TOP; also on the first visit): their how-to
-- pages, prefab_type 112 = IMAGE_MODAL, which LoadSubTutorialItem gathers into one paged ImageListDialog
INSERT OR IGNORE INTO m_sub_tutorial (sub_tutorial_id, file_path, message, prefab_type, panel_id, params, actor_id) VALUES ('270101', 'sub_tutorial/run_game/run_game_howto_01.png', '', '112', '2701', '', '0');
INSERT OR IGNORE INTO m_sub_tutorial (sub_tutorial_id, file_path, message, prefab_type, panel_id, params, actor_id) VALUES ('270102', 'sub_tutorial/run_game/run_game_howto_02.png', '', '112', '2701', '', '0');
INSERT OR IGNORE INTO m_sub_tutorial (sub_tutorial_id, file_path, message, prefab_type, panel_id, params, actor_id) VALUES ('270103', 'sub_tutorial/run_game/run_game_howto_03.png', '', '112', '2701', '', '0');
INSERT OR IGNORE INTO m_sub_tutorial (sub_tutorial_id, file_path, message, prefab_type, panel_id, params, actor_id) VALUES ('310101', 'sub_tutorial/mofu_game/mofu_game_howto_01.png', '', '112', '3101', '', '0');
INSERT OR IGNORE INTO m_sub_tutorial (sub_tutorial_id, file_path, message, prefab_type, panel_id, params, actor_id) VALUES ('310102', 'sub_tutorial/mofu_game/mofu_game_howto_02.png', '', '112', '3101', '', '0');
INSERT OR IGNORE INTO m_sub_tutorial (sub_tutorial_id, file_path, message, prefab_type, panel_id, params, actor_id) VALUES ('310103', 'sub_tutorial/mofu_game/mofu_game_howto_03.png', '', '112', '3101', '', '0');
-- then the mofu's care pages, prefab_type 113 = IMAGE_TEXT_MODAL, gathered into one paged ImageTextListDialog (image and text)
INSERT OR IGNORE INTO m_sub_tutorial (sub_tutorial_id, file_path, message, prefab_type, panel_id, params, actor_id) VALUES ('310104', 'sub_tutorial/mofu_game/mofu_game_howto_04.png', 'Each care raises the care points; at the target the mofu gives a reward.', '113', '3101', '', '0');
INSERT OR IGNORE INTO m_sub_tutorial (sub_tutorial_id, file_path, message, prefab_type, panel_id, params, actor_id) VALUES ('310105', 'sub_tutorial/mofu_game/mofu_game_howto_05.png', 'Trade mofu coins for care items in the shop.', '113', '3101', '', '0');

-- m_message (MST_MESSAGE): texts of the hall, Rabbit Run, Mofu and pudding factory screens (keys the other areas also
-- read are INSERT OR IGNORE like the rest)
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TUTORIAL_SET', 'Drag idols and ornaments onto the stage.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TUTORIAL_SET_SAVE', 'Save a stage you like to a slot.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TUTORIAL_SET_RESET', 'Reset takes everything off the stage.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TUTORIAL_SET_END', 'Tap Done when the stage is ready.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('AVATAR_ITEM_NEED_EXP', 'Next level: {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('AVATAR_LEVEL', 'Level');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('AVATAR_LIST', 'List');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('AVATAR_LV_MAX', 'Max level');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('AVATAR_MOTION', 'Motions');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('AVATAR_SAVE', 'Save');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('AVATAR_SET_BRING_FORWARD', 'Forward');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('AVATAR_SET_DONE', 'Done');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('AVATAR_SET_FLIP', 'Flip');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('AVATAR_SET_LOAD', 'Load');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('AVATAR_SET_SEND_BACKWARD', 'Backward');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('BACKSTAGE_BUTTON', 'Backstage');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('BACKSTAGE_CLOTH', 'Costumes');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('BACKSTAGE_ORNAMENT', 'Ornaments');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('BACKSTAGE_ORNAMENT_LEAVE', 'Sell');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('BACKSTAGE_WEAR', 'Wear');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('BACK_UNSAVE', 'Back');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHANGE_CLOTH', 'Change');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('EXCHANGE_DIRECT', 'The trade is done.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('EXCHANGE_DIRECT_CONVERT', '{0} became {1}.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('EXCHANGE_HAVE_ITEM', 'Owned');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('EXCHANGE_LIMITED_COUNT', '{0} left');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('EXCHANGE_NO_EXCHANGE', 'Traded');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('EXCHANGE_NUM_BUTTON', 'x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_BUTTON', 'Friends');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_AVATAR_SHOP_INVALID_COST_TYPE', 'This item cannot be bought that way.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_AVATAR_SHOP_LINEUP_CHANGED', 'The shop lineup has changed.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_AVATAR_SHOP_NOT_FOUND', 'That item is no longer sold.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_AVATAR_SHOP_SELECT_DOWN', 'You cannot buy fewer than one.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_AVATAR_SHOP_SELECT_UP', 'You cannot buy more of this item.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_AVATAR_SHOP_SHORTAGE_GOLD', 'You do not have enough coins.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_AVATAR_SHOP_SHORTAGE_SP', 'You do not have enough scout points.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_AVATAR_SHOP_UPDATE_FAILED', 'The purchase could not be completed.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_AVATAR_SHOP_ZERO_BUY_REQUEST', 'Nothing was chosen to buy.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_AVATAR_SKILL', 'Skill');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_AVATAR_SORT_NEW_GET', 'Newest');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_AVATAR_SORT_NEW_SALE', 'On sale');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_AVATAR_SORT_NONE', 'Default');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_AVATAR_SORT_OWN_NUM', 'Owned');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_AVATAR_SORT_PRICE', 'Price');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_AVATAR_SORT_RARE', 'Rarity');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_AVATAR_ZERO', 'The hall is not open yet.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_BACK_BUTTON_CAUTION', 'Leave without saving the stage?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_CHECK_GOLD_PURCHASE_MESSAGE', 'Coins: {0} -> {1}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_CHECK_MESSAGE', 'Buy this item?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_CHECK_SP_PURCHASE_MESSAGE', 'Scout points: {0} -> {1}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_COSTUME_NOT_EXIST', 'You do not own {0} yet.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_FRIEND', 'Friends');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_FRIEND_RELEASE', 'Cancel request');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_FRIEND_REQUEST', 'Friend request');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_FRIEND_REWARD_TITLE', 'Thanks for the like!');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_FRIEND_WAIT', 'Accept request');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_GET_ITEM', ' received.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_GUEST_LIKE', 'Only friends can like this hall.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_LIVE_STOP_MESSAGE', 'Stop the live?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_NO_NEW_SET_LIKE', 'You already liked this hall today.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_NO_SET_LIKE', 'This hall has not changed since your last like.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_ORNAMENT_SELECT_DOWN', 'You cannot sell fewer than one.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_ORNAMENT_SELECT_UP', 'You cannot sell more than you own.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_ORNAMENT_SELL_CHECK', 'Sell? Owned {0} -> {1}, for {2} coins.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_ORNAMENT_SET_SELL_CHECK', 'This ornament is placed on a stage. Sell it anyway?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_ORNAMENT_SOLD', 'Sold for {0} coins. Coins: {1}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_RESET_BUTTON_TEXT', 'Reset');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_SHOP_CHECK_EXPAND_ORNAMENT', 'Ornament storage is full. Expand it?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_SHOP_PURCHASE', 'Buy');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_SHOP_TITLE', 'Hall shop');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_SHOW_LIKED_COUNT', 'Your hall got {0} likes!');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_SUCCSESS_TRANSACTION', 'Thank you for your purchase.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_TALK_NOT_FOUND', 'That talk is not available.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_TOP_NOTICE_DOUBLE_TAP', 'Double-tap to return.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_TOP_RESET', 'Take everything off the stage?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HALL_YELL_POINT_UPDATE_FAILED', 'The cheers could not be updated.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HEADER_HALL_CLOTH', 'Backstage');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HEADER_HALL_LIVE', 'Hall live');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HOME_BUTTON', 'Home');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LIVE_BUTTON', 'Live');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LOCATED_COUNT', 'Placed');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MOFU_ITEM_LIST_TITLE', 'Care items');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MOFU_ITEM_LIST_UN_USE_BUTTON', 'None left');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MOFU_ITEM_LIST_USE_BUTTON', 'Use');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MOFU_TREASURE_EMPTY', 'Not found yet');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MOTION_LABEL', 'Motion');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MOTION_LABEL_IDOL', 'Motions');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MOTION_LABEL_PLAY', 'Playing');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MOTION_LABEL_STOP', 'Stopped');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NO_ORNAMENT', 'No ornaments yet.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NO_SHOP', 'Nothing is on sale.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ORNAMENT_OWN_FORMAT', 'Owned: {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ORNAMENT_VERIFY_EXCHANGE', 'Trade');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PREVIEW_BUTTON', 'Set');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PUDDING_FACTORY_PANORAMA_NOTICE', 'Double-tap to return.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PUDDING_FACTORY_PARTS_CARAMEL', 'Caramel');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PUDDING_FACTORY_PARTS_EYE', 'Eyes');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PUDDING_FACTORY_PARTS_LINE', 'Outline');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PUDDING_FACTORY_PARTS_SKIN', 'Pudding');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PUDDING_FACTORY_RESET_NOTICE', 'Start the pudding over?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RANDOM_BUTTON', 'Random visit');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RUN_GAME_ACCESS_ERROR', 'The result could not be sent.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RUN_GAME_BEST_SCORE', 'Best score');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RUN_GAME_CONFIRM_SCORE', 'Records');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RUN_GAME_CURRENT_SCORE', 'Score');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RUN_GAME_ENDING', 'Ending ');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RUN_GAME_GET_ITEM', 'Items');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RUN_GAME_GIVE_UP', 'Give up');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RUN_GAME_HOW_TO_PLAY', 'How to play');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RUN_GAME_ITEM_PUDDING', 'Puddings');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RUN_GAME_ITEM_SPOON', 'Spoons');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RUN_GAME_RETRY', 'Play again');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RUN_GAME_SCORE', 'Score');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RUN_GAME_TO_HOME', 'Back to Home?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('RUN_GAME_TO_URL', 'Open the page?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SET_MAX_LOCATED', 'No more items can be placed on the stage.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_BUTTON', 'Shop');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_EXCHANGE_LIMIT_FORMAT_01', 'Limit: {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_EXCHANGE_LIMIT_FORMAT_02', 'Daily limit: {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_EXCHANGE_LIMIT_FORMAT_ALL', ' (limit {0})');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_EXCHANGE_LIMIT_FORMAT_DAILY', ' (daily limit {0})');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_NOT_PURCHASE', 'Sold out');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_RECOMMEND', 'Recommended');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_SOLD_OUT', 'Sold out');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_TIME_LIMIT_FORMAT_CLOSEDATE', 'yyyy/MM/dd HH:mm');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_TIME_LIMIT_FORMAT_OPENDATE', 'yyyy/MM/dd HH:mm'' - ''');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SLOT_CHANGE', 'Rename');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SLOT_INPUT_TITLE', 'Slot name');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SLOT_LOAD_CAUTION', 'The current stage will be replaced.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SLOT_LOAD_TITLE_FORMAT', 'Load slot {0}?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SLOT_MENU_OVERWRITE', 'Save');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SLOT_MENU_SET', 'Load');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SLOT_MENU_TITLE', 'Stage slots');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SLOT_OVERWRITE', 'Overwrite');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SLOT_OVERWRITE_TITLE_FORMAT', 'Save to slot {0}?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TAB_BACKGROUND', 'Backgrounds');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TAB_COSTUME', 'Costumes');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TAB_EFFECT', 'Effects');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TAB_FRAME', 'Frames');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TAB_IDOL', 'Idols');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TAB_RECOMMEND', 'Recommended');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TAB_STAGEITEM', 'Stage items');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TAB_STAGEROOF', 'Floors');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TAB_STAGEWALL', 'Walls');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TAB_STICKER', 'Stickers');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TALK_BUTTON', 'Talk');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TALK_LIST_LV_FORMAT', 'Lv.{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TALK_LIST_NOT_HAS', 'You do not have every idol this talk needs.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TOTAL', 'Total');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TUTORIAL_HALL_TOP_FIRST', 'Tap Set to dress the stage.');

-- m_message: texts the screens of this area read through MST_MESSAGE getters that had no row
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_HALL_BACKSTAGE_ORNAMENT', 'Ornaments');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_HALL_FRIEND', 'Friend halls');
