/*
 * Measures frame rate over intervals of unscaled time and can draw it, plus the last performance
 * offset, as GUI labels. FixedUpdate and Update count fixed steps and frames. Every UpdateInterval
 * seconds, Update turns the counts into an fps figure by the chosen method and resets them. The
 * label methods colour and format that figure and convert the offset into beats, seconds and
 * frames.
 */
using UnityEngine;

public class OtoPerformanceMonitor : MonoBehaviour {
	public enum UPDATE_METHOD {
		PER_FRAMECOUNT,
		PER_INTERVAL,
	}
	
	public UPDATE_METHOD UpdateMethod = UPDATE_METHOD.PER_FRAMECOUNT;
	public int UpdatePerFrame = 15;
	public float UpdateInterval = 0.25f;
	
	protected float _passedInThisInterval = 0.0f;
	protected int _framePerInterval = 0;
	protected int _fixedFramePerInterval = 0;
	protected float _fps = 0.0f;
	public float _idealFps;
	protected Rect _labelRect0, _labelRect1, _labelRect2, _labelRect3;

	private void Start() {
		Vector2 initPos = new Vector2(0, 0);
		Vector2 margin = new Vector2(10, 0); // Kludge: Magic number to make margin around this label.
		initPos += margin;
		_labelRect0 = new Rect(initPos.x, initPos.y, 64, 20);
		// The performance labels start 116 pixels lower, stacked 12 pixels apart.
		_labelRect1 = new Rect(initPos.x, initPos.y+116, 64, 20);
		_labelRect2 = new Rect(initPos.x, initPos.y+116+12, 64, 20);
		_labelRect3 = new Rect(initPos.x, initPos.y+116+24, 64, 20);
		
		_fixedFramePerInterval = 0;
		_framePerInterval = 0;
		_passedInThisInterval = 0.0f;
	}
	
	private void FixedUpdate() {
		_fixedFramePerInterval++;
		// Dividing by timeScale undoes time scaling; a 0.02 s step at timeScale 1 gives an ideal
		// 50 fps.
		_idealFps = 1.0f / (Time.fixedDeltaTime/Time.timeScale);
	}
	
	private void Update() {
		_framePerInterval++;
		_passedInThisInterval += Time.deltaTime/Time.timeScale;
		if(_passedInThisInterval >= UpdateInterval) {
			switch(UpdateMethod) {
			case UPDATE_METHOD.PER_FRAMECOUNT:
				// Scales the ideal rate by frames per fixed step: 30 frames against 15 fixed steps
				// at an ideal 50 gives 100 fps.
				_fps = _idealFps * (_framePerInterval / (float)_fixedFramePerInterval);
				break;
			case UPDATE_METHOD.PER_INTERVAL:
				// Frames over unscaled seconds: 15 frames in 0.25 s gives 60 fps.
				_fps = _framePerInterval / _passedInThisInterval;
				break;
			}
			_fixedFramePerInterval = 0;
			_framePerInterval = 0;
			_passedInThisInterval = 0.0f;
		}
	}
	
	private void ShowFpsLabel() {
		GUIStyle style = new GUIStyle();
		Color normalColor;
		Color yellowRed = (Color.red + Color.yellow)/2;
		// Below 15 red, below 20 the red-yellow mix, below 30 yellow, below 57 green, otherwise
		// white.
		if(_fps < 15) {
			normalColor = Color.red;
		} else if(_fps < 20) {
			normalColor = yellowRed;
		} else if(_fps < 30) {
			normalColor = Color.yellow;
		} else if(_fps < 57) {
			normalColor = Color.green;
		} else {
			normalColor = Color.white;
		}
		style.normal.textColor = normalColor;
		string sText = string.Format ("{0:F2} FPS", _fps);
		GUI.Label (_labelRect0, sText, style);
	}
	
	private void ShowMusicalPerformanceLabel() {
		SBR_Main game = SBR_Main.Instance;
		GUIStyle style = new GUIStyle();
		Color normalColor = Color.white;
		style.normal.textColor = normalColor;
		
		OtoTempo tempo;
		// Defaults to one second per beat when no beat clock is available, so the beat figure then
		// equals seconds.
		float beatPeriod = 1.0f;
		if(game && game.game != null && game.game.beatClock != null) {
			tempo = game.game.beatClock.Tempo;
			// Microseconds to seconds: 500000 gives 0.5 s, so a 0.25 s offset reads +0.50 BEAT.
			beatPeriod = (float)tempo.MicrosecPerBeat / 1000000f;
		}

		float performanceDiff = game ? game.LastPerformanceDiff : 0f;
		float performanceDiffBeat = performanceDiff / beatPeriod;
		// Divides by 1/60 s to express the offset in 60-per-second frames.
		float performanceDiffFrames = performanceDiff / 0.016666668f;
		// Pads to six characters and always shows a sign, so zero prints as +0.00.
		string beatPart = string.Format("{0,6:+0.00;-0.00} BEAT", performanceDiffBeat);
		string secPart = string.Format("{0,6:+0.00;-0.00} SEC", performanceDiff);
		string framePart = string.Format("{0,6:+0.00;-0.00} Frames", performanceDiffFrames);
		
		GUI.Label (_labelRect1, beatPart, style);
		GUI.Label (_labelRect2, secPart, style);
		GUI.Label (_labelRect3, framePart, style);
	}
}
