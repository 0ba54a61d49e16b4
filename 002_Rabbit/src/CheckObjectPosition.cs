/*
 * Every frame, compares the local y of the moving parent with the reference line, then reparents
 * this object to either the destination or the moving parent and places it at the matching preset
 * local position.
 */
using UnityEngine;

public class CheckObjectPosition : ContentsBehaviour
{
	public	Transform trDestination;	// 基準となるオブジェクトの親
	public	Transform trMovingSource;	// 動かしたいオブジェクトの親
	public	Transform trOverLine;		// 基準となるオブジェクト

	public	Vector3 vecOverObject;		// 移動した場合のオブジェクト位置 
	public	Vector3 vecNotOverObject;	// 移動しない場合のオブジェクト位置 
	
	public void Update()
	{
		var stdPos = trOverLine.localPosition.y;
			
		var sorcePos = trMovingSource.localPosition.y;

		if(sorcePos>=stdPos)
		{
			transform.parent = trDestination;
			transform.localPosition = vecOverObject;
			UtilComponent.SetActive(gameObject, false);
		}
		else
		{
			transform.parent = trMovingSource;
			transform.localPosition = vecNotOverObject;
		}
		UtilComponent.SetActive(gameObject, true);
	}
}
