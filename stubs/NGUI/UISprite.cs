// Stand-in for NGUI (UISprite): written from the game's callers, not from NGUI's source.
using UnityEngine;

/// <summary>A widget showing one named sprite of an atlas. The host prints spriteName.</summary>
public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	UISpriteData mPlaceholder;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set
		{
			if (mAtlas != value)
			{
				mAtlas = value;
				MarkAsChanged();
			}
		}
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set
		{
			if (mSpriteName != value)
			{
				mSpriteName = value;
				MarkAsChanged();
			}
		}
	}

	public bool isValid
	{
		get { return GetAtlasSprite() != null; }
	}

	/// <summary>
	/// The atlas entry of spriteName. Atlases are placeholders here, so a name they don't list gets a
	/// 1x1 placeholder entry rather than nothing.
	/// </summary>
	public UISpriteData GetAtlasSprite()
	{
		if (mAtlas == null) return null;
		UISpriteData sd = mAtlas.GetSprite(mSpriteName);
		if (sd != null) return sd;
		if (mPlaceholder == null) mPlaceholder = new UISpriteData();
		mPlaceholder.name = mSpriteName;
		mPlaceholder.width = 1;
		mPlaceholder.height = 1;
		return mPlaceholder;
	}

	/// <summary>Takes the size of the sprite when the atlas lists it.</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mAtlas == null) return;
		UISpriteData sd = mAtlas.GetSprite(mSpriteName);
		if (sd == null || sd.width <= 0 || sd.height <= 0) return;
		if (mType == Type.Simple || mType == Type.Filled)
		{
			SetDimensions(sd.width + sd.paddingLeft + sd.paddingRight, sd.height + sd.paddingTop + sd.paddingBottom);
		}
	}
}
