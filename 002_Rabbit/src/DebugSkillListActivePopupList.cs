/*
	Debugスキル一覧フィルター
*/
public class DebugSkillListActivePopupList : ContentsBehaviour
{
	// プロパティ -------------------------
	public UIPopupList activePopupList; // キャラ設定種別プルダウンメニュー
	// メソッド -------------------------
	/**
	 * 選択されているキャラ設定種別のIDを返す.
	 */
	public MstSkillData.ACTIVATE_TYPE GetSelectActiveType ()
	{
		// Reverse lookup: returns the first key whose display name equals the popup's current
		// value, or NONE if no name matches, e.g. an empty selection.
		foreach (var kvp in DebugSkillListController.sortNameActiveDic)
		{
			if (kvp.Value == this.activePopupList.value)
			{
				return kvp.Key;
			}
		}
		return MstSkillData.ACTIVATE_TYPE.NONE;
	}
	/**
	 * 初期化.
	 */
	override public void Awake()
	{
		// キャラ設定種別の選択肢を生成.
		this.activePopupList.items.Clear();
		// Items come from the same dictionary GetSelectActiveType searches, so a choice made from
		// them finds its key there.
		foreach (var kvp in DebugSkillListController.sortNameActiveDic)
		{
			this.activePopupList.items.Add(kvp.Value);
		}
	}
}
