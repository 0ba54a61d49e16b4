/*
 * Tints three groups of background widgets with the center character's main, sub and point colors.
 * Each group falls back to gray, white or black, and only a charaType 1 profile that has that
 * color flag replaces the fallback.
 */
using UnityEngine;

public class Home3DBackgroundView : ContentsBehaviour
{

	public GameObject[] mainBgColor;
	public GameObject[] subBgColor;
	public GameObject[] pointBgColor;


	// ===============================================  public methods  ================================================ //
	public void DecideBgColor( MstCharaData centerCharaData )
	{
		Color m = Color.gray;
		Color s = Color.white;
		Color p = Color.black;

		// Profiles of any other charaType keep all three fallback colors.
		if( centerCharaData.mstProfile.charaType == 1 /* キャラ */ )
		{
			if( centerCharaData.mstProfile.haveMainColor )
			{
				m = centerCharaData.mstProfile.mainCol;
			}
			if( centerCharaData.mstProfile.haveSubColor )
			{
				s = centerCharaData.mstProfile.subCol;
			}
			if( centerCharaData.mstProfile.havePointColor )
			{
				p = centerCharaData.mstProfile.pointCol;
			}
		}

		SetBgColor( mainBgColor, m );
		SetBgColor( subBgColor, s );
		SetBgColor( pointBgColor, p );
	}


	// ===============================================  private methods  ================================================ //
	private void SetBgColor( GameObject[] setBg, Color setCol )
	{
		foreach( GameObject obj in setBg )
		{
			UIWidget widget = obj.GetComponent<UIWidget>();
			if( widget != null )
			{
				// Only RGB is replaced and the widget's own alpha stays, e.g. a widget at alpha
				// 0.4 stays at 0.4; objects without a UIWidget are skipped.
				widget.color = new Color( setCol.r, setCol.g, setCol.b, widget.color.a );
			}
		}
	}

}
