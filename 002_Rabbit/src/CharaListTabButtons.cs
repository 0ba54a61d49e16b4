/*
 * Serializable pair of an int key and a CharaListTabButton, used in tab setup arrays.
 */
using System;
using Serialize;

[Serializable]
public class CharaListTabButtons : KeyAndValue<int, CharaListTabButton>
{
	public CharaListTabButtons(int key, CharaListTabButton value): base(key, value)
	{
	}
}
