/*
 * Moves a time marker along a horizontal slider and sizes the fever-range sprite to span its time
 * window. Initialize must run first: it caches the reciprocal of the max time and the marker's
 * start position, which UpdateApearance reuses, changing only x. Both methods map a time to an x
 * centred on zero.
 */
using UnityEngine;

public class OtoGameProceedDisplay : OtoBehavior {

	public float sliderWidth = 200f;
	public int updateIntervalFrame = 3;
	private double reciprocalMaxTime;

	public Transform timePosition;

	private Vector3 basePos;

	public UISprite feverRangeSprite;

	private int nowFrame;

	public void Initialize(int maxTime, int feverStart, int feverEnd)
	{
		// Taking the reciprocal once here lets GetPositionFromTime multiply instead of divide on
		// every call.
		reciprocalMaxTime = 1d / maxTime;

		basePos = timePosition.localPosition;

		nowFrame = 0;


		//フィーバータイム範囲
		if( feverStart == feverEnd ){
			//開始と終了が同じならフィーバー範囲表示しない
		}else{

			float feverRangeStartPosx = GetPositionFromTime( feverStart );
			float feverRangeEndPosx = GetPositionFromTime( feverEnd );

			float feverRange = feverRangeEndPosx - feverRangeStartPosx;

			feverRangeSprite.width = (int)feverRange;

			Vector3 tmpPos = feverRangeSprite.transform.localPosition;
			// The width is end minus start and x is their midpoint. For example, fever 25..75 with
			// width 200 and max time 100 gives -50 and 50, so the width is 100 at x 0.
			tmpPos.x =  (feverRangeStartPosx + feverRangeEndPosx) / 2f;
			feverRangeSprite.transform.localPosition = tmpPos;
		}
		//フィーバータイム範囲

	}

	public void UpdateApearance(int time)
	{
		// The counter runs from 0 up to updateIntervalFrame before it moves the marker. With the
		// default of 3, the marker moves on every fourth call.
		if (nowFrame >= updateIntervalFrame) {

			basePos.x = GetPositionFromTime (time);
			timePosition.localPosition = basePos;

			nowFrame = 0;
		} else {
			nowFrame++;
		}
	}

	private float GetPositionFromTime(int time)
	{
		// Time 0 maps to -sliderWidth/2 and maxTime maps to +sliderWidth/2. For example, width 200
		// and max time 100 put time 25 at 50 - 100 = -50.
		return (float)(sliderWidth * time * reciprocalMaxTime) - sliderWidth * 0.5f;
	}
}
