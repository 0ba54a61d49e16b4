/// <summary>
/// AllFileDl queues a download of every entry in Cache.resource.fileAllList with the Download
/// loader, and CacheFileDelete starts the cache-clear coroutine.
/// </summary>
public class DebugFilePanelController : PanelController
{
    public void AllFileDl()
    {
        ResourceDownLoad access = new ResourceDownLoad (null);
        access.AddFileList (Cache.resource.fileAllList, false);
        AppMgrs.access.AccessKeeperSet (access, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
    }

    public void CacheFileDelete()
    {
        StartCoroutine (AppMgrs.scene.cacheFileMgr.CacheClearCoroutine(false));
    }
}
