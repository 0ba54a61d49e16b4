-- Local databases the client copies from StreamingAssets on first start (StreamingAssetsSetting.DB_FILE_PATHS:
-- db/local.db, db/user.db, db/system.db, copied to SAVE_PATH under the hashed name FileManager.ToHash gives).
-- The same schema builds all three files; each store keeps one MiniJSON text per key in l_kvs (AppKvsBase:
-- "user" and "badge" in user.db; "local", "option", "debug" in local.db; "system" in system.db), written with
-- INSERT OR REPLACE keyed by key (AppSqlite.cs). sys_version is read from system.db only (SystemSqlite.Version:
-- GetAllRecords("sys_version")["SYSTEM"]["version"]); its row is the version of the preset.
-- AppSqlite.GetAllRecords takes the single column with pk = 1 as the key, so each table has a one-column key.

CREATE TABLE l_kvs (
	key TEXT NOT NULL,
	value TEXT,
	PRIMARY KEY (key)
);

CREATE TABLE sys_version (
	type TEXT NOT NULL,
	version TEXT,
	PRIMARY KEY (type)
);

INSERT INTO sys_version (type, version) VALUES ('SYSTEM', '1');
