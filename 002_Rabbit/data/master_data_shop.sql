-- Master rows of the gacha, scout catalog, item, shop, serial and mail screens (stand-in server data, not the
-- game's real data). INSERT OR IGNORE: a row another area's file already gives is kept as it is.

-- MST_CONFING keys these screens and the server's rules read
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('ANDROID_SHOP_OPEN_FLG', '1', '1', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('IOS_SHOP_OPEN_FLG', '1', '1', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MAX_CARD', '300', '300', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('INCREMENT_MAX_CARD', '5', '5', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('INCREMENT_MAX_CARD_PAID_COIN', '10', '10', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MAX_MATERIAL_STORAGE', '500', '500', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('EXPAND_MAX_MATERIAL_STORAGE', '10', '10', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('EXPAND_MAX_MATERIAL_STORAGE_PAID_COIN', '10', '10', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('PAID_COIN_HISTORY_COUNT', '20', '20', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MAIL_DISPLAY_COUNT_PER_PAGE', '20', '20', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('LOCKED_MAIL_COUNT_LIMIT', '50', '50', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MAIL_OPEN_PERIOD', '30', '30', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MAIL_HISTORY_PERIOD', '30', '30', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('MAIL_DELETEING_PERIOD', '7', '7', '2000-01-01 00:00:00', '2099-12-31 23:59:59');

-- gacha groups: 1 rare (stones), 2 friend (friend points), 3 the scout catalog
INSERT OR IGNORE INTO m_gacha_group (gacha_group_id, sort_no, banner_id, bg_id, status, view_chara_ids, view_secret_chara_ids, view_chara_rare_limit, bg_rgb, view_priority, description, icon_type, end_datetime_display_flg, view_effect_type) VALUES ('1', '1', '1', '1', '2', '1003,1004', '', '3', '1,0.8,0.9', '1', 'Rare gacha: SR members appear. A 10-draw gives at least one SR.', '-1', '0', '-1');
INSERT OR IGNORE INTO m_gacha_group (gacha_group_id, sort_no, banner_id, bg_id, status, view_chara_ids, view_secret_chara_ids, view_chara_rare_limit, bg_rgb, view_priority, description, icon_type, end_datetime_display_flg, view_effect_type) VALUES ('2', '2', '2', '2', '1', '1001,1002', '', '2', '0.8,0.9,1', '2', 'Friend gacha: draw with friend points. One free draw a day.', '-1', '0', '-1');
INSERT OR IGNORE INTO m_gacha_group (gacha_group_id, sort_no, banner_id, bg_id, status, view_chara_ids, view_secret_chara_ids, view_chara_rare_limit, bg_rgb, view_priority, description, icon_type, end_datetime_display_flg, view_effect_type) VALUES ('3', '3', '3', '3', '5', '1005', '', '3', '0.9,1,0.8', '3', 'Scout catalog: choose a member and recruit with scout points.', '-1', '0', '-1');

-- gachas: 101 rare (COIN, 50 stones / 500 for 10, first 10-draw of the day 250), 102 friend (FREE, 200 pt / 2000 for 10, first draw of the day free)
INSERT OR IGNORE INTO m_gacha (gacha_id, gacha_group_id, gacha_chara_data_id, gacha_modal_banner_id, gacha_panel_id, name, description, scene_ids, gacha_type, band_type, item_quantity, coin, max_gacha_count, multiple_max_gacha_count, first_sale_type, first_sale_coin, first_sale_count, multiple_name, multiple_description, multiple_scene_ids, multiple_coin, multiple_count, multiple_rare_count, multiple_rare_gacha_chara_data_id, multiple_sale_type, multiple_sale_coin, multiple_sale_count, start_date, end_date, bonus_start_date, bonus_end_date, bonus_reward_id, multiple_bonus_reward_id, view_rare_id, bonus_item_data, multiple_bonus_item_data, item_id, item_type) VALUES ('101', '1', '1', '1', '1', 'Rare gacha', 'Draw once.', '1', '2', '3', '50', '50', '-1', '-1', '0', '50', '0', '10-draw', 'Draw ten times; one SR or better.', '1', '500', '10', '1', '2', '1', '250', '1', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '0', '0', '3', '', '[{"item_type":3,"item_id":0,"item_quantity":1000}]', '0', '0');
INSERT OR IGNORE INTO m_gacha (gacha_id, gacha_group_id, gacha_chara_data_id, gacha_modal_banner_id, gacha_panel_id, name, description, scene_ids, gacha_type, band_type, item_quantity, coin, max_gacha_count, multiple_max_gacha_count, first_sale_type, first_sale_coin, first_sale_count, multiple_name, multiple_description, multiple_scene_ids, multiple_coin, multiple_count, multiple_rare_count, multiple_rare_gacha_chara_data_id, multiple_sale_type, multiple_sale_coin, multiple_sale_count, start_date, end_date, bonus_start_date, bonus_end_date, bonus_reward_id, multiple_bonus_reward_id, view_rare_id, bonus_item_data, multiple_bonus_item_data, item_id, item_type) VALUES ('102', '2', '3', '2', '2', 'Friend gacha', 'Draw once with friend points.', '1', '1', '2', '200', '200', '-1', '-1', '1', '0', '1', '10-draw', 'Draw ten times with friend points.', '1', '2000', '10', '0', '0', '0', '2000', '0', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '', '', '0', '0', '2', '', '', '0', '0');

-- what each draws (gacha_chara_data_id 1 rare, 2 the 10-draw's SR slot, 3 friend); ratio is the weight
INSERT OR IGNORE INTO m_gacha_chara (gacha_chara_data_unique_id, gacha_chara_data_id, chara_id, lv, ratio, secret_flg, open_brooch_frame_count) VALUES ('1', '1', '1001', '1', '400', '0', '0');
INSERT OR IGNORE INTO m_gacha_chara (gacha_chara_data_unique_id, gacha_chara_data_id, chara_id, lv, ratio, secret_flg, open_brooch_frame_count) VALUES ('2', '1', '1002', '1', '400', '0', '0');
INSERT OR IGNORE INTO m_gacha_chara (gacha_chara_data_unique_id, gacha_chara_data_id, chara_id, lv, ratio, secret_flg, open_brooch_frame_count) VALUES ('3', '1', '1003', '1', '50', '0', '0');
INSERT OR IGNORE INTO m_gacha_chara (gacha_chara_data_unique_id, gacha_chara_data_id, chara_id, lv, ratio, secret_flg, open_brooch_frame_count) VALUES ('4', '1', '1004', '1', '50', '0', '0');
INSERT OR IGNORE INTO m_gacha_chara (gacha_chara_data_unique_id, gacha_chara_data_id, chara_id, lv, ratio, secret_flg, open_brooch_frame_count) VALUES ('5', '1', '1005', '1', '50', '0', '0');
INSERT OR IGNORE INTO m_gacha_chara (gacha_chara_data_unique_id, gacha_chara_data_id, chara_id, lv, ratio, secret_flg, open_brooch_frame_count) VALUES ('6', '1', '1006', '1', '50', '0', '0');
INSERT OR IGNORE INTO m_gacha_chara (gacha_chara_data_unique_id, gacha_chara_data_id, chara_id, lv, ratio, secret_flg, open_brooch_frame_count) VALUES ('7', '2', '1003', '1', '250', '0', '0');
INSERT OR IGNORE INTO m_gacha_chara (gacha_chara_data_unique_id, gacha_chara_data_id, chara_id, lv, ratio, secret_flg, open_brooch_frame_count) VALUES ('8', '2', '1004', '1', '250', '0', '0');
INSERT OR IGNORE INTO m_gacha_chara (gacha_chara_data_unique_id, gacha_chara_data_id, chara_id, lv, ratio, secret_flg, open_brooch_frame_count) VALUES ('9', '2', '1005', '1', '250', '0', '0');
INSERT OR IGNORE INTO m_gacha_chara (gacha_chara_data_unique_id, gacha_chara_data_id, chara_id, lv, ratio, secret_flg, open_brooch_frame_count) VALUES ('10', '2', '1006', '1', '250', '0', '0');
INSERT OR IGNORE INTO m_gacha_chara (gacha_chara_data_unique_id, gacha_chara_data_id, chara_id, lv, ratio, secret_flg, open_brooch_frame_count) VALUES ('11', '3', '1001', '1', '450', '0', '0');
INSERT OR IGNORE INTO m_gacha_chara (gacha_chara_data_unique_id, gacha_chara_data_id, chara_id, lv, ratio, secret_flg, open_brooch_frame_count) VALUES ('12', '3', '1002', '1', '450', '0', '0');
INSERT OR IGNORE INTO m_gacha_chara (gacha_chara_data_unique_id, gacha_chara_data_id, chara_id, lv, ratio, secret_flg, open_brooch_frame_count) VALUES ('13', '3', '1003', '1', '100', '0', '0');

-- the scout catalog: members for scout points (daily 1, monthly 3); a pick-up of Hana at 20% off
INSERT OR IGNORE INTO m_scout (scout_id, scout_name, gacha_group_id, start_date, end_date, bg_image_name) VALUES ('1', 'Scout catalog', '3', '2000-01-01 00:00:00', '2099-12-31 23:59:59', 'scout_bg_01');
INSERT OR IGNORE INTO m_scout_chara (scout_chara_id, scout_id, chara_id, cost, daily_max_count, scout_max_count, display_start_date, display_end_date, secret_flg) VALUES ('1', '1', '1003', '10', '1', '3', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '0');
INSERT OR IGNORE INTO m_scout_chara (scout_chara_id, scout_id, chara_id, cost, daily_max_count, scout_max_count, display_start_date, display_end_date, secret_flg) VALUES ('2', '1', '1004', '10', '1', '3', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '0');
INSERT OR IGNORE INTO m_scout_chara (scout_chara_id, scout_id, chara_id, cost, daily_max_count, scout_max_count, display_start_date, display_end_date, secret_flg) VALUES ('3', '1', '1005', '10', '1', '3', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '0');
INSERT OR IGNORE INTO m_scout_pickup (scout_pickup_id, pickup_admin_name, pickup_game_name, scout_pickup_chara_ids, discount_type, discount, sort_no, start_date, end_date, next_scout_pickup_ids, scout_pickup_secret_chara_ids) VALUES ('1', 'pickup_hana', 'Hana pick-up', '1004', '1', '20', '1', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '', '');

-- items: 2001 a catalog (choose one reward), 2002 a member pack (choose one member), 2003 a plain keepsake
INSERT OR IGNORE INTO m_item (item_id, item_type, name, comment, rare_value) VALUES ('2001', '1', 'Reward catalog', 'Choose one reward from the catalog.', '3');
INSERT OR IGNORE INTO m_item (item_id, item_type, name, comment, rare_value) VALUES ('2002', '4', 'Member pack', 'Choose one member. Usable until {0}.', '3');
INSERT OR IGNORE INTO m_item (item_id, item_type, name, comment, rare_value) VALUES ('2003', '0', 'Keepsake ribbon', 'A ribbon to remember the first live.', '1');
INSERT OR IGNORE INTO m_catalog (item_id, item_display_flg, item_data) VALUES ('2001', '0', '[{"item_type":5,"item_id":1003,"item_quantity":1,"item_name":"Sora (SR)"},{"item_type":2,"item_id":0,"item_quantity":50,"item_name":"50 stones"},{"item_name":"Coin set","image_name":"item/catalog_coin_set.png","item_data":[{"item_type":3,"item_id":0,"item_quantity":5000},{"item_type":4,"item_id":0,"item_quantity":500}]}]');
INSERT OR IGNORE INTO m_multi_catalog_item (item_id, name, close_date) VALUES ('2002', 'Member pack', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_multi_catalog_chara (multi_catalog_chara_id, name, item_id, chara_id, lv, secret_flg, additional_item) VALUES ('1', 'Mio (SR)', '2002', '1005', '1', '0', '');
INSERT OR IGNORE INTO m_multi_catalog_chara (multi_catalog_chara_id, name, item_id, chara_id, lv, secret_flg, additional_item) VALUES ('2', 'Rin (SR)', '2002', '1006', '1', '0', '[{"item_type":3,"item_id":0,"item_quantity":1000}]');
INSERT OR IGNORE INTO m_arousal_item (item_id, name, comment, type, rare_value, chara_profile_id) VALUES ('3001', 'Star badge', 'Used to awaken a member.', '1', '3', '0');
INSERT OR IGNORE INTO m_arousal_item (item_id, name, comment, type, rare_value, chara_profile_id) VALUES ('3002', 'Moon badge', 'Used to awaken a supporting member.', '2', '2', '0');
INSERT OR IGNORE INTO m_over_limit_item (item_id, name, comment) VALUES ('4001', 'UR fragment', 'Raises the limit of a UR member.');

-- texts a mail can cite as content_id=N
INSERT OR IGNORE INTO m_mail_content (content_id, content) VALUES ('1', 'Thank you for entering a serial code. Please receive your reward.');
UPDATE m_gacha_group SET display_probability_chara_data_title1 = 'Rare gacha', display_probability_chara_data_id_before1 = '1', display_probability_chara_data_id_after1 = '1' WHERE gacha_group_id = '1';
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_HISTORY', 'History');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_PROB', 'Odds');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_HISTORY_TITLE', 'Gacha history');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_HISTORY_NOTES_TITLE', 'Notes');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_HISTORY_NOTES', 'Your most recent draws are shown.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_PROB_TITLE', 'Odds');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_PROB_NOTES_TITLE', 'Notes');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_PROB_NOTES', 'Rates are rounded; the sum may not be exactly 100%.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SPEND_HISTORY', 'Spent');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHARA_GET_HISTORY', 'Members drawn');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_COUNT_FORMAT', '{0} x{1}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_NAME_RARE', 'Rare gacha');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_NAME_COMMON', 'Friend gacha');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_UNIT_FREE', 'Friend points');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_UNIT_COIN', 'Stones');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_UNIT_TICKET', 'Tickets');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_UNIT_COUNT', 'Draws');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_RETRY', 'Draw again');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_END_DATE_FORMAT', 'Ends {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_END_DATE_FORMAT_TEXT', 'yyyy/MM/dd HH:mm');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_UNIT_FREE_PRICE', '{0} pts');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_UNIT_COIN_PRICE', '{0} stones');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_UNIT_TICKET_PRICE', '{0} tickets');

-- m_message (MST_MESSAGE) of the too-few-stones dialogs (gacha, stamina recovery)
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHORT_STELLA_MESSAGE', 'You need {0} more stones. Buy stones?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHORTAGE_PAID_COIN_MESSAGE', 'You need {0} more paid stones. Buy stones?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SHOP_NOT_ENOUGH_STONE', 'You do not have enough stones. Buy stones?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PURCHASE', 'Buy');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MELODY_STAR_NAME', 'Stones');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USER_TERM_ASCT', 'Commercial transactions act');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USER_TERM_ASCT_2', 'Commercial transactions act');
