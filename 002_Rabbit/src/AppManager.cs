/*
 * Singleton that moves the app between scenes. LoadLevel resets caches, cancels pending accesses,
 * stores the target name in loadSceneName and loads the Loading scene in its place. Reboot and
 * RebootToSplash return to Main with a full cache reset. RestartDisplayOption stores a page and
 * panel pair that CheckStartDisplayOption consumes once after the reboot.
 */
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AppManager
{
    public static AppManager instance = new AppManager();

    public string loadSceneName = string.Empty;

    public PageDisplayOption startPageDispOpt { get; private set; }

    public PanelDisplayOption startPanelDispOpt { get; private set; }

    AppManager()
    {
        ResetStartDisplayOption();
    }

    /// <summary>
    /// A true isResetCache clears the whole app cache; false clears only the page cache.
    /// </summary>
    public void LoadLevel(string name, bool isResetCache = false)
    {
        if (isResetCache)
        {
            Cache.ResetAppCache();
        }
        else
        {
            Cache.ResetPageCache();
        }
        AppMgrs.access.CancelAll();
        loadSceneName = name;
        SceneManager.LoadScene("Loading");
    }

    public void Reboot()
    {
        AppMgrs.scene.ResetOtherSceneData();
        AppErrorMonoManager.ClearExceptions();
        LoadLevel("Main", true);
    }

    /// <summary>
    /// With the startup flag cleared, MainSceneMonoManager.StartAppAction routes to splash before
    /// it looks at any stored start options.
    /// </summary>
    public void RebootToSplash()
    {
        Cache.isStartUpFlg = false;
        Reboot();
    }

    public void RestartDisplayOption(PageDisplayOption startPageDispOpt, PanelDisplayOption startPanelDispOpt)
    {
        this.startPageDispOpt = startPageDispOpt;
        this.startPanelDispOpt = startPanelDispOpt;
        Reboot();
    }

    public void OpneURL(string url)
    {
        Application.OpenURL(url);
    }

    public bool CheckStartDisplayOption()
    {
        // Both options must be set; if either is null nothing happens, and the caller falls
        // through to its next branch.
        if (this.startPageDispOpt != null && this.startPanelDispOpt != null)
        {
            AppMgrs.scene.Next(startPageDispOpt, startPanelDispOpt);
            ResetStartDisplayOption();
            return true;
        }

        return false;
    }

    void ResetStartDisplayOption()
    {
        startPageDispOpt = null;
        startPanelDispOpt = null;
    }
}
