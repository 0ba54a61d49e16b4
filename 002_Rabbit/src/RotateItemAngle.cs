/*
 * SetRotate sets the ends and resets the clock, and Update then moves the angle each frame by
 * elapsed time over changeTime until the rate reaches 1, when rotation stops.
 */
using UnityEngine;

/// <summary>
/// 角度を changeTime 秒かけて from から to へ回す（ローカルのオイラー角）. changeTime が 0 以下なら即座に to.
/// </summary>
public class RotateItemAngle : MonoBehaviour
{
	/// <summary>回す対象. 無ければ自身</summary>
	public Transform target;

	public float changeTime = 1.0f;

	private Vector3 fromAngle;
	private Vector3 toAngle;
	private float nowTime;
	private bool isRotating;

	public void SetRotate(Vector3 from, Vector3 to)
	{
		fromAngle = from;
		toAngle = to;
		nowTime = 0f;
		isRotating = changeTime > 0f;
		SetAngle(isRotating ? fromAngle : toAngle);
	}

	void Update()
	{
		if (!isRotating)
		{
			return;
		}
		nowTime += Time.deltaTime;
		// Euler angles are lerped component by component, so going from z 350 to z 10 turns back
		// through 180 rather than 20 degrees forward.
		float rate = Mathf.Clamp01(nowTime / changeTime);
		SetAngle(Vector3.Lerp(fromAngle, toAngle, rate));
		if (rate >= 1f)
		{
			isRotating = false;
		}
	}

	private void SetAngle(Vector3 angle)
	{
		Transform tr = target != null ? target : transform;
		tr.localEulerAngles = angle;
	}
}
