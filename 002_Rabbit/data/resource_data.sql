-- Resource database (resource.db), served by the stand-in game server (stubs/GameServer) at the hashed path of
-- "db/resource.db". Read by ResourceSqlite.Version (GetAllRecords("resource_version")["RESOURCE"]["version"]) and
-- ResourceDataPack / ResourceFileData (file_name, file_type = APP_DEFINE.FILE.RESOURCE_TYPE, md5_value, dl_point,
-- is_dl_must, file_size). common.version.resource in every answer is the version row below.
-- No files are listed: the stand-in serves no images, sounds or bundles, so nothing is pre-downloaded.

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
