/*
 * Modal display options carrying sub-login bonus data and a parameterless callback for callers to
 * set.
 */
using System;
using UnityEngine;
using Rabbit.SubLoginBonus;

public class SubLoginBonusDisplayOption : ModalDisplayOption
{
	#region Public Fields

	public SubLoginBonusData subLoginBonusData;
	public Action subLoginCb;

	#endregion Public Fields

	/// <summary>
	/// Base receives an empty string and false; both fields start unset.
	/// </summary>
	public SubLoginBonusDisplayOption() : base(string.Empty, false)
	{
	}
}
