/*
 * Deletes, moves and renames cached files while a loader view shows progress, and restores
 * corrupted databases before the app reboots. The long operations are coroutines that create the
 * shared loaderView on first use, set totalCount and finishCount, and advance them as they go so
 * Progress can be pushed to the view. Database repair goes through DeleteDB, which queues paths in
 * a static list and shows one confirmation dialog. On confirmation it deletes each queued file
 * through DeleteFile, and Finish then clears the queue and reboots. The cache clear also ends in
 * Finish, while the move and hash coroutines destroy the loader and simply return.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// 各キャッシュファイルを管理する
/// </summary>
public class CacheFileMonoManager : ContentsBehaviour
{

    /// <summary>
    /// Parent transform under which the loader prefab is instantiated the first time any coroutine
    /// needs it.
    /// </summary>
    [SerializeField] private Transform parentLoader;

    /// <summary>
    /// Created on first use by whichever coroutine runs, and reused afterwards. The move and hash
    /// coroutines pass it to UtilComponent.DestroyObj when they end.
    /// </summary>
    private LoaderView loaderView;

    /// <summary>
    /// 削除完了数
    /// </summary>
    private int finishCount;

    /// <summary>
    /// 削除対象総数
    /// </summary>
    private int totalCount;

    /// <summary>
    /// Set while a corruption dialog is pending, so later DeleteDB calls only queue their path.
    /// Reset in Finish.
    /// </summary>
    private bool isDBDelete;

    /// <summary>
    /// Static, so queued paths are shared by every instance and outlive any one of them. Start
    /// picks up the first entry left here, and only Finish clears it.
    /// </summary>
    private static readonly List<string> corruptedDb = new List<string>();

    /// <summary>
    /// 外部ストレージに移行するフォルダ
    /// </summary>
    private readonly List<string> forceMoveDirectories = new List<string> { "asset" };

    /// <summary>
    /// フォルダ内全ファイルハッシュ化するフォルダ
    /// </summary>
    private readonly List<string> forceToHashDirectories = new List<string> {
        "scenario", "scenario_chara", "asset"
    };

    /// <summary>
    /// ファイル移動中フラグ
    /// </summary>
    public bool IsMovingFiles { get; private set; }

    /// <summary>
    /// 削除進捗度
    /// </summary>
    private float Progress
    {
        get
        {
            // Counts the step in progress as not yet done. With 4 targets, Progress is 0 after the
            // first step (finishCount 1) and 3/4 = 0.75 after the last. Zero targets give 0
            // instead of dividing by zero.
            return totalCount == 0 ? 0 : (float)(finishCount - 1) / (float)totalCount;
        }
    }

    /// <summary>
    /// 削除対象のページ
    /// </summary>
    public bool IsDeleteTargetPage
    {
        get
        {
            // True only when the current page is SPLASH, TITLE or NONE; any other page gives
            // false.
            APP_DEFINE.PAGE_ID id = AppMgrs.scene.pageMgr.CurrentPageId;
            return id.Equals(APP_DEFINE.PAGE_ID.SPLASH) || id.Equals(APP_DEFINE.PAGE_ID.TITLE) || id.Equals(APP_DEFINE.PAGE_ID.NONE);
        }
    }

    /// <summary>
    /// キャッシュファイルのクリア処理を実行する
    /// </summary>
    /// <param name="deleteDb">DBも削除するか</param>
    public IEnumerator CacheClearCoroutine(bool deleteDb)
    {
        // Runs the clear as a nested coroutine, so a caller yielding on this waits until the clear
        // has run through to Finish.
        yield return StartCoroutine(this.ExecuteCacheClearCroutine(deleteDb));
    }

    /// <summary>
    /// キャッシュのクリア処理開始
    /// </summary>
    private IEnumerator ExecuteCacheClearCroutine(bool deleteDb)
    {
        // Temp以下のディレクトリ一覧を作る
        Cache.isDbDownloadStart = true;
        // The loader is built only once. Later calls reuse it and only re-run Init with new
        // counts.
        if (loaderView == null)
        {
            loaderView = Load<LoaderView>(
                PREFAB_PATH.LOADER[APP_DEFINE.ACCESS.LOADER_TYPE.Delete],
                parentLoader,
                null);
            loaderView.ViewWillApper();
        }
        // Collected before anything is deleted. totalCount is fixed from this list, so Progress
        // keeps that count for the whole loop.
        List<string> targets = UtilFile.RecursiveGetCacheDirectroy(APP_DEFINE.FILE.TEMP_PATH);
        totalCount = targets.Count;
        finishCount = 0;
        loaderView.Init(
            finishCount,
            totalCount,
            0,
            Progress,
            MESSAGE_DEFINE.LOADER.DELETE_MESSAGE,
            MESSAGE_DEFINE.LOADER.DELETE_COUTION
        );

        // Removes the whole SAVE_PATH tree recursively in one call, before any temp file is
        // touched. Directory.Delete throws if that directory does not exist.
        if (deleteDb)
        {
            // DBも削除
            Directory.Delete(APP_DEFINE.FILE.SAVE_PATH, true);
        }

        // 全て削除
        foreach (string target in targets)
        {
            // Lets one frame pass before each deletion, so 100 targets take at least 100 frames.
            yield return null;
            // FileManager.DeleteFile takes the base directory and the remainder separately, so the
            // TEMP_PATH prefix is stripped here.
            string filePath = target.Replace(APP_DEFINE.FILE.TEMP_PATH, string.Empty);

            // The fourth argument is false exactly when the database tree was deleted above.
            FileManager.Instance.DeleteFile(
                                        APP_DEFINE.FILE.TEMP_PATH,
                                        filePath,
                                        true,
                                        !deleteDb
                                        );

            finishCount++;
            loaderView.finishCount = finishCount;
            loaderView.progressTotal = Progress;
        }

        yield return null;
        // Ends by clearing the corruption queue and rebooting through Finish, even when no target
        // was found.
        Finish();
    }

    /// <summary>
    /// 破損対象Dbを1つずつ削除
    /// </summary>
    private void Start()
    {
        // Runs when the component starts. If an earlier instance left queued paths, the first is
        // passed to DeleteDB; re-adding it is a no-op, and the dialog it shows covers the whole
        // queue.
        if (corruptedDb.Count == 0)
        {
            return;
        }

        DeleteDB(corruptedDb.First());
    }

    /// <summary>
    /// 破損Dbを削除対象に登録
    /// </summary>
    /// <param name="target"></param>
    public void AddCorruptedDB(string target)
    {
        // Duplicates are ignored by exact string comparison, so the queue holds each path once.
        if (!corruptedDb.Contains(target))
        {
            corruptedDb.Add(target);
        }
    }

    /// <summary>
    /// 破損アセットを削除
    /// </summary>
    /// <param name="target"></param>
    public void DeleteDB(string target)
    {
        // The path is queued even when a dialog is already open. The pending dialog's button then
        // deletes it too, because its loop reads the list only when pressed.
        AddCorruptedDB(target);
        if (isDBDelete)
        {
            // リブートが走ると、daownload_managerの失敗イベントが走るため一つずつ削除登録
            return;
        }
        isDBDelete = true;

        // sqlite の接続を解除
        SystemSqlite.Instance.Query("SELECT * FROM l_kvs where key = 'system';");
        LocalSqlite.Instance.Query(string.Format("SELECT * FROM l_kvs where key = 'option';"));
        UserSqlite.Instance.Query(string.Format("SELECT * FROM l_kvs where key = 'user';"));

        // Paths containing local.db get an extra sentence appended to the dialog message.
        string message = MESSAGE_DEFINE.TITLE.RESTORE_DB_MESSAGE;
        if (target.Contains("local.db"))
        {
            message += MESSAGE_DEFINE.TITLE.RESTORE_LOCAL_DB_APPEND_MESSAGE;
        }

        // One-button dialog. The handler runs when the decide button is pressed, not now.
        DialogManager.Show<ButtonStandardDialogController>(true)
            .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
            .SetMessage(message)
            .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, _ =>
            {
                // Deletes every queued path with isInit false, so no preset copy runs and each
                // completion is synchronous. Only the last call gets Finish, which clears the
                // queue and reboots after all files are gone.
                for (int i = 0; i < corruptedDb.Count; i++)
                {
                    if (i == corruptedDb.Count - 1)
                    {
                        DeleteFile(corruptedDb[i], false, Finish);
                    }
                    else
                    {
                        DeleteFile(corruptedDb[i], false);
                    }
                }
            });
    }

    /// <summary>
    /// Dbのリストア終了
    /// </summary>
    private void Finish()
    {
        // Resets the guard and queue before rebooting, so the next DeleteDB call can show a dialog
        // again.
        isDBDelete = false;
        corruptedDb.Clear();
        Cache.isStartUpFlg = false;
        FileManager.Instance.Reset();
        AppMgrs.app.Reboot();
    }


    /// <summary>
    /// ファイルを削除
    /// </summary>
    /// <param name="target"></param>
    /// <param name="isInit"></param>
    /// <param name="completeAction"></param>
    public bool DeleteFile(string target, bool isInit, System.Action completeAction = null)
    {
        // Only the TEMP_PATH prefix is stripped. Database targets switch baseDir to SAVE_PATH
        // below but keep this filePath.
        string filePath = target.Replace(APP_DEFINE.FILE.TEMP_PATH, string.Empty);
        string baseDir = APP_DEFINE.FILE.TEMP_PATH;

        bool isRecover = false;
        bool isReset = true;
        // Chooses by file name alone. The three database names reset their matching key-value
        // caches and switch baseDir to SAVE_PATH, while any other name keeps TEMP_PATH and needs
        // no recovery. For example, .../user.db resets kvsUser and sets isRecover, while
        // .../image.png is only deleted.
        switch (Path.GetFileName(target))
        {
            case "local.db":
                Cache.kvsLocal.Reset();
                Cache.kvsOption.Reset();
                isRecover = true;
                baseDir = APP_DEFINE.FILE.SAVE_PATH;
                break;
            case "system.db":
                Cache.kvsSystem.Reset();
                isRecover = true;
                // system.db is the only case that passes false as the fourth argument of
                // FileManager.DeleteFile.
                isReset = false;
                baseDir = APP_DEFINE.FILE.SAVE_PATH;
                break;
            case "user.db":
                Cache.kvsUser.Reset();
                isRecover = true;
                baseDir = APP_DEFINE.FILE.SAVE_PATH;
                break;
            default:
                break;
        }

        // dbと、presetを消去
        FileManager.Instance.DeleteFile(baseDir, filePath, true, isReset);
        FileManager.Instance.DeleteFile(baseDir, filePath, false, isReset);

        // Preset files are copied back only for a database target with isInit true, and the
        // callback then runs when that coroutine finishes. Otherwise the callback fires at once,
        // before this method returns.
        if (isInit && isRecover != false)
        {
            // 復旧処理を噛ませる
            StartCoroutine(FileManager.Instance.CopyPresetFilesCoroutine(completeAction));
        }
        else
        {
            if (completeAction != null)
            {
                completeAction();
            }
        }
        // Always returns true.
        return true;
    }

    /// <summary>
    /// ファイルをtempから外部ストレージに移動
    /// </summary>
    public IEnumerator MoveFilesToExternalStorageCoroutine()
    {
        // IsMovingFiles stays true for the whole run, and every exit path, including the three
        // early ones, sets it back to false.
        IsMovingFiles = true;

        // 外部ストレージにアクセス権限があるか
        if (!AndroidPath.CheckExternalPermission())
        {
            IsMovingFiles = false;
            yield break;
        }

        string externalStoragePath = AndroidPath.applicationExternalFilePath;
        string internalStoragePath = AndroidPath.applicationFilePath;
        // Strips /Temp so the whole internal files directory, not just its temp subfolder, is the
        // move source.
        internalStoragePath = internalStoragePath.Replace("/Temp", string.Empty);

        // 移動先と移動元のパスが一致していたら処理しない
        if (internalStoragePath == externalStoragePath)
        {
            IsMovingFiles = false;
            yield break;
        }

        // When the paths match or no entry is found, the method returns before the loader is
        // created, so nothing is shown.
        List<string> targets = UtilFile.RecursiveGetCacheDirectroy(internalStoragePath);
        // 移動対象がなかったら処理しない
        if (targets.Count == 0)
        {
            IsMovingFiles = false;
            yield break;
        }

        // Loaderを表示
        Cache.isDbDownloadStart = true;
        if (loaderView == null)
        {
            loaderView = Load<LoaderView>(
                PREFAB_PATH
                .LOADER[APP_DEFINE.ACCESS.LOADER_TYPE.Delete],
                parentLoader,
                null
                );
            loaderView.ViewWillApper();
        }

        totalCount = targets.Count;
        finishCount = 0;
        loaderView.Init(
            finishCount,
            totalCount,
            0,
            Progress,
            MESSAGE_DEFINE.LOADER.FILE_MOVE_MESSAGE,
            MESSAGE_DEFINE.LOADER.FILE_MOVE_COUTION
        );

        // 一つずつファイルを移動
        for (int i = 0; i < targets.Count; i++)
        {
            // Keeps the path below the internal root and appends it to the external root, so
            // internal/a/b.png becomes external/a/b.png.
            string fileName = targets[i].Replace(internalStoragePath, string.Empty);
            string path = externalStoragePath + fileName;

            // An existing file at the destination is removed first, so the internal one replaces
            // it.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            FileManager.Instance.MoveFile(targets[i], path);

            finishCount++;
            loaderView.finishCount = finishCount;
            loaderView.progressTotal = Progress;
            // One frame passes per moved file.
            yield return null;
        }

        // 移動後はフォルダを削除
        FileManager.Instance.DeleteEmptyDirectory(internalStoragePath);

        // The loader is destroyed a frame before IsMovingFiles is cleared.
        UtilComponent.DestroyObj(loaderView);
        yield return null;
        IsMovingFiles = false;
    }

    /// <summary>
    /// ファイルをtempディレクトリに移動
    /// </summary>
    public IEnumerator MoveFilesToTempDirectoryCoroutine()
    {
        IsMovingFiles = true;

        // 移動対象を取得
        string appRootDirectory = APP_DEFINE.FILE.TEMP_PATH.Replace("/Temp", string.Empty);
        // Only the immediate subdirectories of the app root are candidates; loose files in the
        // root are never moved.
        string[] targetDirectories = Directory.GetDirectories(appRootDirectory);

        // isMoved records that at least one folder qualified and gates the empty-directory
        // cleanup. isTarget is per folder and is reset after each check.
        bool isMoved = false;
        bool isTarget = false;

        // Loaderを表示
        Cache.isDbDownloadStart = true;
        if (loaderView == null)
        {
            loaderView = Load<LoaderView>(
                PREFAB_PATH
                .LOADER[APP_DEFINE.ACCESS.LOADER_TYPE.Delete],
                parentLoader,
                null
                );
            loaderView.ViewWillApper();
        }

        for (int i = 0; i < targetDirectories.Length; i++)
        {
            // A folder qualifies if its name, after removing the root prefix, is in
            // forceMoveDirectories or equals a RESOURCE_DIRS value with all slashes removed; for
            // example, a value x/ matches the folder x.
            string folder = targetDirectories[i].Replace(appRootDirectory, string.Empty);
            if (forceMoveDirectories.Contains(folder))
            {
                isTarget = true;
            }
            else
            {
                foreach (KeyValuePair<APP_DEFINE.FILE.RESOURCE_TYPE, string> resourceType in APP_DEFINE.FILE.RESOURCE_DIRS)
                {
                    if (folder == resourceType.Value.Replace("/", string.Empty))
                    {
                        isTarget = true;
                        break;
                    }
                }
            }

            if (!isTarget)
            {
                continue;
            }
            isTarget = false;

            isMoved = true;

            // Counts restart for each folder, so the loader shows per-folder progress from zero
            // rather than one running total.
            string[] targetFiles = Directory.GetFiles(targetDirectories[i], "*", SearchOption.AllDirectories);
            totalCount = targetFiles.Length;
            finishCount = 0;
            loaderView.Init(
                finishCount,
                totalCount,
                0,
                Progress,
                MESSAGE_DEFINE.LOADER.FILE_MOVE_MESSAGE,
                MESSAGE_DEFINE.LOADER.FILE_MOVE_COUTION
            );

            // 一つずつファイルを移動
            for (int j = 0; j < targetFiles.Length; j++)
            {
                // Files keep their path relative to the source folder and land under
                // TEMP_PATH/folder, with any existing file there deleted first.
                string targetFile = targetFiles[j].Replace(targetDirectories[i] + "/", string.Empty);
                string path = APP_DEFINE.FILE.TEMP_PATH + "/" + folder + "/" + targetFile;

                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                FileManager.Instance.MoveFile(targetFiles[j], path);

                finishCount++;
                loaderView.finishCount = finishCount;
                loaderView.progressTotal = Progress;
                yield return null;
            }
        }

        // セーブデータの1フォルダ飛び対策 (ハッシュ化されたdbフォルダがあったら、移動する)
        // sなし、file_name.db だけ移動する
        string dbFolderName = FileManager.Instance.HashPart(Path.GetDirectoryName(APP_DEFINE.FILE.RESOURCE_DIRS[APP_DEFINE.FILE.RESOURCE_TYPE.DB]));
        // The DB resource directory name is hashed with HashPart and looked up directly under
        // TEMP_PATH. Only files directly in that folder are examined, not its subfolders.
        string dbDir = APP_DEFINE.FILE.TEMP_PATH + dbFolderName;
        if (Directory.Exists(dbDir))
        {
            Directory.GetFiles(dbDir)
                // SystemInfo、User、Localしか移動させない
                .Where(path =>
                {
                    // A file qualifies when its path contains the hashed name of the sysinfo, user
                    // or local database; other files in the folder stay where they are.
                    return
                        path.Contains(FileManager.Instance.HashPart(APP_DEFINE.FILE.FILE_NAME.DB_SYSINFO)) ||
                        path.Contains(FileManager.Instance.HashPart(APP_DEFINE.FILE.FILE_NAME.DB_USER)) ||
                        path.Contains(FileManager.Instance.HashPart(APP_DEFINE.FILE.FILE_NAME.DB_LOCAL));
                })
                .Foreach(fromPath =>
                {
                    string fileName = Path.GetFileName(fromPath);
                    // The destination keeps the hashed folder name but sits under SAVE_PATH.
                    string toPath =
                    APP_DEFINE.FILE.SAVE_PATH +
                    dbFolderName + "/" +
                    fileName;

                    // Each moved file's name, source and destination are logged through LogError.
                    AppDebug.LogError("[ファイル移動] " + fileName);
                    AppDebug.LogError("[移動前] " + fromPath);
                    AppDebug.LogError("[移動先] " + toPath);

                    FileManager.Instance.MoveFile(fromPath, toPath);
                });
        }

        // The app root is cleaned of empty directories only when some folder was moved.
        if (isMoved)
        {
            FileManager.Instance.DeleteEmptyDirectory(appRootDirectory);
        }

        UtilComponent.DestroyObj(loaderView);
        yield return null;
        IsMovingFiles = false;
    }

    /// <summary>
    /// キャッシュファイルのパスをハッシュ化
    /// </summary>
    public IEnumerator ToHashCoroutine()
    {
        // Entries are whole paths under TEMP_PATH; each kept entry is renamed in place to its
        // hashed relative path.
        List<string> files = UtilFile.RecursiveGetCacheDirectroy(APP_DEFINE.FILE.TEMP_PATH);
        // Matches names with at least one character before and after a dot: a.png and a.b.c match,
        // while readme and .png do not.
        Regex regexExtension = new Regex(@"^.+\..+$");

        // Loaderを表示
        Cache.isDbDownloadStart = true;
        if (loaderView == null)
        {
            loaderView = Load<LoaderView>(
                PREFAB_PATH.LOADER[APP_DEFINE.ACCESS.LOADER_TYPE.Delete],
                parentLoader,
                null
            );
            loaderView.ViewWillApper();
        }

        // loader初期化
        totalCount = Mathf.CeilToInt(files.Count / 100);
        finishCount = 0;
        loaderView.Init(
            finishCount,
            totalCount,
            0,
            Progress,
            MESSAGE_DEFINE.LOADER.FILE_MOVE_MESSAGE,
            MESSAGE_DEFINE.LOADER.FILE_MOVE_COUTION
        );

        int count = 0;
        foreach (string file in files)
        {
            // フォルダ内の不要なフォルダを省く
            string dirFullPath = Path.GetDirectoryName(file);
            string dirPath = dirFullPath.Replace(APP_DEFINE.FILE.TEMP_PATH, string.Empty);
            // The first '/'-separated segment of the directory path below TEMP_PATH decides which
            // folder rules apply.
            string dirName = dirPath.Split('/')[0];

            // Music/Androidはスルー (再生の問題なので)
            if (dirName == APP_DEFINE.FILE.MUSIC.androidSeFolder.Replace("/", string.Empty))
            {
                continue;
            }

            // 必ずハッシュするフォルダチェック
            bool isForceHash = forceToHashDirectories.Contains(dirName);
            // Folders in forceToHashDirectories hash every file. Elsewhere a name without an
            // extension by the regex is skipped, so scenario/readme is hashed but a readme in an
            // unlisted folder is not.
            if (!isForceHash)
            {
                // 拡張子が存在しない正規表現 => "no_extension"で登録されたい
                // ハッシュ化対象外の拡張子が存在したら、処理しない
                string fileName = Path.GetFileName(file);
                if (!regexExtension.IsMatch(fileName))
                {
                    continue;
                }
            }

            // 元のファイルパス
            string filePath = file.Replace(APP_DEFINE.FILE.TEMP_PATH, string.Empty);

            // ハッシュ化するファイルパス
            string filePathHash = FileManager.Instance.ToHash(filePath, false);

            // 既にハッシュ化済みファイルが存在する場合、削除する (原因不明、キャッシュは削除したほうが良さそう)
            if (File.Exists(APP_DEFINE.FILE.TEMP_PATH + filePathHash))
            {
                // The log shows the unhashed source path, while the file actually deleted is the
                // hashed destination.
                AppDebug.LogError("[CacheFile Delete HashedFile] path = " + APP_DEFINE.FILE.TEMP_PATH + filePath);
                File.Delete(APP_DEFINE.FILE.TEMP_PATH + filePathHash);
            }

            // ファイル移動
            FileManager.Instance.MoveFile(
                APP_DEFINE.FILE.TEMP_PATH + filePath,
                APP_DEFINE.FILE.TEMP_PATH + filePathHash
            );

            // Loader更新 (処理が終わっちゃうので、更新メッセージ変更しようがない + ページ詰み原因)
            count++;
            // The loader advances and the coroutine yields only once per 100 files. With 250 files
            // it yields after the 100th and 200th, and the last 50 run in the same frame as the
            // cleanup below.
            if (count >= 100)
            {
                count = 0;
                finishCount++;
                loaderView.finishCount = finishCount;
                loaderView.progressTotal = Progress;
                yield return null;
            }
        }

        // 存在しないディレクトリを削除
        FileManager.Instance.DeleteEmptyDirectory(APP_DEFINE.FILE.TEMP_PATH);

        // Loaderを削除
        UtilComponent.DestroyObj(loaderView);

        yield return null;
    }
}
