/*
 * Modal display option for a prefab path that also stores a callback receiving a skill activate
 * type and an int, set after construction through a separate method.
 */
using System;
using Object = UnityEngine.Object;

public class DebugSkillFilterModalDisplayOption : ModalDisplayOption
{
    public Action<MstSkillData.ACTIVATE_TYPE, int> debugSkillListFilterEndCallback { get; private set;}

	public DebugSkillFilterModalDisplayOption(string prefabPath) : base(prefabPath, false){}

	public void SetDebugSkillListFilterCallback(Action<MstSkillData.ACTIVATE_TYPE, int> debugSkillListFilterEndCallback)
	{
        this.debugSkillListFilterEndCallback = debugSkillListFilterEndCallback;
	}
}
