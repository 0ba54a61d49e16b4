-- Resource database (resource.db), served by the stand-in game server (stubs/GameServer) at the hashed path of
-- "db/resource.db". Read by ResourceSqlite.Version (GetAllRecords("resource_version")["RESOURCE"]["version"]) and
-- ResourceDataPack / ResourceFileData (file_name, file_type = APP_DEFINE.FILE.RESOURCE_TYPE, md5_value, dl_point,
-- is_dl_must, file_size). common.version.resource in every answer is the version row below.
-- The stand-in serves every resource as the same blank encrypted file (16 bytes, md5 below). Listed are only the
-- files a screen needs at once: a dl_point up to 100 (APP_DEFINE.TUTORIAL.LAST_STEP_ID) puts a file in the list
-- that every panel of a new user pre-downloads (PanelController.ViewActionPrep), so StoryFooter finds its text
-- image at hand in the tutorial page instead of still loading it when the tutorial step answer changes the page.

CREATE TABLE resource_version (
	type TEXT NOT NULL,
	version TEXT,
	PRIMARY KEY (type)
);

CREATE TABLE resource_file (
	file_name TEXT NOT NULL,
	file_type TEXT,
	md5_value TEXT,
	dl_point TEXT,
	is_dl_must TEXT,
	file_size TEXT,
	PRIMARY KEY (file_name)
);

INSERT INTO resource_version (type, version) VALUES ('RESOURCE', '1');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/story/footer_prev_text.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '2', '0', '16');
-- the PV's movie (PV_FILE_NAMES) and the gallery movies (GalleryMoviePanelController), downloaded when played
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('cri_usm/pv_0001.usm', '53', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');

-- The files the start, Home, live (song select, preparation, play of every difficulty, result) and interrupted-live
-- paths download: the blank placeholders the stand-in serves (md5 of the encrypted empty file, 16 bytes), and the
-- charts and scripts it serves with content, whose md5 and size the server writes from what it serves. dl_point 0 and
-- is_dl_must 0 keep them out of the pre-download lists.
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('asset/564/Android/music/back_ground_0001', '30', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('asset/564/Android/music/skill_icons', '30', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('asset/564/Android/music/assist_item', '30', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item_assist/item_assist_0001.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item_assist/item_assist_0001_off.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item_assist/item_assist_type_0001.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item_assist/title_assist_type_0001.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item_assist/item_assist_0003.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item_assist/item_assist_0003_off.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item_assist/item_assist_type_0003.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item_assist/title_assist_type_0003.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item_assist/item_assist_0004.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item_assist/item_assist_0004_off.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item_assist/item_assist_type_0004.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item_assist/title_assist_type_0004.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('cri_acb/LiveMusic.acb', '52', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('cri_cpk/CHARA_ACTOR_00001.cpk', '50', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('cri_cpk/CHARA_ACTOR_20201.cpk', '50', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('cri_cpk/DAILY_EVENT.cpk', '50', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('cri_cpk/GALLERY_CHARA_PROFILE.cpk', '50', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara/chara_1001.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara/chara_1003.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara_icon/chara_icon_1001.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara_icon/chara_icon_1002.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara_symbol/chara_symbol_base_0001.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara_symbol/chara_symbol_base_0002.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara_card/chara_card_l_1003.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara_card/chara_card_l_1004.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara_card/chara_card_l_1005.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara_card/chara_card_m_1003.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara_card/chara_card_m_1004.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara_card/chara_card_m_1005.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara_music/chara_music_1001.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara_music/chara_music_1002.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara_music/chara_music_1003.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara_music/chara_music_1004.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara_music/chara_music_1005.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/chara_music/chara_music_center_1001.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/banner/banner_info_0001.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/banner/banner_info_0002.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/banner/banner_info_0003.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/banner/banner_info_0004.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/banner/banner_info_0005.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/banner/banner_info_0006.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/banner/banner_info_0007.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/gallery/profile_back_0001.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/gallery/profile_chara_back_0001.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/gallery/profile_chara_back_0002.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/help/help_skill_info.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/home/event_0001.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/home/home_team_bg_0001.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item/item_friend_point.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item/item_gold.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item/item_s_2003.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item/item_stella_stone.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item/item_still_icon.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/item_assist/assist_help_img.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/live_assist/assist_title.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/live_guerrilla/guerrilla_prin_off_0001.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/live_guerrilla/guerrilla_prin_off_0002.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/live_guerrilla/guerrilla_prin_on_0001.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/live_jacket/live_jacket_0001.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/photo/photo_0005.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/photo/photo_0005_s.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/pins/pins_0001.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/pv/pv_banner.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/sub_tutorial/live/sub_tutorial_live_1_1.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/sub_tutorial/live/sub_tutorial_live_1_2.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/sub_tutorial/live/sub_tutorial_live_1_3.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/sub_tutorial/live/sub_tutorial_live_2_1.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/sub_tutorial/music/tutorial_music_01.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/sub_tutorial/music/tutorial_music_02.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/sub_tutorial/music/tutorial_music_03.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/sub_tutorial/music/tutorial_music_04.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('image/sub_tutorial/music/tutorial_music_05.png', '20', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('music_clip/music_0001.mp3', '70', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('music_clip/short_music_0001.mp3', '70', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('music_json/music_score_0001_00.json', '60', '', '0', '0', '');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('music_json/music_score_0001_01.json', '60', '', '0', '0', '');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('music_json/music_score_0001_02.json', '60', '', '0', '0', '');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('music_json/music_score_0001_03.json', '60', '', '0', '0', '');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('music_json/music_score_0001_04.json', '60', '', '0', '0', '');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('scenario_chara/scenario_chara_01001', '81', '', '0', '0', '');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('scenario_chara/scenario_chara_01002', '81', '', '0', '0', '');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('scenario_chara/scenario_chara_01011', '81', '', '0', '0', '');
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('scenario_chara/scenario_chara_01021', '81', '', '0', '0', '');

-- The debug page's tools (job 49): the level meter panel's voice (DebugLevelMeterPanelController.strAddAcb), a blank placeholder.
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('cri_acb/VOICE_0001.acb', '52', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '0', '0', '16');
