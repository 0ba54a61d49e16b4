/*
 * List button for pick-up scouts. It keeps the pick-up list it was given and shows either a shared
 * caption or the single pick-up's name; SetSelectedColor toggles the highlight colour and
 * selection line.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickUpButtonDataView : BaseDataView
{
	/// <summary>クリック用ボタンコンポーネント</summary>
	public ButtonComponent buttonComponent;

	/// <summary>ラベル：キャラクター名</summary>
	public UILabel lblChanceName;

	/// <summary>リストボタンを押したタイミングで表示されるライン</summary>
	public UISprite selectSprite;

	/// <summary>リストボタンを押したタイミングでボタン全体に色がつくライン</summary>
	public UISprite selectLineSprite;

    /// <summary>Pickupガチャデータ</summary>
    public List<MstScoutPickUpData> pickUpData { get; private set; }

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(List<MstScoutPickUpData> pickUpData)
	{
        this.pickUpData = pickUpData;

        // More than one entry shows the shared all-pick-ups caption; otherwise the name is read
        // from index 0, so the list must hold at least one entry.
        if(pickUpData.Count > 1)
        {
            // リストのみなので
            UtilComponent.SetLabel(lblChanceName, MST_MESSAGE.SCOUT_CATALOG.ALL_PICK_UP_VIEW);
        }else{
            UtilComponent.SetLabel(lblChanceName, pickUpData[0].pickUpGameName);
        }
	}

	/// <summary>
	/// 選択時の色をあてる
	/// </summary>
	public void SetSelectedColor(bool isSelect)
	{
		if (isSelect)
		{
			selectLineSprite.color = APP_DEFINE.COLOR.colorSortSelect;
			selectSprite.alpha = 1.0f;
		}
		else
		{
			selectLineSprite.color = APP_DEFINE.COLOR.white;
			selectSprite.alpha = 0;
		}
	}
}
