/*
 * Keeps the app's local file cache in step with what the server says is current. On its first run,
 * InitCoroutine creates the temp and save folders, waits for cacheFileMgr's two file moves and
 * hash conversion, and copies missing preset files out of StreamingAssets. It then hashes cached
 * files in a parallel coroutine while CRI and audio are set up, and waits for that to finish
 * before saving the MD5 table. Every read, write and delete first maps the file name through
 * ToHash, and each read or write starts SetMD5Coroutine so the MD5 stored in Cache.kvsSystem
 * follows the bytes on disk. HasLatestFile compares that stored MD5 with the resource table's
 * value. SetVersion stores the server versions that UpdateDB compares against the local databases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Rabbit.Utils.Storage;
using UnityEngine;

public class FileManager
{
	/// <summary>
	/// シングルトンインスタンス
	/// </summary>
	private static FileManager instance;
	/// <summary>
	/// Set after the first InitCoroutine pass so the folder setup, file moves, hash conversion and
	/// preset copy run once per instance; Reset builds a new instance with it false again.
	/// </summary>
	private bool isCheckedPreset;
	/// <summary>
	/// False until CheckMD5Coroutine finishes; InitCoroutine both waits on it and uses it to decide
	/// whether to start a new check.
	/// </summary>
	private bool isCheckedMD5;

	/// <summary>
	/// 必須サンプルアクセスを含めた全体データアクセス完了
	/// </summary>
	private static Action<Access> onFinished;

	#region プロパティ
	/// <summary>
	/// Audioロード終わってるかどうか
	/// </summary>
	/// <value>The is audio loaded.</value>
	public bool IsAudioLoaded { get; private set; }

	/// <summary>
	/// サーバーから受け取ったデータベースのversion
	/// </summary>
	/// <value>The version.</value>
	public int MasterVersion { get; private set; }

	/// <summary>
	/// サーバーから受け取ったリソースのversion
	/// </summary>
	public int ResourceVersion { get; private set; }

	/// <summary>
	/// メンテナンスモードかどうか
	/// </summary>
	public bool AppStatus { get; private set; }
	#endregion

	#region public
	/// <summary>
	/// Creates the instance on first access without locking; Reset swaps in a new one.
	/// </summary>
	public static FileManager Instance {
		get {
			if(instance == null) {
				instance = new FileManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// Both versions stay 1 until SetVersion writes the server's values.
	/// </summary>
	private FileManager()
	{
		this.isCheckedPreset = false;
		this.isCheckedMD5 = false;
		this.MasterVersion = 1;
		this.ResourceVersion = 1;
	}

	/// <summary>
	/// ファイル管理初期化
	/// </summary>
	public IEnumerator InitCoroutine()
	{
		// The finally block below hides this loader when the iterator completes or throws.
		AppMgrs.access.ShowLoader(APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
		try {
			// Callers see audio as unavailable until CRI and volume setup below have run.
			this.IsAudioLoaded = false;

			// プリセットをチェック
			if(!this.isCheckedPreset) {
				// 一時ファイル保存用フォルダを作っておく
				UtilFile.MakeDirectory(APP_DEFINE.FILE.TEMP_PATH);

				// 検査ファイル保存用フォルダを作っておく
				if(UtilFile.MakeDirectory(APP_DEFINE.FILE.SAVE_PATH)) {
				}

				// Each move is started, then awaited by polling IsMovingFiles, so the second move,
				// the hash conversion and the preset copy start only after the previous step is
				// done.
				AppMgrs.scene.StartCoroutine(AppMgrs.scene.cacheFileMgr.MoveFilesToExternalStorageCoroutine());
				while(AppMgrs.scene.cacheFileMgr.IsMovingFiles) yield return null;

				// ファイル移動中なら待つ
				AppMgrs.scene.StartCoroutine(AppMgrs.scene.cacheFileMgr.MoveFilesToTempDirectoryCoroutine());
				while(AppMgrs.scene.cacheFileMgr.IsMovingFiles) yield return null;

                // sha256をmd5にする（仮)ｱﾌﾟﾘ再起動時移行の移行処理はmd5存在チェックで除外している
                yield return AppMgrs.scene.StartCoroutine(AppMgrs.scene.cacheFileMgr.ToHashCoroutine());

                // プリセットコピー
                yield return AppMgrs.scene.StartCoroutine(CopyPresetFilesCoroutine());

				// Collects garbage once the preset pass is over, before MD5 hashing starts reading
				// files.
				AppMgrs.scene.MemoryGCCollect();
                AppDebug.Log("[File CheckPreset] done", AppDebug.LogType.File);
			}
			// Sits outside the block, so every later call skips the whole preset pass.
			this.isCheckedPreset = true;



            // APP_CONFIGモデル再生成
            APP_CONFIG.Init();

			// MD5チェック開始
			var checkMD5 = !this.isCheckedMD5;
            // checkMD5 is captured here so that only the call that started the check saves the MD5
            // table later; the check runs as its own coroutine while CRI and audio setup continue.
            if (checkMD5) {
				AppMgrs.scene.StartCoroutine(CheckMD5Coroutine());
                AppDebug.Log("[File CehckMD5 Start]", AppDebug.LogType.File);
            }

			// CRIのタイトル用設定
			if(AppMgrs.criAtom != null) {
				// FILE_PATHS lists the ACF and BGM_TITLE.acb among the presets copied into
				// TEMP_PATH during the first pass.
				AppMgrs.criAtom.Initialize(APP_DEFINE.FILE.GetTempPathCriAcf());
				AppMgrs.criAtom.AddAcbFiles(APP_DEFINE.FILE.FILE_NAME.CRI_ACB_MAINS, AppCriAtom.BIND_TYPE.MAIN_SCENE);
				AppMgrs.criAtom.AddAcbFile("BGM_TITLE.acb", AppCriAtom.BIND_TYPE.TITLE);

			}

			// audio設定
			if(AppMgrs.audio != null) AppMgrs.audio.InitVolume();


			// Set before the MD5 wait, so audio counts as loaded while hashing is still running.
			this.IsAudioLoaded = true;

			// md5チェック完了まで待つ 処理を止める
            while (!this.isCheckedMD5) yield return null;
			// A call that found isCheckedMD5 already true started nothing new, so it has nothing
			// to save.
			if(checkMD5) {
                Cache.kvsSystem.SaveMd5Value();

				AppMgrs.scene.MemoryGCCollect();
				AppDebug.Log("[File CheckMD5 End]", AppDebug.LogType.File);
			}




			AppDebug.Log("[File Initialized]");
		} finally {
			AppMgrs.access.HideLoader(APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Reset()
	{
		// Flags and versions go back to their constructor values, so the next InitCoroutine
		// repeats the preset pass and the MD5 check; code still holding the old instance keeps its
		// state.
		instance = null;
		instance = new FileManager();
	}


	/// <summary>
	/// 一時ファイルを作成する
	///
	/// ※ なければあらかじめストリーミングアセットに格納されているファイルをコピーする
	/// </summary>
	/// <returns>The coroutine.</returns>
	public IEnumerator CopyPresetFilesCoroutine(Action completeAction = null) {
        // Audio presets go to TEMP_PATH and database presets to SAVE_PATH, both under hashed
        // names; e.g. "db/user.db" becomes SAVE_PATH + md5("db"+key) + "/" + md5("user.db"+key).
        // CopyCoroutine skips existing targets, so this only fills in missing files.
        foreach (string path in StreamingAssetsSetting.FILE_PATHS)
        {
            string fromPath = Path.Combine(APP_DEFINE.FILE.STREAMING_ASSET_PATH, path);
            string toPath = APP_DEFINE.FILE.TEMP_PATH + ToHash(path, false);
            // The copies run one at a time.
            yield return CopyCoroutine(fromPath, toPath);

        }

        foreach (string path in StreamingAssetsSetting.DB_FILE_PATHS)
        {
            string fromPath = Path.Combine(APP_DEFINE.FILE.STREAMING_ASSET_PATH, path);
            string toPath = APP_DEFINE.FILE.SAVE_PATH + ToHash(path, false);
            yield return CopyCoroutine(fromPath, toPath);
        }


        // Not reached if a copy throws the out-of-space AppException.
        if (completeAction != null) completeAction();
        yield return null;
	}

    /// <summary>
    /// 一時ファイルを作成する
    ///
    /// ※ なければあらかじめストリーミングアセットに格納されているファイルをコピーする
    /// </summary>
    /// <returns>The coroutine.</returns>
    private IEnumerator CopyCoroutine(string fromPath, string toPath)
    {
        // An existing destination is never overwritten, so a preset copied once stays as it is.
        if (File.Exists(toPath)) yield break;

        // If the folder can't be made, the copy ends without a log.
        if (!UtilFile.MakeDirectory(toPath)) yield break;

        // Unity's WWW reads StreamingAssets even when they sit inside the Android package, where
        // System.IO file calls can't reach them.
        using (var www = new WWW(fromPath))
        {
            while (!www.isDone) yield return null;

            if (www.error != null)
            {
                AppDebug.LogError("[FileCopy WWWError] error = " + www.error, AppDebug.LogType.PresetFile);
            }
            else
            {
                try
                {
                    File.WriteAllBytes(toPath, www.bytes);
                    AppDebug.Log("[FileCopy End] path = " + toPath, AppDebug.LogType.PresetFile);
                }
                catch
                {
                    // When the write fails and the file's size in MB doesn't fit in free storage,
                    // FE11200 is thrown and ends the coroutine; any other failure is only logged.
                    if (!LocalStorage.HasCapacity(www.bytes.Length.ByteToMB()))
                    {
                        throw new AppException(APP_DEFINE.ERROR.FE11200);
                    }
                    else
                    {
                        AppDebug.LogError("[FileCopy WriteError] path = " + fromPath, AppDebug.LogType.PresetFile);
                    }
                }
            }
        }
    }

	/// <summary>
	/// MD5値をセットする
	/// </summary>
	/// <returns>The md5 coroutine.</returns>
	/// <param name="fileName">File name.</param>
	/// <param name="bytes">Bytes.</param>
    private IEnumerator SetMD5Coroutine(string fileName, byte[] bytes, Action completeAction)
    {
        // The hash is computed on a ThreadMonoManager worker; this coroutine polls the flag that
        // onDone sets, then stores the result on the main thread.
        string md5 = null;
        bool done = false;

        var work = new Action(() =>
        {
            md5 = UtilFile.GetMD5Value(bytes);
        });
        var onDone = new Action<ThreadMonoManager.Job>((j) =>
        {
            done = true;
        });

        AppMgrs.thread.RequestWork(work, onDone, completeAction != null);
        while(!done) yield return null;

        // The key is the name as passed in, which ReadFile and WriteToFile have already hashed.
        Cache.kvsSystem.SetMd5(fileName, md5);
        // CheckMD5Coroutine uses this callback to decrement its pending count.
        if (completeAction != null) completeAction();
    }
	#endregion

	#region 共通（public, private）

	/// <summary>
	/// 指定ファイルの最新判定
	/// </summary>
	/// <returns><c>true</c>, if latest file was hased, <c>false</c> otherwise.</returns>
	/// <param name="directory">Directory.</param>
	/// <param name="fileName">File name.</param>
	public bool HasLatestFile(string directory, string fileName, bool notHashing = false) {
        // The unhashed name is kept because the resource table is looked up by the original name,
        // while kvsSystem is keyed by the hashed name.
        var localFileName = fileName;
		fileName = ToHash(fileName, notHashing);

		if(!File.Exists(Path.Combine(directory, fileName))) return false;

        string md5 = Cache.kvsSystem.GetMd5Value(fileName);
        string md5Resource = Cache.resource.GetResourceFileMd5Value(localFileName);
        // A file the resource table doesn't list is never counted as latest.
        if (string.IsNullOrEmpty(md5Resource)) return false;

        if(!md5Resource.Equals(md5))
        {
            // On a mismatch the file is read again, which starts a new hash of its bytes; the
            // stored value is then fetched once more before the final comparison.
            this.ReadFile(directory, fileName, true);
            md5 = Cache.kvsSystem.GetMd5Value(fileName);
            if(!md5Resource.Equals(md5))
            {
                AppDebug.LogWarning("[File MD5 MissMatchWarning]" + fileName, AppDebug.LogType.File);
                AppDebug.LogWarning($"system.db = {md5}, master.db => resource_file = {md5Resource}", AppDebug.LogType.File);
            }
        }
        // A missing stored MD5 gives false, since Equals(null) is false.
        return md5Resource.Equals(md5);
    }

	/// <summary>
	/// File Read
	/// </summary>
	/// <returns>読み込んだデータ</returns>
	public byte[] ReadFile(string directory, string fileName, bool notHashing = false, Action doneAction = null, Action completeAction = null) {
		// Returns null when the file is missing or the read throws. completeAction runs on every
		// path before returning. doneAction is passed to the background hash on success, runs at
		// once on an exception, and doesn't run at all for a missing file.
		fileName = ToHash(fileName, notHashing);
		string path = Path.Combine(directory, fileName);
		byte[] bytes = null;
		try
        {
			if(!File.Exists(path)) {
				if (completeAction != null) completeAction();
				return bytes;
			}
            bytes = File.ReadAllBytes(path);
            AppMgrs.scene.StartCoroutine(SetMD5Coroutine(fileName, bytes, doneAction));
        }
		catch( Exception e )
        {
		    if (doneAction != null) doneAction();
		    AppDebug.LogWarning($"[File Read Exception] path = {path} error = {e.Message}", AppDebug.LogType.File);
		}
		if (completeAction != null) completeAction();
		return bytes;
	}


	/// <summary>
	/// File 書きこみ
	/// </summary>
	/// <param name="directory">path</param>
	/// <param name="fileName">path</param>
	public void WriteToFile( string directory, string fileName, byte[] bytes , bool notHashing = false, bool setMD5 = true, Action completeAction = null) {
		// completeAction is only handed to the MD5 hash, so it runs after hashing when setMD5 is
		// true and never runs when setMD5 is false.
		fileName = ToHash(fileName, notHashing);
		try {
			string path = Path.Combine(directory, fileName);
			UtilFile.MakeDirectory(path);

			File.WriteAllBytes(path, bytes );
            if (setMD5)
                AppMgrs.scene.StartCoroutine(SetMD5Coroutine(fileName, bytes, completeAction));

        } catch (Exception e)
        {
            // Running out of storage becomes FE11200, with the original exception attached; any
            // other write error is only logged.
            if (!LocalStorage.HasCapacity(bytes.Length.ByteToMB()))
            {
                throw new AppException(APP_DEFINE.ERROR.FE11200, e);
            }
            else
            {
                AppDebug.LogError("[File Write Error] error = " + e.Message, AppDebug.LogType.File);
            }
		} 
	}

	/// <summary>
	/// ファイルを削除する
	/// </summary>
	/// <param name="directory">Directory.</param>
	/// <param name="fileName">File name.</param>
	public void DeleteFile(string directory, string fileName, bool notHashing = false, bool removeMD5 = true) {
		// File.Delete raises no error for a missing file, so the MD5 entry is removed in that case
		// too; if the delete throws, the entry stays.
		fileName = ToHash(fileName, notHashing);
		try
        {
			string path = Path.Combine(directory, fileName);
			File.Delete(path);
            if (removeMD5)
                Cache.kvsSystem.RemoveMd5(fileName);
		}
        catch( Exception e )
        {
			AppDebug.LogError("[File Delete Error] error = " + e.Message, AppDebug.LogType.File);
		}
	}

	/// <summary>
	/// 正規表現にあてはまるファイルを削除する
	/// </summary>
	/// <param name="regex">正規表現</param>
	public void DeleteFilesByRegex(Regex regex) {
		// The regex is tested against each path relative to TEMP_PATH as it is on disk, which for
		// files written with hashing is the hashed form.
		var paths = UtilFile.RecursiveGetCacheDirectroy(APP_DEFINE.FILE.TEMP_PATH);
		foreach(var path in paths) {
			var removedPath = path.Replace(APP_DEFINE.FILE.TEMP_PATH, string.Empty);
			// notHashing is true because the relative path is already the on-disk name.
			if(regex.IsMatch(removedPath)) this.DeleteFile(APP_DEFINE.FILE.TEMP_PATH, removedPath, true);
		}
	}



	/// <summary>
	/// ファイル移動
	/// </summary>
	/// <param name="src">Source.</param>
	/// <param name="dst">Dst.</param>
	public void MoveFile(string src, string dst) {
		// The existing destination is deleted first because File.Move fails when the target
		// exists. MD5 entries are not carried over to the new name.
		UtilFile.MakeDirectory(dst);
		if(File.Exists(dst)) File.Delete(dst);
		File.Move(src, dst);
	}

	/// <summary>
	/// md5値の存在チェック
	/// </summary>
	/// <returns>The m d5 coroutine.</returns>
	public IEnumerator CheckMD5Coroutine() {
		// Walks every file under TEMP_PATH and hashes it in the background. Memory is bounded by
		// waiting for the pending hashes, collecting garbage and restarting the count once more
		// than 5 MB (5,242,880 bytes) has been read. With three 2 MB files, the count after the
		// third is 6 MB, so the wait and collection happen then.
		this.isCheckedMD5 = false;
		var targets = UtilFile.RecursiveGetCacheDirectroy(APP_DEFINE.FILE.TEMP_PATH);

		int checkingCount = 0; // 実行中
		int memory = 0; // メモリの消費数
		foreach(var target in targets) {
			// 相対パスを取る
			var fileName = target.Replace(APP_DEFINE.FILE.TEMP_PATH, string.Empty); 
			// A file that already has a stored MD5 is skipped unless its relative path appears in
			// FILE_PATHS.
			if(Cache.kvsSystem.GetMd5Value(fileName) != null) {
				// プリセットに格納されるファイルはMD5値を入れないといけないので処理を回す
				if( Array.IndexOf(StreamingAssetsSetting.FILE_PATHS, fileName) < 0) continue;
			}
			// Incremented before the read, because a read error runs dec synchronously inside
			// ReadFile.
			checkingCount++;
            // Passed as doneAction; since it captures checkingCount, decrements from finished
            // hashes are seen by the waits below.
            void dec()
            {
                checkingCount--;
            }
			byte[] bytes = this.ReadFile(APP_DEFINE.FILE.TEMP_PATH, fileName, true, dec);
			if(bytes != null) {
				memory += bytes.Length;
			}

			// 5MB毎にメモリを開放していく
			if(memory > 5 * 1024 * 1024) {
				while(checkingCount > 0) yield return null; // 完了まで待つ
				AppMgrs.scene.MemoryGCCollect();
				memory = 0;
			}
		}

		// CleanMD5 runs before the flag is set, after every pending hash has finished.
		while(checkingCount > 0) yield return null;
		this.CleanMD5();
		this.isCheckedMD5 = true;
	}

	/// <summary>
	/// 削除されたファイルに対するmd5値のお掃除
	/// </summary>
	private void CleanMD5() {
		// Each stored name is joined to TEMP_PATH, and entries whose file is no longer there are
		// dropped.
		var fileNames = Cache.kvsSystem.GetMD5FileNames();
		foreach(var fileName in fileNames) {
			var path = Path.Combine(APP_DEFINE.FILE.TEMP_PATH, fileName);
			if(!File.Exists(path)) {
				Cache.kvsSystem.RemoveMd5(fileName);
               AppDebug.LogError($"[Remove MD5] FileName = {fileName}");
			}
		}
	}

	/// <summary>
	/// サーバーから受け取ったバージョンとアプリステータスをセットする
	/// </summary>
	/// <param name="versionData">Version data.</param>
	public void SetVersion(AppData versionData) {

        // Expects "version" with "master" and "resource", plus "app_status" at the top level.
        this.MasterVersion = (int)versionData["version"]["master"];
        this.ResourceVersion = (int)versionData["version"]["resource"];

		// アプリステータス適応
		this.AppStatus = ((int)versionData ["app_status"]) == 1;

        AppDebug.Log($"[Version Server] master = {this.MasterVersion}, resource = {this.ResourceVersion}", AppDebug.LogType.File);
        AppDebug.Log($"[Version Local] master = {MasterSqlite.Instance.Version}, resource = {ResourceSqlite.Instance.Version}", AppDebug.LogType.File);
    }

	/// <summary>
	/// DBの更新
	/// </summary>
	/// <param name="finishAction">Finish action.</param>
	public void UpdateDB(Action finishAction) {
        // finishAction is invoked without a null check, so callers must pass one.
        Action<AccessKeeper> complete = (AccessKeeper _) =>
        {
            finishAction();
        };

        Action<Access> error = (Access _) =>
        {
            // Any download error reboots the app instead of reporting back.
            AppMgrs.app.Reboot();
        };


        ResourceDownLoad keeper = new ResourceDownLoad(complete, error);

        // A database is queued only when its local version differs from the server's, and
        // isDbDownloadStart marks that at least one download was queued.
        if (!MasterSqlite.Instance.Version.Equals(this.MasterVersion))
        {
            keeper.AddDbAccess(MasterSqlite.Instance);
            Cache.isDbDownloadStart = true;
        }
        if (!ResourceSqlite.Instance.Version.Equals(this.ResourceVersion))
        {
            keeper.AddDbAccess(ResourceSqlite.Instance);
            Cache.isDbDownloadStart = true;
        }

        // The keeper is handed over even when no database was added.
        AppMgrs.access.AccessKeeperSet(keeper, APP_DEFINE.ACCESS.LOADER_TYPE.DB);
    }

	/// <summary>
	/// ハッシュ化変換
	/// </summary>
	/// <returns>The hash.</returns>
	/// <param name="path">Path.</param>
	/// <param name="not">階層別にしない</param>
	public string ToHash(string path, bool not) {
        // When not is false, the directory and file names are each hashed with the key appended,
        // then joined with "/". "a/b/c.txt" becomes md5("a/b"+key) + "/" + md5("c.txt"+key), so
        // any depth collapses to a single folder level. A bare "x.acb" has an empty directory
        // part, so the key is hashed alone.
        if (!not)
        {
            var fileName = Path.GetFileName(path);
            var directryName = Path.GetDirectoryName(path);
            path = Util.GetMD5Value(directryName + APP_CONFIG.SECURITY.KEY_DECRYPT_STR) + "/" + Util.GetMD5Value(fileName + APP_CONFIG.SECURITY.KEY_DECRYPT_STR);
        }
		return path;
	}

    /// <summary>
    /// ファイル名・ディレクトリ名のハッシュ化
    /// </summary>
    /// <returns>ハッシュ化したファイル名</returns>
    /// <param name="name">変換したいファイル名　フルパスではない</param>
    public string HashPart(string name)
    {
        // Same per-part hashing as ToHash, for a single name.
        name = Util.GetMD5Value(name + APP_CONFIG.SECURITY.KEY_DECRYPT_STR);
        return name;
    }

    /// <summary>
    /// 空のディレクトリを削除します
    /// </summary>
    /// <param name="targetDirectory"></param>
    public void DeleteEmptyDirectory(string targetDirectory)
    {
        // Any path that contains "Snapshots" is left alone, along with everything under it.
        if (targetDirectory.IndexOf("Snapshots") >= 0)
        {
            //Snapshotｶﾞ入ってる
            //ｽｸﾘｰﾝｼｮｯﾄ消さずに返す
            return;
        }
        //ﾘｽﾄ取得
        string[] directories = Directory.GetDirectories( targetDirectory );
        // Depth-first: children are removed first, so a parent that only held empty folders is
        // empty by the time it is checked.
        foreach( string directory in directories )
        {
            //再帰的に読んで空フォルダだったら　File.GetFileSystemEntriesの結果が0になってるだろうから削除するのみ
            DeleteEmptyDirectory( directory );
        }
        //ﾘｽﾄ取得
        string[] entries = Directory.GetFileSystemEntries( targetDirectory );
        if( entries.Length == 0 )
        {
            //０だったら処理を行う
            //自身を削除
            try
            {
                // Non-recursive delete; if another process is using the folder, the failure is
                // logged and the walk goes on.
                Directory.Delete( targetDirectory );
            }
            catch( System.Exception ex )
            {
                //他からの参照などで削除できなかった場合
                //ｴﾗｰﾛｸﾞを出す
                AppDebug.LogError( "[]" + ex.Message, AppDebug.LogType.File );
            }
        }
    }

    /// <summary>
    /// 指定のリソースが必要か判定する
    /// </summary>
    /// <param name="resourceAccess"></param>
    /// <returns></returns>
    public bool IsNeedResource(ResourceAccess resourceAccess)
    {
        // Only ACB and USM resources can be filtered out; every other type is always needed.
        switch (resourceAccess.resourceType)
        {
            case APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACB: return IsNeedAcb(resourceAccess.FileName);
            case APP_DEFINE.FILE.RESOURCE_TYPE.CRI_USM: return IsNeedUsm(resourceAccess.FileName);
            default: return true;
        }
    }

    /// <summary>
    /// A voice ACB is skipped only when voice playback is off; every other ACB is kept.
    /// </summary>
    public bool IsNeedAcb(string fileName)
    {
        //ﾎﾞｲｽありならnot
        if (Cache.kvsOption.isAdventurePlayVoice) return true;
        //ﾎﾞｲｽacbは不要
        return !APP_DEFINE.FILE.REGEX_ACB_VOICE.IsMatch(fileName);   
    }
    /// <summary>
    /// A music movie USM is skipped only when movie playback is off.
    /// </summary>
    private bool IsNeedUsm(string fileName)
    {
        //動画ありならnot
        if (Cache.kvsOption.isPlayMovie) return true;
        //動画usmは不要
        return !APP_DEFINE.FILE.REGEX_MUSIC_MOVIE.IsMatch(fileName);
    }

    /// <summary>
    /// info.jsonの存在
    /// </summary>
    /// <returns></returns>
    public bool IsExistInfoJson()
    {  
        //info.json 一応このﾊﾟｽでﾍｯｼｭ化したあと検索
        string fileName = APP_DEFINE.FILE.RESOURCE_DIRS[APP_DEFINE.FILE.RESOURCE_TYPE.INFO] + APP_DEFINE.FILE.INFO_JSON;
        // The name is hashed the same way cached files are stored before it is looked up under
        // TEMP_PATH.
        return File.Exists(Path.Combine(APP_DEFINE.FILE.TEMP_PATH, ToHash(fileName, false)));
    }

    /// <summary>
    /// ﾀﾞｳﾝﾛｰﾄ確認ﾀﾞｲｱﾛｸﾞ
    /// 大容量の場合のみﾀﾞｲｱﾛｸﾞｳｲﾝﾄﾞｳ表示
    /// lodar表示は自動的にやる
    /// </summary>
    /// <param name="rd"></param>
    /// <param name="loader"></param>
    public void ShowResourceDownloadDialog(ResourceDownLoad rd , APP_DEFINE.ACCESS.LOADER_TYPE loader,Action accessStartCb,Action cancelCb)
    {
        //DL総数を取得
        long downloadSize;
        // The dialog appears when either the size or the count reaches its limit; otherwise the
        // download starts at once.
        int  downloadCount;
        rd.CalcDownloadSizeAndCount(out downloadSize, out downloadCount);

        //ダイアログを出すか
        if (downloadSize >= MST_CONFING.DOWNLOAD_DISPLAY_LIMIT_SIZE
            || downloadCount >=MST_CONFING.DOWNLOAD_DISPLAY_LIMIT_COUNT )
        {
            //アラート文言作成
            string sizeString = string.Empty;
            // The unit is the largest of GB, MB and KB that the size reaches, with up to two
            // decimals; "0.##" drops trailing zeros, so 1.50 shows as "1.5".
            if ( downloadSize >= IntExtension.GbToByte(1) )
            {
                sizeString = LongExtension.ByteToGB(downloadSize, 2).ToString("0.##")+"GB";       
            }
            else if ( downloadSize >= IntExtension.MbToByte(1) )
            {
                sizeString = LongExtension.ByteToMB(downloadSize, 2).ToString("0.##") + "MB";
            }
            else
            {
                sizeString = LongExtension.ByteToKB(downloadSize, 2).ToString("0.##") + "KB";
            }

            //文面を微調整
            string message = string.Format(MST_MESSAGE.RESOURCE.DOWNLOAD_MESSAGE,sizeString);

            //設定データ読み込みダイアログを表示
            DialogManager.Show<ButtonStandardDialogController>(false)
                .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                .SetMessage(message, 20)
                .SetDecideButton(MST_MESSAGE.RESOURCE.DOWNLOAD_BUTTON, APP_DEFINE.SE_ID.DONE, (o) =>
            {
                //コールバック用
                if (accessStartCb != null) accessStartCb();
                // The download starts only when the decide button is pressed; cancel only calls
                // cancelCb, so rd is never started.
                AppMgrs.access.AccessKeeperSet(rd, loader);
            },16)
                .SetCancelButton(MST_MESSAGE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, (o) =>
                {
                    if (cancelCb != null) cancelCb();
                }, 0);
        }
        //不要なら即ｱｸｾｽ開始
        else
        {
            if (accessStartCb != null) accessStartCb();
            AppMgrs.access.AccessKeeperSet(rd, loader );
        }
    }
    #endregion
}
