/*
 * Spins every transform in targetList together, writing axis times an accumulated angle through
 * SetAngle. The angle is written before the wrap check, and the counter wraps only at ±36000, so
 * end angles beyond one turn, such as 720, can be reached. setRotate arms the stop, and the
 * callback runs once when endAngle is passed in the direction of add_angle.
 */
using UnityEngine;

public class RotateItemAxisPlual : MonoBehaviour
{
	public Transform[]	targetList;
	public  float       up_angle = 0;
	public  bool        endFlg = false;
	public  float       endAngle = 0;
	
	private System.Action CallBack;
	
	public float        add_angle = 10;
	public  bool        rotateFlg = true;
	public Vector3		axis;

    void Start()
    {
    }

    public void setRotate(float i_end_angle)
    {
        rotateFlg = true;
        endFlg = true;
        endAngle = i_end_angle;
    }

    public void SetCalBack(System.Action callback)
	{
		CallBack = callback;
	}

    void Update()
    {
        rotateItem();
    }

    public void ResetAngle(Vector3 i_angle)
    {
        up_angle = 0;
        // Zeroes the counter and applies the given angle to all targets; if rotateFlg is still
        // set, the spin continues from 0 on the next frame.
        SetAngle(i_angle);
    }

	
    void rotateItem()
    {
		if(rotateFlg)
		{
            up_angle += Time.deltaTime * add_angle;
			Vector3 angle = new Vector3(up_angle * axis.x, up_angle * axis.y,up_angle * axis.z);
			SetAngle(angle);

            if (up_angle >= 36000)
            {
                up_angle = 0;
            }
            else if (up_angle <= -36000)
            {
                up_angle = 0;
            }
			
			if(endFlg){
				bool isOk = false;
				if(add_angle > 0){
					if(up_angle > endAngle){
						isOk = true;
					}
				}else{
					if(up_angle < endAngle){
						isOk = true;
					}
				}
				if(isOk){
					rotateFlg = false;
					SetAngle(new Vector3(endAngle * axis.x, endAngle * axis.y,endAngle * axis.z));
					if(CallBack != null){
						CallBack();
						CallBack = null;
					}
                }
			}
		}
	}

	private void SetAngle(Vector3 angle){
		foreach(var target in targetList){
			target.localEulerAngles = angle;
			
		}
	}

}
