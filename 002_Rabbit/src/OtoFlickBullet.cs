/*
 * Moves one flick marker from where it sits to a judgement position over a timed flight, drawing a
 * trail coloured by the current attribute and fading the sprite and particles near the end.
 * ReserveInitBullet must run first to store the callback, times and target. InitBullet then fixes
 * the start point, the sideways drift and the trail, and after that UpdateApearance is driven with
 * the current time every frame. Once the flight is well past its end, HitTarget stops updates,
 * hides the marker and hands it back through the end callback.
 */
using UnityEngine;
using System;

public class OtoFlickBullet : OtoBehavior
{
    public enum MARKER_TYPE
	{
		NORMAL,
		FLICK,
	}

    public SpriteRenderer mySprite;
    public string flickSpriteName;
    public string normalSpriteName;


    //ここを変えれば長さも変わる
    public float baseTrailScale = 0.2f;


    //放物線を描いている分が少し大きめに移動しているため、それを割合で補正している。
    //変更する場合、同値にしてね
    public float parabolickRate = 2.5f;

    private TrailRenderer usingTrail;

    public TrailRenderer trailRed;
    public TrailRenderer trailBlue;
    public TrailRenderer trailGreen;
    public TrailRenderer trailNormal;
    public ParticleSystem[] particles;
    /// <summary>
    /// Filled in Awake with each particle system's starting colour, in the same order as particles.
    /// UpdateApearance writes only a new alpha onto these cached colours, so each system keeps its
    /// original RGB.
    /// </summary>
    private Color[] particleColors;
    public Color redColor;
    public Color blueColor;
    public Color greenColor;

    // 終了時に呼ばれるコールバック.
    protected Action<OtoFlickBullet> endCallback;
    private bool effectingParticle = false;

    //エフェクトが出たら消えるフラグ
    bool emmitEffect = false;

    private int startTime;
    private int endTime;


    private Vector3 startPosition;
    private Vector3 endPosition;

    //移動幅
    private float moveHeight;
    private float moveWidth;
    private float moveDepth;

    //横移動の挙動
    private float addFirstSpeed;
    private float addSpeedRate = 0.1f;
    private float maxFirstSpeed = 3f;

    private float addAccelHalf;
    /// <summary>
    /// Multiplying a time difference by this gives seconds at 48000 units per second; e.g. 24000
    /// units is 0.5 s.
    /// </summary>
    private const float recpSampleRate = 1f/48000f;


    private const float disapearStartPoint = 0.6f;
    private const float disapearEndPoint = 1f;
    /// <summary>
    /// Slope of the fade in GetAlpha: -2.5 * (rate - 1) gives 1 at rate 0.6, so alpha joins the
    /// fully opaque range without a jump and falls to 0 at rate 1.
    /// </summary>
    private float disapearRate = -2.5000002f;

    private float endSize = 0.2f;

    public int lineNumber=0;


    private OtoGameRunner runner;

    private bool isUpdate;





    protected override void Awake () {
		particleColors = new Color[particles.Length];
		for (int i = 0; i < particles.Length; i++) {
			particleColors[i] = particles [i].startColor;
		}
	}

	/// <summary>
    /// ライン情報とか予約
    /// </summary>
	public void ReserveInitBullet(
        Action<OtoFlickBullet> endCallback, 
		OtoJudge.QUALITY quality, 
		Vector3 endPosition,
        int lineNum, 
		int nowTime, 
		int endTime
    ) 
	{
		// Only stores values. InitBullet reads endPosition, startTime and endTime, so this call
		// has to come first. A nowTime of 0 tells UpdateApearance to start the flight at its first
		// update.
		this.endCallback = endCallback;

		this.lineNumber = lineNum;
		this.startTime = nowTime;
		this.endTime = endTime;
        emmitEffect = false;

		this.endPosition = endPosition;
		//判定位置
	}

    
    /// <summary>
    /// 開始位置と速度ベクトルを設定
    /// </summary>
    public void InitBullet(OtoFlickBullet.MARKER_TYPE markerType, Vector2 initVector) {
		//開始位置を入れとく
		startPosition = transform.position;

		//移動高さをセットしとく
		moveHeight = endPosition.y - startPosition.y;
		moveWidth = endPosition.x - startPosition.x;
		moveDepth = endPosition.z - startPosition.z;
        // Flight length in seconds, e.g. 48000 units gives 1 s. If startTime is 0 here,
        // UpdateApearance later shifts both times by the same amount, so this duration still
        // holds.
        float durationSeconds = (endTime - startTime) * recpSampleRate;

        //横移動は前半の時間だけ横の移動が変化し、後半は変化が次第に無くなって
        //半分変わるぐらいで理想。
        addFirstSpeed = initVector.x * addSpeedRate;
        if (addFirstSpeed > maxFirstSpeed)
        {
            addFirstSpeed = maxFirstSpeed;
        }
        else if (addFirstSpeed < -maxFirstSpeed)
        {
            addFirstSpeed = -maxFirstSpeed;
        }
        // This equals -addFirstSpeed / duration. The offset (addFirstSpeed + addAccelHalf * t) * t
        // used in UpdateApearance is therefore 0 at t = 0, peaks at half the duration and is 0
        // again at the end. With addFirstSpeed 2 and a 1 s flight it reaches 0.5 at 0.5 s and
        // returns to 0 at 1 s.
        addAccelHalf = - addFirstSpeed * 1 * durationSeconds / (durationSeconds * durationSeconds);



        // runner is only set here, so UpdateApearance must not run before InitBullet.
        runner = OtoGameRunner.Instance;
		isUpdate = true;



		effectingParticle = true;
		//パーティクルは常に出す。
		foreach(ParticleSystem ps in particles){
			var emission = ps.emission;
			emission.enabled = effectingParticle;
		}

		//デフォルトでなくてattributeに対応する色を使用
		if(trailBlue != null)
			trailBlue.enabled = false;
		if (trailGreen != null)
			trailGreen.enabled = false;
		if (trailRed != null)
			trailRed.enabled = false;
		if (trailNormal != null)
			trailNormal.enabled = false;
        // All four trails are switched off first, so only the one picked for the current attribute
        // is turned back on during the update. The default case leaves the sprite colour as it
        // was.
        usingTrail = null;
        switch (runner.Game.GetNowAttribute ()) {
            case OtoAttribute.ATTRIB.RED:
			    mySprite.color = redColor;
                usingTrail = trailRed;
                break;
            case OtoAttribute.ATTRIB.BLUE:
			    mySprite.color = blueColor;
                usingTrail = trailBlue;
                break;
            case OtoAttribute.ATTRIB.GREEN:
			    mySprite.color = greenColor;
                usingTrail = trailGreen;
                break;
            default:
                usingTrail = trailNormal;
                break;
        }
		// The chosen trail's width and time are saved and then zeroed. With waitCount at 1 they
		// stay zero through the first UpdateApearance call and are restored on the second.
		defaultStartWidth = usingTrail.startWidth;
		defaultEndWidth = usingTrail.endWidth;
		defaultTime = usingTrail.time;
		usingTrail.startWidth = 0;
		usingTrail.endWidth = 0;
		usingTrail.time = 0;
		waitCount = 1;

	}



	private float defaultStartWidth;
	private float defaultEndWidth;
	private float defaultTime;
	/// <summary>
	/// Set to 1 by InitBullet. It counts down to 0, which triggers the restore, then to -1, where
	/// it stays until the next InitBullet.
	/// </summary>
	private int waitCount = 0;

    /// <summary>
    /// 将来の予定時刻は動かしていないので、時間に応じて位置と大きさと拡大率を変更
    /// </summary>
	private float prevRate = 0;
    public void UpdateApearance(int time){
		// Does nothing once HitTarget has cleared isUpdate, or while the runner is in its paused
		// state, so the marker freezes in place during a pause.
		if ( isUpdate && runner.State!=runner.StatePaused) {

			if (waitCount == 0) {
				usingTrail.startWidth = defaultStartWidth;
				usingTrail.endWidth = defaultEndWidth;
				usingTrail.time = defaultTime;

			}
			if(waitCount>=0)
				waitCount--;
			
			// A reserved start time of 0 means the flight starts at this update, and both ends
			// move by the same amount. For example, start 0 and end 48000, first seen at time
			// 96000, become 96000 and 144000.
			if (startTime.Equals (0)) {
				startTime = time;
				endTime += time;
			}
			
			float rate = GetNowPosRate (time);

			//移動判定下に入っていなければ
			if (rate <= 1) {
				// Scale stays at 1, so the position, trail width and particle scale below use it
				// unchanged.
				float scale = 1f;

				Vector3 virtualPos = GetVirtualPosition (rate);
				float nowTime = (time -startTime) * recpSampleRate;
				float nowAddX = (addFirstSpeed + addAccelHalf * nowTime) * nowTime;
				virtualPos.x = virtualPos.x + nowAddX*scale;

				transform.position = ChangeRealPosition (virtualPos,scale);
				transform.localScale = new Vector3 (scale, scale, 1);
				if (usingTrail != null) {
					if (!usingTrail.enabled) {
						usingTrail.enabled = true;
					}
					// Overrides the restored start width on every moving frame with
					// baseTrailScale.
					usingTrail.startWidth = baseTrailScale * scale ;
				}
				float alpha = GetAlpha (rate);
				if (mySprite != null) {
					Color tmpColor = mySprite.color;
					tmpColor.a = alpha;
					mySprite.color = tmpColor;
				}
				for (int i = 0; i < particles.Length; i++) {
					Color tmpColor = particleColors [i];
					tmpColor.a = alpha;
					particles [i].startColor = tmpColor;
					particles[i].transform.localScale = Vector3.one * scale;
				}



			}
			//移動判定下に入ったらエフェクトを出して、
			//ある程度待ったら判定を消したと知らせる
			else {
				// After rate passes 1 the marker is no longer moved. The first such update only
				// sets emmitEffect, and a later one with rate above 1.3, that is 30% of the flight
				// time past the end, calls HitTarget.
				if(!emmitEffect){
					emmitEffect=true;
				}
				else{
					if(rate > 1.3f){
						HitTarget();
					}
				}
			}
			prevRate = rate;
		}
	}

    /// <summary>
    /// 現在の動くべき位置の割合は何割か(0~1)
    /// </summary>
    private float GetNowPosRate(int time) {
        int nowTime = time - startTime;
        int allTime = endTime - startTime;
        // Truncated to whole thousandths: nowTime 12345 of allTime 48000 gives 12345000 / 48000 =
        // 257, returned as 0.257. After the end time the result goes above 1, which the update
        // uses to time the hit.
        int time100 = nowTime*1000 / allTime;
        return (float)time100 * 0.001f;
    }

    /// <summary>
    /// 現在の大きさ倍率
    /// </summary>
    private float GetNowScale(float rate) {
        return ((1 - rate) * (1 - endSize)) + endSize;
    }

    /// <summary>
    /// 現在の透明度
    /// </summary>
    private float GetAlpha(float rate) {

        // Below rate 0.6 the marker is fully opaque. At 0.8 alpha is 0.5, and a negative result is
        // clamped to 0.
        if(rate < disapearStartPoint) {
            return 1;
        }
        float firstRate = (rate - 1);
        float retVal = disapearRate * firstRate;
        if(retVal < 0) {
            retVal = 0;
        }
        return retVal;
    }

    /// <summary>
    /// 仮想位置
    /// </summary>
    private Vector3 GetVirtualPosition(float rate) {
		// firstCal squared minus 0.25 equals rate * (rate - 1), which is 0 at both ends and -0.25
		// in the middle. With parabolickRate at 2.5, Y follows rate + 2.5 * rate * (1 - rate): 0
		// at rate 0, 1 at rate 1 and 1.125 at rate 0.5, so the arc overshoots moveHeight by 12.5%
		// midway. X and Z move linearly.
		float firstCal = (rate - 0.5f);
		float parabolickCal = firstCal * firstCal - 0.25f;
		float parabolickValue = -parabolickCal * parabolickRate + rate;
		
		float retY= parabolickValue * moveHeight + startPosition.y;

        float retX = rate * moveWidth + startPosition.x;
		
		float retZ = rate * moveDepth + startPosition.z;
        return new Vector3(retX, retY , retZ);
    }

    /// <summary>
    /// 実際の位置に変換
    /// </summary>
    private Vector3 ChangeRealPosition(Vector3 virtualPos , float dispScale) {
        // Returns the virtual position as it is; dispScale does not affect the result.
        Vector3 retPos = virtualPos;
        return retPos;
    }

    /// <summary>
    /// 更新を止めて非表示にし、終了コールバックを呼ぶ
    /// </summary>
    public void HitTarget() {
        // isUpdate is cleared before the callback, so no later UpdateApearance call moves the
        // marker until InitBullet sets it again.
        isUpdate = false;

        SetActivate(false);
        endCallback.Invoke(this);

    }
    public override void SetActivate(bool isActive)
    {
        base.SetActivate(isActive);
        // The sprite follows isActive, but every trail is switched off even when activating;
        // InitBullet and the next update turn the chosen trail back on.
        if(mySprite)mySprite.enabled = isActive;
        if(trailRed)trailRed.enabled = false;
        if(trailBlue)trailBlue.enabled = false;
        if(trailGreen)trailGreen.enabled = false;
        if (trailNormal) trailNormal.enabled = false;
    }
}
