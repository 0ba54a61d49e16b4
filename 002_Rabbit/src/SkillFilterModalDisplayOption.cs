/*
 * Carries the skill filter modal's result callback, which receives the chosen skill group ids;
 * SetSkillGroupCallback only stores it for whoever reads skillGroupCallback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スキル絞り込みモーダルの表示オプション
/// </summary>
public class SkillFilterModalDisplayOption : ModalDisplayOption
{
	public SkillFilterModalDisplayOption(string prefabPath, bool isContinuityModal = false) : base( prefabPath, isContinuityModal )
	{}

	// 選んだスキルグループ（空なら絞り込みなし）
	public Action<List<int>> skillGroupCallback { get; private set; }

	public void SetSkillGroupCallback( Action<List<int>> skillGroupCallback )
	{
		this.skillGroupCallback = skillGroupCallback;
	}
}
