// Stand-in for NGUI (UIAtlas): written from the game's callers, not from NGUI's source.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sprite sheet. Images are placeholders outside the player, so the list holds whatever sprites a
/// prefab or the game gave it; nothing else is loaded.
/// </summary>
public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
	[SerializeField] Material material;

	public List<UISpriteData> spriteList
	{
		get { return mSprites; }
		set { mSprites = value ?? new List<UISpriteData>(); }
	}

	public Material spriteMaterial
	{
		get { return material; }
		set { material = value; }
	}

	public Texture texture
	{
		get { return material != null ? material.mainTexture : null; }
	}

	/// <summary>The sprite of that name, or null.</summary>
	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name) || mSprites == null) return null;
		for (int i = 0; i < mSprites.Count; ++i)
		{
			UISpriteData s = mSprites[i];
			if (s != null && s.name == name) return s;
		}
		return null;
	}

	public List<string> GetListOfSprites()
	{
		List<string> names = new List<string>();
		if (mSprites == null) return names;
		for (int i = 0; i < mSprites.Count; ++i)
		{
			if (mSprites[i] != null) names.Add(mSprites[i].name);
		}
		return names;
	}
}
