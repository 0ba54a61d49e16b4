/*
 * Takes the first seven entries of the cached user character dictionary and splits them three, two
 * and two into separate lists. It creates one panorama group per list under a table and wires each
 * group's button to the shared selection action. The table is repositioned one frame later through
 * CallbackWaitForFrame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GalleryPanoramaListRowDataView : BaseDataView
{
    public UITable tblParent;
    private Action<BaseDataView> action;

    /// <summary> グループの項目（人そろい） </summary>
    /// <param name="action">選ばれた時のアクション</param>
    public void CreateListRow (Action<BaseDataView> action)
    {
        this.action = action;

        // 3つで複数表示させるので
        List<UserCharaData> firstList = new List<UserCharaData>();
        List<UserCharaData> scondList = new List<UserCharaData>();
        List<UserCharaData> threeList = new List<UserCharaData>();

        // データはディクショナリのため境目を制御
        int roop = 0;
        // Entries follow dictionary enumeration order: positions 0 to 2 go to the first list, 3
        // and 4 to the second, 5 and 6 to the third, and the loop stops at the eighth; with fewer
        // entries the later lists stay short or empty, and an empty list still produces a group.
        foreach (KeyValuePair<string, UserCharaData> d in Cache.user.chara)
        {
            if (0 <= roop && roop < 3)
            {
                firstList.Add(d.Value);
            }
            else if (3 <= roop && roop < 5)
            {
                scondList.Add(d.Value);
            }
            else if (5 <= roop && roop < 7)
            {
                threeList.Add(d.Value);
            }
            else
            {
                break;
            }
            roop++;
        }

        List<List<UserCharaData>> charaDataList = new List<List<UserCharaData>>();
        charaDataList.Add(firstList);
        charaDataList.Add(scondList);
        charaDataList.Add(threeList);

        // 人集めて生成 ３,２,２に塗れ分ける
        foreach (List<UserCharaData> data in charaDataList)
        {
            GalleryPanoramaGroupDataView groupView = PrefabBehaviour.Load<GalleryPanoramaGroupDataView>(PREFAB_PATH.PARTS.GALLERY.PANORAMA_GROUP_DATA_VIEW, this.tblParent.transform);
            groupView.CreatePanoramaGroup(data);
            groupView.InitBtn(groupView.buttonComponent, this.action);
            groupView.ViewWillApper();
        }
        // 最後にリポジション
        CallbackWaitForFrame(TableReposition, 1);
    }
    /// <summary>
    /// 遅れて生成されるため遅延させる
    /// </summary>
    void TableReposition()
    {
        // Runs from the frame callback so that it sees the groups created in CreateListRow.
        this.tblParent.Reposition();
        return;
    }
}
