/*
 * Base for prefab pages that highlight targets. Initialization loads a TutorialDispOnlyTarget
 * under this transform when none is set yet, and passes it the main target and each sub target.
 * When neither a main target nor any sub target is given, the page starts closing immediately.
 */
using UnityEngine;

public class SubTutorialLoadPagePrefab : SubTutorialObjectBase
{
	public TutorialDispOnlyTarget displayOnlyTarget = null;

	public bool isLoadDisplayOnlyTarget = true;

    //--------------------------------------------
    // 公開メソッド
    //--------------------------------------------
	public virtual void InitLoadPagePrefab(GameObject mainTarget = null, GameObject[] subTargets = null)
	{
		if (displayOnlyTarget == null && isLoadDisplayOnlyTarget)
		{
			displayOnlyTarget = PrefabBehaviour.Load<TutorialDispOnlyTarget>(PREFAB_PATH.PARTS.TUTORIAL.DISPLAY_ONLY_TARGET, transform);
			displayOnlyTarget.ViewWillApper();
		}

		if (mainTarget != null)
		{
			displayOnlyTarget.SetMainTarget(mainTarget);
		}

		if (subTargets != null)
		{
			foreach (var subTarget in subTargets)
			{
				displayOnlyTarget.AddSubTarget(subTarget);
			}
		}

        if (mainTarget == null)
        {
            if (subTargets == null || subTargets.Length == 0)
            {
                OnClosePage();
            }
        }
    }
}
