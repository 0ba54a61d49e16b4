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
INSERT INTO resource_file (file_name, file_type, md5_value, dl_point, is_dl_must, file_size) VALUES ('cri_usm/pv_0001.usm', '53', '0f44bdbb81d9aca88bbdaf63b3cb2c1f', '9999', '0', '16');
