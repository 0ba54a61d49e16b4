/*
 * Debug list row for a team or a character. Init records the ID, its kind and a callback, writes
 * the label, and wires the button to OnSelect, which passes the stored ID back.
 */
using System;
using UnityEngine;

/// <summary>
/// デバッグ用: チームまたはキャラを1件表示し、押されたらそのIDを通知する.
/// </summary>
public class DebugCharaSelectDataView : BaseDataView
{
	public UILabel lblName;
	public ButtonComponent btnSelect;

	/// <summary> 表示しているID(チームIDまたはキャラプロフィールID) </summary>
	public int id { get; private set; }

	public APP_DEFINE.DEBUG_CHARA.ID_TYPE idType { get; private set; }

	private Action<int> selectAction;

	public void Init(int id, APP_DEFINE.DEBUG_CHARA.ID_TYPE idType, Action<int> selectAction)
	{
		this.id = id;
		this.idType = idType;
		this.selectAction = selectAction;

		// マスターに無いID(ゲスト等)は番号だけ出す
		string name = id.ToString();
		// For example, a TEAM row for ID 5 shows "5:" followed by the team name when master data
		// has 5, and just "5" otherwise.
		if (idType == APP_DEFINE.DEBUG_CHARA.ID_TYPE.TEAM && Cache.mst.team.ContainsKey(id))
		{
			name = string.Format("{0}:{1}", id, Cache.mst.team[id].name);
		}
		else if (idType == APP_DEFINE.DEBUG_CHARA.ID_TYPE.CHARA && Cache.mst.charaProfile.ContainsKey(id))
		{
			name = string.Format("{0}:{1}", id, Cache.mst.charaProfile[id].name);
		}
		UtilComponent.SetLabel(lblName, name);

		// Without a button the row only displays; OnSelect can still be called directly.
		if (btnSelect != null)
		{
			btnSelect.BtnInit(OnSelect);
		}
	}

	/// <summary>
	/// A row initialised without a callback does nothing when selected.
	/// </summary>
	public void OnSelect()
	{
		if (selectAction != null)
		{
			selectAction(id);
		}
	}
}
