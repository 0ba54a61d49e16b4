/*
 * A debug dialog that joins the text of its input fields into a dotted address string and passes
 * it to decideAction on decide.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Rabbit.Debug {
	/// <summary>
	/// IP address input dialog controller. 
	/// </summary>
	public class DebugIPAdressInputDialogController : BaseDialogController {
		
		#region Dialog base propaties / methods.
		
		public override string Path {
			get { return "Prefabs/Dialog/Debug/DebugIPAdressInputDialog"; }
		}
		#endregion

		[SerializeField] private List<UIInput> uiInputs;
		public override void OnDecideButton()
		{
			if (!this.IsShowing)
			{
				//出現アニメーション中は表示中と同じ扱いになるので、途中で消えるのを防止する
				return;
			}
			String h = String.Empty;
			foreach ( var item in uiInputs )
			{
				if (String.IsNullOrEmpty (item.label.text)) {
					h = String.Empty;
					break;
				}
				h = h + item.label.text + ".";

			}
			if (h.EndsWith (".", StringComparison.Ordinal)) {
				h = h.Remove (h.Length - 1, 1);
			}
			if (this.decideAction != null )
			{
				this.decideAction(h);
			}
			Hide();
		}
	}
}
