/*
 * Builds one horizontal group of character cards from a list of user character records and sizes a
 * box collider to cover them. Each record gets a card prefab under the grid, the grid is
 * repositioned, and the collider is sized one cell wide per record and one and a half cells tall.
 */
using System.Collections.Generic;
using UnityEngine;

public class GalleryPanoramaGroupDataView : BaseDataView
{
    public UIGrid gridParent;
    public ButtonComponent buttonComponent;

    public BoxCollider boxCollider;

    /// <summary>横スクロールリストのため幅を指定する</summary>
    private float gridCellWidth = 80;

    /// <summary> パノラマ用のCharaCardDataViewを作成 </summary>
    /// <param name="dataList">User.Chara.CharaData.ID別</param>
    public void CreatePanoramaGroup(List<UserCharaData> dataList)
    {
        // グリッドにCharaCardDataViewを生成
        foreach (UserCharaData d in dataList)
        {
            CharaCardDataView cip = PrefabBehaviour.Load<CharaCardDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_CARD_DATA_VIEW, this.gridParent.transform);

            // リストにない値が入ると空白で表示される(マスタの追加がない場合を想定)

            if (d != null)
            {
                // A null record skips PanoramaInit, but its card is still created and shown as a
                // blank slot.
                cip.PanoramaInit(new ViewCharaData(d.mstChara, d.isSecret), this.gridCellWidth);
            }
            cip.ViewWillApper();
        }
        gridParent.Reposition();

        // Example: three records with the 80-unit cell give a collider 240 wide and 120 tall.
        this.boxCollider.size = new Vector3(this.gridCellWidth * (float)dataList.Count,
                                            this.gridCellWidth * 1.5f,
                                            1F
                                            );

        return;
    }
}
