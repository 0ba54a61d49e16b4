/*
 * Lets animations drive a UILabel's spacing through float fields, which are copied to the label
 * only on change and truncated to int (2.7 becomes 2). Awake seeds the fields from the label, so
 * the first frame writes nothing.
 */
using UnityEngine;

/// <summary>
/// NGUILabelを動かすスクリプト
/// </summary>
[ExecuteInEditMode]
public class GarnotiaAnimatedLabel : MonoBehaviour
{
	public UILabel label;
	public float spacingX = 0;
	public float spacingY = 0;
	private float preSpacingX = 0;
	private float preSpacingY = 0;

    private void Awake()
	{
		if (label == null) label = GetComponent<UILabel>();
		spacingX = label.spacingX;
		spacingY = label.spacingY;
		preSpacingX = spacingX;
		preSpacingY = spacingY;
	}

    void Update()
	{
		if (label)
		{
			if (spacingX != preSpacingX) 
			{
				label.spacingX = (int)spacingX;
				preSpacingX = spacingX;
			}
			if (spacingY != preSpacingY)
			{
				label.spacingY = (int)spacingY;
				preSpacingY = spacingY;
			}
		}
    }
}
