/*
 * Snaps the anchored height down to whole sprite tiles. For example, a height of 250 with a
 * 64-pixel sprite gives 192.
 */
using UnityEngine;

//同じタイルが複数並んだ時にずれないように整数で調整する
public class UISpriteForTile : UISprite 
{
	protected override void OnAnchor()
	{
		base.OnAnchor();
		mHeight = mHeight / GetAtlasSprite().height * GetAtlasSprite().height;
	}
}
