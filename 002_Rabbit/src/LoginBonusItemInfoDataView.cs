/*
 * Shows a login bonus item with its day number, used both as a sprite name and as label text, and
 * shows bg according to isActive after the base icon setup.
 */
using UnityEngine;

public class LoginBonusItemInfoDataView : ItemInfoDataView
{
	public UISprite		numberSprite;
	public UILabel		numberLabel;
	public UIWidget		bg;

	//
	// Public Methods
	//
	public override void Awake()
	{
		base.Awake();
	}

	public void InitLoginData( ItemApiData itemData, int no )
	{
		SetItemLabel( itemData );
		SetBgColor( no );
	}

	public void SetBgColor( int index )
	{
		if( numberSprite )
		{
			numberSprite.spriteName = index.ToString();
			numberSprite.MakePixelPerfect();
		}

		if( numberLabel )
		{
			UtilComponent.SetLabel( numberLabel, index.ToString() );
		}
	}

	public override void InitGetIconAnim(bool isActive, bool isFirst = false)
	{
		base.InitGetIconAnim(isActive, isFirst);
		// bg follows isActive as it stands after the base call.
		UtilComponent.SetActive(bg, this.isActive);
	}
}
