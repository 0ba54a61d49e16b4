/*
 * Reads one character position row, turning position_x and position_y into a Vector3 with z fixed
 * at 1 and the integer scale into a uniform Vector3, so scale 2 gives (2, 2, 2).
 */
using UnityEngine;

public class MstCharaPositionData
{
	public MstCharaPositionData(AppData appData)
	{
		this.positionType = (int)appData["position_type"];
		this.positionName = (string)appData["position_name"];
		SetPosition((int)appData["position_x"], (int)appData["position_y"]);
		SetScale((int)appData["scale"]);
	}
	
	public int positionType { get; private set; }
	
	public string positionName { get; private set; }

	public Vector3 position { get; private set; }

	public Vector3 scale { get; private set; }

	void SetPosition (int posX, int posY)
	{
		this.position = new Vector3 (posX, posY, 1);
	}

	void SetScale (int scale)
	{
		this.scale = new Vector3 (scale, scale, scale);
	}
}
