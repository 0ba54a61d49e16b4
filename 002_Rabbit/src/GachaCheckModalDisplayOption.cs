/*
 * Modal display options carrying gacha data and an action that takes gacha data and an int.
 */
using System;
using UnityEngine;

public class GachaCheckModalDisplayOption : ModalDisplayOption
{
    public GachaData gachaData;

    public Action<GachaData, int> selectAction;

    /// <summary>
    /// Only the prefab path is passed on; both fields stay unset here.
    /// </summary>
    public GachaCheckModalDisplayOption(string prefabPath) : base(prefabPath, false)
    {
    }
}
