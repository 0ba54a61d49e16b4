/*
 * Spins this transform about axis at add_angle degrees per second, setting localEulerAngles to
 * axis times an accumulated angle. After setRotate, the spin stops once the angle passes endAngle
 * in the direction of travel, snaps to endAngle, and runs the registered callback once.
 */
using UnityEngine;

public class RotateItemAxis : MonoBehaviour
{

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
        transform.localEulerAngles = i_angle;
    }

    void rotateItem()
    {
		if(rotateFlg)
		{
            up_angle += Time.deltaTime * add_angle;

            // The counter wraps to 0 at ±360 before the end check, so the check only ever sees
            // values within one turn.
            if (up_angle >= 360)
            {
                up_angle = 0;
            }
            else if (up_angle <= -360)
            {
                up_angle = 0;
            }

            transform.localEulerAngles = axis * up_angle;
			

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
					transform.localEulerAngles = new Vector3(endAngle * axis.x, endAngle * axis.y,endAngle * axis.z);
					if(CallBack != null){
						CallBack();
						// Cleared after the call, so a later stop does not run it again.
						CallBack = null;
					}
                }
			}
		}
	}

}
