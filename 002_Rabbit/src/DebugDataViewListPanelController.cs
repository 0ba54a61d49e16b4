/*
 * Debug panel that lists every character in Cache.user.chara through a DataViewListComponent,
 * building each row from a CharaListInfo.
 */
using System.Collections.Generic;

public class DebugDataViewListPanelController : PanelController
{
    public UIGrid grid;
    public DataViewListComponent dataListView;

	protected override void ViewActionPrep ()
	{
        // The list view is set up only on first display, but the data is rebuilt from the cache
        // every time.
        if (!this.despleyed)
        {
            dataListView.InitSetting(PREFAB_PATH.PARTS.CHARA.CHARA_DATA_VIEW, CharaDataViewInitAction, grid);
        }

        List<CharaListInfo> data = new List<CharaListInfo>();

        {
            foreach (var item in Cache.user.chara)
            {
                CharaListInfo sampleData = new CharaListInfo(item.Value);
                data.Add(sampleData);
            }
        }

        dataListView.InitData(data);
        this.ViewPreped();
	}

    /// <summary>
    /// Called by the list view once per row, with the row's prefab and its CharaListInfo.
    /// </summary>
    void CharaDataViewInitAction (PrefabBehaviour prefabComponent , object data)
    {
        CharaDataView view = prefabComponent as CharaDataView;
        CharaListInfo info = data as CharaListInfo;
        view.Init(info.myCharaData);
        view.ViewWillApper();
    }
}
