/*
 * Sets up a gacha button view from a GachaData entry. InitGachaData stores the entry, then a
 * switch on the gacha status picks which button group to show and where the collider sits. A
 * second switch, on the gacha type, picks the sprites and price text for the normal button.
 */
using UnityEngine;
using static APP_DEFINE;

public class GachaBtnDataView : BaseDataView
{
	#region UI

	public GameObject freeFriend;
	public GameObject normalFriend;
	public GameObject normalButton;

	public BoxCollider buttonCollider;
	public ButtonComponent buttonComponent;

	[Header("friend button")]
	public UILabel lblFriend1Text;
	public UILabel lblFriend10Text;

	[Header("normal button")]
	public UISprite btnBack;
	public UISprite btnDent;
	public UISprite btnIcon;
	public UISprite btnBand;
	public UISprite lblArrow;
	public UILabel lblText;
	public GameObject objBalloon;

	#endregion

	public GachaData gachaData { get; private set; }

	/// <summary>
	/// Only activates objects and deactivates none, so the prefab's prior state decides what else
	/// shows. Gacha types other than COIN and TICKET leave sprites and labels as they were.
	/// </summary>
	public void InitGachaData (GachaData gachaData, GACHA.GACHA_STATUS gachaStatus)
	{
		this.gachaData = gachaData;
		BaseGachaData mstGachaData = this.gachaData.baseGachaData;

		switch (gachaStatus) {
		// 友情ガシャ
		case GACHA.GACHA_STATUS.FRIEND:
			if (this.gachaData.isOneFree) {
				// 無料
				freeFriend.SetActive (true);

			} else {
				normalFriend.SetActive (true);
				// Prices come from coin: with coin 5 the labels read 5pt for 1 pull and 50pt for
				// 10.
				UtilComponent.SetLabel ( lblFriend1Text, string.Format ( " ×   {0}pt =   1回", mstGachaData.coin ) );
				UtilComponent.SetLabel ( lblFriend10Text, string.Format ( " × {0}pt =   10回", mstGachaData.coin * 10 ) );
			}

			// ボタンのサイズはガチャによって異なる
			buttonCollider.center = new Vector3 (150, 0, 0);

			break;
		default:
			normalButton.SetActive (true);
			buttonCollider.center = Vector3.zero;	// ノーマルは見た目が違くてもサイズは同じ
			break;

		}


		// ガチャタイプでボタンの種類を変える
		switch (mstGachaData.gachaType) {
		// 石ガチャ
		case GACHA.GACHA_TYPE.COIN:
			btnBack.spriteName = "btn_bg_pink";
			btnDent.spriteName = "btn_circle_pink";
			btnIcon.spriteName = "icon_stella";
			btnBand.spriteName = "gacha_btn_band_r";
			lblArrow.spriteName = "gacha_arrow2_1";
			// The 11-pull price shown is coin times 10, so coin 300 shows 300 and 3000.
			UtilComponent.SetLabel (lblText, string.Format ( "1回 → {0}個 / 11回 → {1}個", mstGachaData.coin, mstGachaData.coin * 10 ) );
			UtilComponent.SetActive ( objBalloon, true );
			break;
		// チケットガチャ
		case GACHA.GACHA_TYPE.TICKET:
			btnBack.spriteName = "btn_bg_blue";
			btnDent.spriteName = "btn_circle_blue";
			btnIcon.spriteName = "icon_ticket";
			btnBand.spriteName = "gacha_btn_band_sr";
			lblArrow.spriteName = "gacha_arrow2_2";
			UtilComponent.SetLabel (lblText, string.Format ( "1回 → {0}枚", mstGachaData.coin ) );
			UtilComponent.SetActive ( objBalloon, false );
			break;
		}
			
	}

}
