/*
 * Shows an item gained in a mission event. SetData reads the item, optional conversion data and a
 * special flag from arguments 0 to 2. ViewActionPrep chooses the background to show, and whether
 * to show the converted item or the plain item name.
 */
using UnityEngine;

/// <summary>
/// ミッションイベント_獲得アイテム
/// </summary>
public class MissionEventGetItemDialogController : BaseDialogController {
    public ItemInfoDataView itemInfoDataView;
    public GameObject objNomalClearBg;
    public GameObject objSpecialClearBg;

    [SerializeField]
    GameObject objItemName;
    [SerializeField]
    ConvertItemDataView convertItemView;
    [SerializeField]
    UILabel convertMessage;

    public override string PrefabName { get { return "MissionEventGetItemDialog"; } }
    public ItemApiData itemData { get; private set; }
    public ConvertItemData convertItemData { get; private set; }
    public bool isSpecial { get; private set; }
	
	#region Override

	public override DialogController SetData( params object[] args ) {
			
		itemData						= GetArgs< ItemApiData >( 0, args );
        convertItemData                 = GetArgs<ConvertItemData>(1, args);
        isSpecial = GetArgs<bool>(2, args);
		
		return this;
	}

	protected override void ViewActionPrep() {
        // Exactly one of the two backgrounds is active, chosen by isSpecial.
        UtilComponent.SetActive(objNomalClearBg, !isSpecial);
        UtilComponent.SetActive(objSpecialClearBg, isSpecial);
		itemInfoDataView.SetItemLabel( itemData );

        // The conversion panel is used only when both the data and its view exist. Otherwise the
        // item name is shown and the conversion view is hidden.
        if (convertItemData != null && convertItemView != null)
        {
            convertItemView.Init(convertItemData);
            UtilComponent.SetLabel( convertMessage, MST_MESSAGE.ITEM.CONVERT_ITEM_MESSAGE );
            UtilComponent.SetActive( objItemName, false );
            UtilComponent.SetActive( convertItemView, true );
        }
        else
        {
            UtilComponent.SetActive(objItemName, true);
            UtilComponent.SetActive(convertItemView, false);
        }

		ViewPreped();
	}

	// Androidの戻るボタンでアニメーションスキップ可能にする
	public override void OnAndroidBackButton()
    {
        // The Android back button runs the same handler as the decide button.
        OnDecideButton();
    }

    #endregion
}
