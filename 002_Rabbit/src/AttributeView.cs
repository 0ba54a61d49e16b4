/*
 * Displays an avatar attribute's name on one label; Init needs non-null attribute data.
 */
using UnityEngine;

public class AttributeView : PrefabBehaviour
{
    [SerializeField]
    private UILabel lblAttribute;

    public void Init(MstAvatarAttribute mstAttributeData)
    {
        UtilComponent.SetLabel(this.lblAttribute, mstAttributeData.Name);
    }

}
