using UnityEngine;

public class OtoLineLighter : OtoBehavior {

	public SpriteRenderer[] lines;

	public Color lineColorNormal = new Color(0.2156863f, 1f, 0f);
	public Color lineColorFever = new Color(1f, 1f, 0f);

	public TweenScale[] tweenScales;
	public TweenAlpha[] tweenAlphas;

	private bool[] wasFevers;

	protected override void Awake()
	{
		base.Awake();

		wasFevers = new bool[lines.Length];

		for (int i = 0; i < wasFevers.Length; i++) {
			wasFevers [i] = false;
		}

		// Both arrays are rebuilt from each line's own components, which replaces anything
		// assigned in the inspector.
		tweenScales = new TweenScale[lines.Length];
		tweenAlphas = new TweenAlpha[lines.Length];

		for (int i = 0; i < lines.Length; i++) {
			SetLineColor (i,false);

			tweenScales [i] = lines [i].gameObject.GetComponent<TweenScale> ();
			tweenAlphas [i] = lines [i].gameObject.GetComponent<TweenAlpha> ();
		}
	}

	public void SetLineActive(OtoJudge.QUALITY quality, int lineNum, bool isFever)
	{
		// Line numbers at or past lines.Length are ignored.
		if (lines.Length <= lineNum) {
			return;
		}

		// Comparing with the cached flag avoids rewriting the color on every hit.
		if (isFever != wasFevers [lineNum]) {
			SetLineColor (lineNum, isFever);

			wasFevers [lineNum] = isFever;
		}

		lines [lineNum].gameObject.SetActive (true);

		// Scale and alpha get the same disable-then-Toggle sequence, which keeps the two tweens in
		// step.
		tweenScales [lineNum].enabled = false;
		tweenScales [lineNum].Toggle ();

		tweenAlphas [lineNum].enabled = false;
		tweenAlphas [lineNum].Toggle ();
	}

	private void SetLineColor(int line, bool isFever)
	{
		if (isFever) {
			lines [line].color = lineColorFever;
		} else {
			lines [line].color = lineColorNormal;
		}
	}

	//////////////////////////////////
	/// 終了時にコールするメソッド
	//////////////////////////////////
	public void EndLine1()
	{
		lines [0].gameObject.SetActive(false);
	}
	public void EndLine2()
	{
		lines [1].gameObject.SetActive(false);
	}
	public void EndLine3()
	{
		lines [2].gameObject.SetActive(false);
	}
	public void EndLine4()
	{
		lines [3].gameObject.SetActive(false);
	}
}
