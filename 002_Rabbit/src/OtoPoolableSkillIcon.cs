using UnityEngine;

/// @file  OtoPoolableSkillIcon.cs
/// @brief スキルの配布

/// @class  OtoPoolableSkillIcon.cs
/// @brief  スキルのプール管理クラス
[RequireComponent(typeof(OtoSkillIcon))]
public class OtoPoolableSkillIcon : OtoPoolableComponent<OtoSkillIcon>
{
	public override void Awake()
	{
		base.Awake();
	}

	/// @name OtoPoolableComponent ライフサイクルメソッド
	/// @{

	protected override bool _isExpired
	{
		get
		{
			// The icon is counted as expired once its object is deactivated.
			return !gameObject.activeSelf;
		}
	}
}

/// @class  OtoSkillPool
/// @brief  スキル管理クラス
public class OtoSkillPool : OtoComponentPool<OtoSkillIcon>
{
	public OtoSkillPool(OtoSkillIcon proto, int initialCapacity = 8) : base(proto, initialCapacity)
	{
		
	}
}
