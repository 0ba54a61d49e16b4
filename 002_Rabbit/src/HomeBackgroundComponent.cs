/*
 * Tints the home screen's background layers from the centre character's profile colours.
 * Characters whose type is not NORMAL get grey, white and black instead. Each layer list receives
 * one colour, and only the RGB part changes, so each object keeps its own alpha.
 */
using UnityEngine;

/// <summary>
/// ホーム背景：コンポーネント
/// </summary>
public class HomeBackgroundComponent : ContentsBehaviour
{

	public GameObject[] mainBgColor;
	public GameObject[] subBgColor;
	public GameObject[] pointBgColor;


	/// <summary>
	/// 背景の色を決める
	/// </summary>
	public void DecideBgColor( MstCharaData centerCharaData )
	{
		Color mainColor = Color.gray;
		Color subColor  = Color.white;
		Color pointColor = Color.black;

		if( centerCharaData.mstProfile.charaType == SMALL_CHARA_TYPE.NORMAL )
		{
			mainColor  = centerCharaData.mstProfile.mainCol;
			subColor   = centerCharaData.mstProfile.subCol;
			pointColor = centerCharaData.mstProfile.pointCol;
		}

		SetBgColor( mainBgColor,  mainColor );
		SetBgColor( subBgColor,   subColor );
		SetBgColor( pointBgColor, pointColor );
	}


	//背景にカブせているテクスチャ、スプライトに色をつける
	private void SetBgColor( GameObject[] setBg, Color setCol )
	{
		foreach( GameObject bg in setBg )
		{
			// Objects without a UITexture are expected to carry a UISprite, which gets the same
			// RGB-only tint.
			UITexture tex = bg.GetComponent<UITexture>()  ;
			if( tex == null )
			{
				UISprite sprite = bg.GetComponent<UISprite>()  ;
				sprite.color = new Color( setCol.r, setCol.g, setCol.b, sprite.color.a );
			}
			else
			{
				tex.color = new Color( setCol.r, setCol.g, setCol.b, tex.color.a );
			}
		}
	}
	
}
