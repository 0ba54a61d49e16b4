-- Master rows of the menu screens (gallery and PV, options and home backgrounds, account transfer, info/help/terms,
-- local notifications), the stand-in game server's data: stubs/GameServer builds master.db from master_schema.sql,
-- master_data.sql and the area files. INSERT OR IGNORE: where another data file gives the same key (m_message,
-- m_config), the file read first keeps its row. Every column has a value; texts are this project's own placeholders.

-- m_background (MstBackgroundData): 1 is the default (HomeBackgroundView: id 1 = no custom background, had_flg 1);
-- 2 and 3 are shown while their display window is open; 4 is shown only once owned; 5 is free to set (had_flg 1)
INSERT OR IGNORE INTO m_background (background_id, name, description, display_start_date, display_end_date, background_type, background_group_id, had_flg, sort_no) VALUES ('1', 'Standard', 'The usual home screen.', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '1', '1', '1', '1');
INSERT OR IGNORE INTO m_background (background_id, name, description, display_start_date, display_end_date, background_type, background_group_id, had_flg, sort_no) VALUES ('2', 'Rooftop', 'The school rooftop at dusk.', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '1', '1', '0', '2');
INSERT OR IGNORE INTO m_background (background_id, name, description, display_start_date, display_end_date, background_type, background_group_id, had_flg, sort_no) VALUES ('3', 'Stage', 'The live stage before the show.', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '1', '2', '0', '3');
INSERT OR IGNORE INTO m_background (background_id, name, description, display_start_date, display_end_date, background_type, background_group_id, had_flg, sort_no) VALUES ('4', 'Festival', 'A summer festival night.', '2000-01-01 00:00:00', '2000-12-31 23:59:59', '2', '3', '0', '4');
INSERT OR IGNORE INTO m_background (background_id, name, description, display_start_date, display_end_date, background_type, background_group_id, had_flg, sort_no) VALUES ('5', 'Classroom', 'The classroom after lessons.', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '1', '1', '1', '5');

-- m_photo_group (MstPhotoGroupData): type = PHOTO_GALLERY.DISPLAY_TYPE (1 always, 2 always without NEW, 3 owned only)
INSERT OR IGNORE INTO m_photo_group (photo_group_id, name, sort_id, type) VALUES ('1', 'Memories', '1', '1');
INSERT OR IGNORE INTO m_photo_group (photo_group_id, name, sort_id, type) VALUES ('2', 'Snapshots', '2', '3');
-- 3: the photos taken through the stories, shown under their story's part (GalleryPhotoPanelController opens on part 101)
INSERT OR IGNORE INTO m_photo_group (photo_group_id, name, sort_id, type) VALUES ('3', 'Part One', '0', '1');

-- m_photo (MstPhotoData): story_id 0 = not taken through a story (grouped by photo_group_id)
INSERT OR IGNORE INTO m_photo (photo_id, story_id, photo_group_id, photo_name, sort_id, photo_img_name_s, photo_img_name_full) VALUES ('1', '0', '1', 'First lesson', '1', 'photo_0001_s', 'photo_0001');
INSERT OR IGNORE INTO m_photo (photo_id, story_id, photo_group_id, photo_name, sort_id, photo_img_name_s, photo_img_name_full) VALUES ('2', '0', '1', 'After school', '2', 'photo_0002_s', 'photo_0002');
INSERT OR IGNORE INTO m_photo (photo_id, story_id, photo_group_id, photo_name, sort_id, photo_img_name_s, photo_img_name_full) VALUES ('3', '0', '2', 'Rehearsal', '1', 'photo_0003_s', 'photo_0003');
INSERT OR IGNORE INTO m_photo (photo_id, story_id, photo_group_id, photo_name, sort_id, photo_img_name_s, photo_img_name_full) VALUES ('4', '0', '2', 'Encore', '2', 'photo_0004_s', 'photo_0004');
INSERT OR IGNORE INTO m_photo (photo_id, story_id, photo_group_id, photo_name, sort_id, photo_img_name_s, photo_img_name_full) VALUES ('5', '101', '3', 'The audition', '1', 'photo/photo_0005_s.png', 'photo/photo_0005.png');
INSERT OR IGNORE INTO m_photo (photo_id, story_id, photo_group_id, photo_name, sort_id, photo_img_name_s, photo_img_name_full) VALUES ('6', '102', '3', 'Practice after school', '2', 'photo/photo_0006_s.png', 'photo/photo_0006.png');

-- m_movie (MstMovieData): the gallery's movie list
INSERT OR IGNORE INTO m_movie (movie_id, movie_name, sort_id) VALUES ('1', 'Opening movie', '1');
INSERT OR IGNORE INTO m_movie (movie_id, movie_name, sort_id) VALUES ('2', 'First live', '2');
INSERT OR IGNORE INTO m_movie (movie_id, movie_name, sort_id) VALUES ('3', 'Anniversary PV', '3');

-- m_pins (MstPinsData, besides the start flow's 1): shown while display_start_date..display_end_date holds; effect 0 (none)
INSERT OR IGNORE INTO m_pins (pins_id, name, comment, pins_challenge_id, effect_kind, effect_condition, effect_param, display_start_date, display_end_date, effect_param_type) VALUES ('2', 'Star Pin', 'Given for the first full combo.', '0', '0', '0', '0', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '0');
INSERT OR IGNORE INTO m_pins (pins_id, name, comment, pins_challenge_id, effect_kind, effect_condition, effect_param, display_start_date, display_end_date, effect_param_type) VALUES ('3', 'Moon Pin', 'Given for ten lives in a row.', '0', '0', '0', '0', '2000-01-01 00:00:00', '2099-12-31 23:59:59', '0');

-- m_help / m_help_item (MstHelpData, MstHelpItemData): modal_type 1 text dialog, 2 image dialog
INSERT OR IGNORE INTO m_help (help_id, title) VALUES ('1', 'Basics');
INSERT OR IGNORE INTO m_help (help_id, title) VALUES ('2', 'Lives');
INSERT OR IGNORE INTO m_help_item (help_item_id, help_id, title, modal_type, text, image_url, html) VALUES ('1', '1', 'Stamina', '1', 'Stamina recovers one point every few minutes. Lives use it.', '', '');
INSERT OR IGNORE INTO m_help_item (help_item_id, help_id, title, modal_type, text, image_url, html) VALUES ('2', '1', 'Account transfer', '1', 'Issue a transfer ID and password in the menu before changing devices.', '', '');
INSERT OR IGNORE INTO m_help_item (help_item_id, help_id, title, modal_type, text, image_url, html) VALUES ('3', '2', 'Skills', '2', '', 'help/help_skill_info.png', '');
INSERT OR IGNORE INTO m_help_item (help_item_id, help_id, title, modal_type, text, image_url, html) VALUES ('4', '2', 'Timing', '1', 'Adjust the note timing in the options if the notes feel early or late.', '', '');

-- m_faq (MstFaqData)
INSERT OR IGNORE INTO m_faq (faq_id, question, answer) VALUES ('1', 'I changed my device. How do I keep my data?', 'Issue a transfer ID on the old device, then enter it on the title screen of the new one.');
INSERT OR IGNORE INTO m_faq (faq_id, question, answer) VALUES ('2', 'Notifications do not arrive.', 'Turn them on in the options, on the Notification tab.');

-- m_message (MST_MESSAGE): texts of the menu screens (options, transfer, info/help/terms, movie download, notifications)
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TAB_NORMAL', 'General');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TAB_LIVE', 'Live');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TAB_STORY', 'Story');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TAB_DISPLAY', 'Display');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TAB_NOTIFICATION', 'Notification');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SAMPLE_TEXT', 'This is how fast the story text appears.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('BGM_VOLUME', 'BGM');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SE_VOLUME', 'SE');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('VOICE_VOLUME', 'Voice');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MUSIC_VOLUME', 'Music');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TAP_VOLUME', 'Tap sound');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SKILL_VOLUME', 'Skill sound');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TEXT_SPEED', 'Text speed');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TEXT_SPEED_SLOW', 'Slow');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TEXT_SPEED_FAST', 'Fast');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PLAYER_NAME', 'Player name');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STORY_NAME', 'Name in the story');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OPTION_INPUT_PLAYER_NAME', 'Enter your player name.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OPTION_INPUT_STORY_NAME', 'Enter the name used in the story.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OPTION_RESET_TEXT', 'Reset the settings of this tab?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('OPTION_SET', 'Settings');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SET_DEFAULT', 'Default');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HOME_BG_OPTION', 'Home background');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('BG_NOTICE', 'Choose the background of the home screen.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DISPLAY_ROTATE', 'Screen rotation');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DISPLAY_ROTATE_AUTO', 'Auto');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DISPLAY_ROTATE_LEFT', 'Left');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DISPLAY_ROTATE_RIGHT', 'Right');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DISPLAY_ROTATE_MESSAGE', 'The screen turns with the device.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HIGH_SPEC', 'High');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MID_SPEC', 'Middle');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LOW_SPEC', 'Low');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SPEC_FORMAT', 'Quality: {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MOVIE_SETTING_TITLE', 'Movies');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHANGE_MARKER_COLOR_TITLE', 'Marker colour');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('TUNING_TITLE', 'Timing');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('VOICE_DOWNLOAD', 'Story voices');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOTICE', 'Notice');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GO_REVIEW', 'Review');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOTIFICATION_LIFE', 'Stamina full');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOTIFICATION_YELL', 'Yell points full');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOTIFICATION_PUDDING', 'Pudding time');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOTIFICATION_CAUTION', 'Notifications also depend on the device settings.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CONFIRM_LOCAL_MOVIE_FILE_DELETE', 'Delete the downloaded movies?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CONFIRM_LOCAL_VOICE_FILE_DELETE', 'Delete the downloaded voices?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHANGE', 'Change');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_NON_INVITE_ID_MESSAGE', 'Nothing was entered.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_DESCRIPTION', 'Issue a transfer ID and password here, then enter both on the title screen of the new device.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_ID_MODEL_CHANGE', 'Transfer ID');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_GOOGLE_MODEL_CHANGE', 'Google Play');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_CONTENT', 'Keep the ID and password safe. Anyone who knows them can take over the data.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_HOW_TO_USE', 'How to use');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_MODEL_CHANGE_ID', 'Transfer ID');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_TAKE_OVER', 'Take over');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NO_REGISTRATION_ACCOUNT_ID', 'No transfer ID has been issued yet.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHECK_ACCOUNT_ID', 'Check the transfer ID');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_NEED_PW_ISSUE', 'Set a password to issue a transfer ID.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_NEED_ID_CHECK', 'A transfer ID has been issued. You can check it or reset its password.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_PW_RESET', 'Reset password');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GOOGLE_PLAY_TEXT', 'Link the data with Google Play Games.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_GOOGLE_CONNECT_ENTRY', 'Link');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_GOOGLE_CONNECT_RELEASE', 'Unlink');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_PW_INPUT', 'Password');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_PW_CHECK', 'Password (again)');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_ID_INPUT', 'Transfer ID');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_CURRENT_PW_INPUT', 'Current password');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_REPASS_INPUT', 'New password');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_CREATE_TYPE_TITLE', 'Issue a transfer ID');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_LOGIN_TYPE_TITLE', 'Enter a transfer ID');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_REPASS', 'Set the password for the transfer ID.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_INPUT_PW_NOTES', '8 to 12 characters, with letters and digits.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_REINPUT_PW_NOTES', 'Enter the same password again.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_CHECK_PASS_NOTES', 'Enter the password of the transfer ID.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_CAUTION_1', 'The data on this device will be replaced by the transferred data.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_CAUTION_2', 'This device already has a transfer ID. Its data will be replaced by the transferred data.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_PASS_ERROR', 'The password must be 8 to 12 characters with letters and digits.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_PASS_DIFF', 'The two passwords differ.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_ID_CHECK', 'Transfer ID');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_SUCCESS_ENTRY_DATA', 'The transfer ID was issued.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_SUCCESS_CHANGE_PW', 'The password was changed.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_SUCCESS_CONNECT_DATA', 'The data was transferred. The game restarts now.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_VIEW_USER_ID', 'ID');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_VIEW_USER_PW', 'Password');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_CODE_VIEW_NOTES', 'Write these down.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_TITLE', 'Data transfer');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_WARNING', 'Before you transfer');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_CONTRACT', 'The transferred data replaces the data on this device and cannot be brought back.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_CHECK_MODEL_CHANGE_ID', 'Check the transfer ID');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MODEL_CHANGE_GOOGLE_PLUS_ACCOUNT_NAME', 'Account');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('INFO_TOPIX_BTN', 'Topics');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('INFO_IMPORTANT_BTN', 'Important');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('INFO_MAINTENANCE_BTN', 'Maintenance');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('INFO_EVENT_BTN', 'Events');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('INFO_BUG_FIX_BTN', 'Fixes');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('INFO_GET_FAILD', 'The news could not be loaded.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HELP_BUTTON', 'Help');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HELP_QUESTION', 'FAQ');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USER_TERM_ANDROID', 'Terms of use');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USER_TERM_COPYRIGHT', 'Copyright');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USER_TERM_PANEL_NOTICE', 'Read the terms of use and the privacy policy.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PRIVACY_POLICY_ANDROID', 'This game keeps your play data on its server to run the game.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('COPY_RIGHT', 'All rights reserved by their owners.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('INQUIRY_ANDROID_URL', 'https://support.example/contact');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CAPACITY_OVER_MESSAGE', 'Not enough free space ({0} MB free).');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOTICE_TITLE', 'Rabbit');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOTICE_TITLE_LIFE', 'Stamina');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOTICE_TEXT_LIFE', 'Your stamina is full.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOTICE_TITLE_YELL', 'Yell');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOTICE_TEXT_YELL', 'Your yell points are full.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOTICE_TITLE_GUERRILLA', 'Pudding');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOTICE_TITLE_MOFU_VISIT', 'Mofu');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOTICE_TEXT_MOFU_VISIT', 'Come and play again!');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOTICE_TITLE_MOFU_DUST', 'Mofu');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NOTICE_TEXT_MOFU_DUST', 'The mofu gathered a lot of dust.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('USER_LIFE_CURE_TIME', '{0:00}:{1:00}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_PINS_TOP', 'Pins');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ACHIEVEMENT', 'Collected');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ACHIEVEMENT_RATE', '{0}%');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('EQUIP_BUTTON', 'Wear');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PV_DOWNLOAD_WARNING', 'Download the PV ({0} MB)? Free space: {1} MB.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PV_SKIP_MODAL_MESSAGE', 'Stop the PV?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PV_NOT_OPENED_MESSAGE', 'The PV opens soon.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DOWNLOAD_BUTTON_TEXT', 'Download');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CANCEL', 'Cancel');
-- the gallery's panel names (MST_MESSAGE.PANEL_NAME_DICT), its card detail's max-status button and the profile's item names
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_GALLERY_CHARA', 'Card gallery');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_GALLERY_CHARA_DETAIL', 'Card');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_GALLERY_PHOTO', 'Photos');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_GALLERY_PROFILE', 'Idol profiles');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_GALLERY_PROFILE_CONTENT', 'Profile');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PANEL_NAME_GALLERY_PANORAMA', 'Panorama');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('STATUS_SWITCH', 'Max');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NAME', 'Name');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('HEIGHT', 'Height');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('AGE', 'Age');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('BIRTH', 'Birthday');

-- m_message (MST_MESSAGE): texts of the friends and profile screens (friend list, requests, search and invite-code
-- copy, profile, the supporter's friend request after a live) and the formats they read
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_LIST_BTN', 'Friends');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_APPLYING_BTN', 'Requested');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_AGREEMENT_LIST_BTN', 'Requests to you');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SEARCH', 'Search');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NO_FRIEND', 'No friends yet.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NO_DEMAND', 'No requests sent.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NO_REQUEST', 'No requests to you.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('COMMENT_TITLE', 'Comment');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LAST_LOGIN_TITLE', 'Last login');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LOGIN_BEFORE', '{0} ago');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_YEAR', '{0} years');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_MONTH', '{0} months');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_DAY', '{0} days');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_HOUR', '{0} hours');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_MINUTE', '{0} minutes');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_CANCEL_BTN_TEXT', 'Decline');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_AGREEMENT_BTN_TEXT', 'Accept');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_REQUEST_BTN_TEXT', 'Withdraw');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_APPLY_BTN', 'Send request');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_RELEASE_MESSAGE', 'Remove this friend?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_CANCEL_MESSAGE', 'Decline this friend request?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_ACCEPT_MESSAGE', 'Accept this friend request?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_ACCEPT_RELEASE_MESSAGE', 'Withdraw your friend request?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_SEND_MESSAGE', 'Send a friend request?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_RELEASE_BTN', 'Yes');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_REQUEST_BTN', 'Accept');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_SERCH_TITLE', 'Find a friend');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_SERCH_MESSAGE', 'Enter a friend''s ID. Your ID: {0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_NOT_SEND_FRIEND_MESSAGE', 'That is your own ID.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_INVITE_ID_FAILED_MESSAGE', 'No player has that ID.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FRIEND_CLIPBOARD_SUCCESS', 'Copied your ID {0}.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SORT_UP', 'Ascending');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SORT_DOWN', 'Descending');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PROFILE_PLAYER_NAME', 'Player name');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('COMMENT', 'Comment');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CHANGE_COMMENT', 'Enter your comment.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LOGIN_DATE', 'Last login');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('START_DATE', 'Started');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MANAGER_CAREER', 'Manager for');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MANAGER_CAREER_UNIT', 'so far');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('INPUT_BIRTHDAY_DAY', ' days');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIN_UNIT', 'Main unit');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('LOGIN_BONUS_CHECK', 'Login bonus');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PERFECT_COUNT', 'Full combos');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('COUNT', 'Clears');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MUSIC_TITLE', 'Most played');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MUSIC_NAME_PROFILE', 'No song played yet');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('PLAY_COUNT', 'Plays');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_SCORE', '{0:#,0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_DATE_FORMAT_SLASH', 'yyyy/MM/dd');

-- m_config (MST_CONFING): GUERRILLA_FLG is read without a presence check when the app pauses
-- (SceneMonoManager.RegisterGuerrillaTimeTableLocalNotification -> CheckGuerrillaFlg); 1 = the guerrilla (pudding) time
-- table of m_guerrilla_timetable is held (song select's GuerrillaDataView, master_data_event.sql)
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('GUERRILLA_FLG', '1', '', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
-- the PV screen (PVPanelController, MoviePlayDialog): its movie files (comma-separated, played in order; their rows in
-- resource_data.sql), open flag, size and banner
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('PV_FILE_NAMES', 'pv_0001.usm', '', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('PV_OPEN_FLAG', '1', '', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('PV_SIZE', '1', '', '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT OR IGNORE INTO m_config (key, config_value, custom_value, open_date, close_date) VALUES ('PV_BANNER_PATH', 'pv/pv_banner.png', '', '2000-01-01 00:00:00', '2099-12-31 23:59:59');

-- m_message (MST_MESSAGE) of the serial code and gift box screens, the menu's names and the friend search by invite code
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CODE_TITLE', 'Serial code');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CODE_MESSAGE', 'Enter a serial code to receive its gift.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CODE_INPUT', 'Enter the code');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CODE_SAMPLE', 'e.g. ABCD1234');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CODE_NOTICE', 'Each code can be used once.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('WORD_TITLE', 'Keyword');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('WORD_MESSAGE', 'Enter a keyword to receive its gift.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('WORD_INPUT', 'Enter the keyword');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('WORD_SAMPLE', 'e.g. rabbit');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SEND', 'Send');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SERIAL_NON_TEXT_MESSAGE', 'Please enter a code.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SERIAL_GET_MESSAGE', 'The gift has been sent to your gift box.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MENU_TITLE', 'Menu');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MENU_NAME_INFO', 'News');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MENU_NAME_HELP', 'Help');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MENU_NAME_USER_TERM', 'Terms');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MENU_NAME_MODEL_CHANGE', 'Transfer');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MENU_NAME_OPTION', 'Options');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MENU_NAME_USER_ITEM', 'Items');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MENU_NAME_CHARA_ITEM', 'Materials');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MENU_NAME_PINS', 'Pins');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MENU_NAME_MAIL', 'Gift box');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MENU_NAME_FRIEND', 'Friends');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MENU_NAME_PROFILE', 'Profile');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MENU_NAME_PHOTO', 'Photos');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MENU_NAME_GALLERY', 'Gallery');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MENU_NAME_CHARA_PROFILE', 'Idol profiles');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MENU_NAME_SERIAL', 'Serial code');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ALL_ACCEPT', 'Receive all');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ALL_DELETE', 'Delete read');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_TAB_UNREAD', 'Unopened');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_TAB_READ', 'Opened');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_TAB_EXPIRED', 'Expired');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('BACK_MAIL', 'Back');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NEXT_MAIL', 'Next');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('NO_MAIL_TEXT', 'There is no mail.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_OPEN_PERIOD', 'Open within');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_HISTORY_PERIOD', 'Kept for');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_DELETING_PERIOD', 'Deleted in');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_DEADLINE_DAY_FORMAT', '{0} {1} days');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_DEADLINE_HOUR_FORMAT', '{0} {1} hours');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_DEADLINE_MINUTE_FORMAT', '{0} {1} minutes');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_DEADLINE_EXPIRED', 'Expired');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_LOCK_DURING_FORMAT', 'Locked ({0})');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_SEND_USER_NAME_FROM', 'From the management');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('SEND_USER_NAME', 'From the management');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_ITEM_FORMAT', '{0}{1}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_OPEN_DATE', 'Opened');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('FORMAT_DATE_FORMAT', 'yyyy/MM/dd HH:mm');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_LOCK_BUTTON_TITLE', 'Lock');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DELETE', 'Delete');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_DELETE_ONE_MESSAGE', 'Delete this mail?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_DELETE_MESSAGE', 'Delete all opened mails that are not locked?');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('MAIL_ALL_TEXT_RECEPTION', 'All gifts have been received.');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('CATEGORY_ITEM_NAME', '{0}: {1}');
-- the gift box's item names, units (ItemApiData.dropUnit) and categories (ItemInfoDataView)
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GAME_COIN', 'Coins');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('GACHA_PT_NAME', 'Friend points');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_AROUSAL_ITEM', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_ASSIST_ITEM', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_AVATAR_MOTION', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_CHARA', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_CURE_ITEM', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_EVENT_ITEM', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_FREE_PAID_COIN', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_GACHA_PT', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_GACHA_TICKET', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_GAME_COIN', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_HALL_AVATAR', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_HALL_COIN', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_HALL_ORNAMENT', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_HOME_CUSTOM_BG', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_ITEM', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_PAID_COIN', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_PUDDING_ITEM', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_STILL', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('DROP_UNIT_FORMAT_UR_OVERLIMIT_ITEM', ' x{0}');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ITEM_CATEGORY_AROUSAL_ITEM', 'Awakening item');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ITEM_CATEGORY_ASSIST_ITEM', 'Assist item');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ITEM_CATEGORY_AVATAR_MOTION', 'Motion');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ITEM_CATEGORY_CHARA', 'Member');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ITEM_CATEGORY_CURE_ITEM', 'Recovery item');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ITEM_CATEGORY_HALL_AVATAR', 'Costume');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ITEM_CATEGORY_HALL_ORNAMENT', 'Ornament');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ITEM_CATEGORY_HOME_CUSTOM_BG', 'Home background');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ITEM_CATEGORY_ITEM', 'Item');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ITEM_CATEGORY_PINS', 'Pins');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ITEM_CATEGORY_STILL', 'Photo');
INSERT OR IGNORE INTO m_message (key, message) VALUES ('ITEM_CATEGORY_UR_OVERLIMIT_ITEM', 'Fragment');
