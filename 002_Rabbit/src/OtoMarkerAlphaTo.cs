/*
 * Fades a sprite, either a UISprite or a SpriteRenderer, up to a target alpha, holds it for
 * delayTime, and then fades it back to zero. After that it hides its GameObject and disables
 * itself. SetAppear starts the cycle, and Update steps through the states once per frame.
 */
using UnityEngine;

public class OtoMarkerAlphaTo : MonoBehaviour {

	public UISprite myEffect;
	public SpriteRenderer mySpRenderer;

	public float addAlpha = 30f;
	public float decAlpha = 10f;
	public float delayTime = 0.1f;

	GameObject myObject;
	int setSign;
	float setAlpha;
	float nowDelay;

	enum STATE {
		WAIT,
		APPEAR,
		DELAY,
		DISAPPEAR,
	}

	/// <summary>
	/// Defaults to WAIT, so if the component runs before SetAppear, the first Update hides the
	/// object.
	/// </summary>
	STATE state;

	void Awake() {

		if (myEffect != null) {
			myObject = myEffect.gameObject;

		} else if (mySpRenderer != null) {
			myObject = mySpRenderer.gameObject;
		}
	}

	public void SetAppear(float alpha) {

		setAlpha = alpha;
		setSign = (int)Mathf.Sign(setAlpha - GetAlpha());
		// When the alpha already matches, a positive sign lets AlphaTo finish on the first frame.
		if (setSign == 0)
			setSign = 1;
	
		myObject.SetActive(true);
		state = STATE.APPEAR;

		this.enabled = true;
	}

	float GetAlpha() {

		if (myEffect != null)
			return myEffect.alpha;
		
		else if (mySpRenderer != null)
			return mySpRenderer.color.a;

		return 0f;
	}

	void SetAlpha(float alpha) {

		if (myEffect != null)
			myEffect.alpha = alpha;
		
		else if (mySpRenderer != null)
			mySpRenderer.color = new Color(mySpRenderer.color.r, mySpRenderer.color.g, mySpRenderer.color.b, alpha);
		
	}

	float AddAlpha(float alpha) {

		if (myEffect != null) {
			myEffect.alpha += alpha;
			return myEffect.alpha;
		}

		if (mySpRenderer != null) {
			mySpRenderer.color = new Color(mySpRenderer.color.r, mySpRenderer.color.g, mySpRenderer.color.b, mySpRenderer.color.a + alpha);
			return mySpRenderer.color.a;
		}

		return 0f;
	}

	void SetDisappear() {

		setAlpha = 0f;
		setSign = (int)Mathf.Sign(setAlpha - GetAlpha());
		// If the alpha is already zero, the fade is skipped and the next Update hides the object.
		if (setSign != 0)
			state = STATE.DISAPPEAR;
		else
			state = STATE.WAIT;
	}

	void Update() {
	
		switch (state) {
		case STATE.APPEAR:
			var done = AlphaTo(setAlpha, addAlpha);
			if (done) {
				state = STATE.DELAY;
				nowDelay = delayTime;
			}
			break;

		case STATE.DELAY:
			nowDelay -= Time.deltaTime;
			if (nowDelay < 0) {
				SetDisappear();
			}
			break;

		case STATE.DISAPPEAR:
			var done2 = AlphaTo(0, decAlpha);
			if (done2) {
				state = STATE.WAIT;
			}
			break;
		
		case STATE.WAIT:
			this.enabled = false;

			myObject.SetActive(false);

			break;
		}

	}

	bool AlphaTo(float toAlpha, float add) {

		// Steps by rate times frame time and snaps to the target on overshoot. For example,
		// addAlpha 30 at 0.016 s per frame moves 0.48, so it reaches 1 from 0 on the third frame.
		float diff = add * setSign * Time.deltaTime;
		float curAlpha = AddAlpha(diff);

		if (setSign > 0 && curAlpha >= toAlpha) {
			SetAlpha(toAlpha);
			return true;
		}

		else if (setSign < 0 && curAlpha <= toAlpha) {
			SetAlpha(toAlpha);
			return true;
		}

		return false;

	}

}
