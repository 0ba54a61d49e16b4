/*
 * Tints NGUI sprites and textures from a key-to-colour table. Init copies incoming colours into
 * the serialized table, then each sprite or texture group is coloured from the table entry at the
 * same position when their keys match.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 色変更コンポーネント
/// INISPECTERではいろいろ指定するだけだが
/// 実行時にデータ指定して自分の自由な変更が可能
/// </summary>
public class ColorComponent : ContentsBehaviour
{
	public ColorTable[] colorTable;
	public SpriteColorTable[] spriteColorTable;
	public TextureColorTable[] textureColorTable;

	public void Init(IDictionary<COLOR_TYPE, Color> colorTable)
	{
		int index = 0;
		foreach(var table in colorTable)
		{
			// Entries beyond the serialized slots are dropped; unfilled slots keep their inspector
			// values.
			if(index >= this.colorTable.Length) break;
			this.colorTable[index].Key = table.Key;
			this.colorTable[index].Value = table.Value;
			index++;
		}
		SpriteUpdate();
		TextureUpdate();
	}

	private void SpriteUpdate()
	{
		int index = 0;
		foreach(var table in spriteColorTable)
		{
			// Pairing is by array position, not by key lookup: group i uses colorTable[i] only
			// when both share the same key.
			if(colorTable[index].Key == table.Key)
			{
				foreach(var trans in table.Value)
				{
					trans.color = colorTable[index].Value;
				}
			}
			index++;
		}
	}

	private void TextureUpdate()
	{
		int index = 0;

		foreach(var table in textureColorTable)
		{
			// Uses the same positional pairing as SpriteUpdate.
			if(colorTable[index].Key == table.Key)
			{
				foreach(var trans in table.Value)
				{
					trans.color = colorTable[index].Value;
				}
			}
			index++;
		}
	}

}

[System.Serializable]
public class ColorTable : Serialize.KeyAndValue<COLOR_TYPE,Color>
{
	public ColorTable(COLOR_TYPE key, Color value)
		:base(key, value)
	{
	}
}

[System.Serializable]
public class SpriteColorTable : Serialize.KeyAndValue<COLOR_TYPE,UISprite[]>
{
	public SpriteColorTable(COLOR_TYPE key, UISprite[] value)
		:base(key, value)
	{
	}
}



[System.Serializable]
public class TextureColorTable : Serialize.KeyAndValue<COLOR_TYPE,UITexture[]>
{
	public TextureColorTable(COLOR_TYPE key, UITexture[] value)
		:base(key, value)
	{
	}
}
