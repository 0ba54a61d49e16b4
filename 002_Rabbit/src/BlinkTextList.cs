/*
 * Cycles through a list of strings with a fade. InitBlinkText shows the first entry, then Update
 * drives a state machine that fades in, holds for displayTime, fades out, waits for hideTime and
 * switches to the next text. Alpha is pushed to the label, the TextMesh and every widget in
 * colorWidgets together. Lists with one entry stay fully visible without animating.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// テキストリストを受け取ってランダムで再生する
/// </summary>
public class BlinkTextList : ContentsBehaviour
{
	public UILabel lblBlinkText;
	public TextMesh txtBlinkText;

	public UIWidget[] colorWidgets;


	public enum STATE
	{
		NONE,
		/// <summary>
		/// 上げるための時間
		/// </summary>
		UPPER,
		/// <summary>
		/// 表示
		/// </summary>
		DISP,
		/// <summary>
		/// 下がるための時間
		/// </summary>
		DOWNER,
		/// <summary>
		/// 非表示
		/// </summary>
		HIDE


	}

	[SerializeField]
	public STATE state;

	[SerializeField]
	public float alphaSpeed = 1f;

	[SerializeField]
	public float displayTime = 1f;

	[SerializeField]
	public float hideTime = .5f;





	private float nowAlpha;

	private float nowTime;

	private bool isActive;

	public bool isRandomText = false;
	List<string> useTextList;
	List<int> randomIndexList;

	int nowIndex;

	public void InitBlinkText(List<string> useTextList)
	{
		this.useTextList = useTextList;
		if(this.useTextList == null || this.useTextList.Count==0)
		{
			// 何も表示しない
			return;
		}
		// A single text has nothing to cycle to, so the animation stays off at full alpha.
		if (this.useTextList.Count == 1)
		{
			// 待機状態で固定
			nowAlpha=1f;
			nowTime = 0;
			isActive = false;
		}
		else
		{
			// ブリンク開始
			state = STATE.UPPER;
			nowAlpha = 0f;
			nowTime = 0;
			isActive = true;
		}

		if(isRandomText)
		{
			InitRandom();
		}
		// 一つ目
		nowIndex = 0;
		// Always starts from the first entry, even in random mode.
		this.SetText(this.useTextList[nowIndex]);
		SetAlpha(nowAlpha);

	}

	/// <summary>
	/// ランダムを行う用のリストの初期化
	/// </summary>
	private void InitRandom()
	{
		randomIndexList = new List<int>();
		for (int i = 0; i < useTextList.Count; i++)
		{
			randomIndexList.Add(i);
		}
	}

	void Update()
	{
		if(isActive == false) return;
		UpdateText();
	}

	/// <summary>
	/// 時間による更新
	/// </summary>
	private void UpdateText()
	{
		switch(state)
		{
			case STATE.UPPER:
				// Alpha moves by alphaSpeed per second; at a speed of 1 a full fade takes about
				// one second.
				nowAlpha += Time.deltaTime*alphaSpeed;
				SetAlpha(nowAlpha);
				if(nowAlpha >= 1)
				{
					nowAlpha = 1f;
					nowTime = 0f;
					state = STATE.DISP;
				}
				break;
			case STATE.DISP:
				nowTime += Time.deltaTime;
				if(nowTime>=displayTime)
				{
					// nowTime is reset when the fade-out reaches zero alpha, before HIDE counts
					// it.
					state = STATE.DOWNER;
				}
				break;
			case STATE.DOWNER:
				nowAlpha -= Time.deltaTime*alphaSpeed;
				SetAlpha(nowAlpha);
				if(nowAlpha <= 0)
				{
					nowAlpha = 0f;
					nowTime = 0f;
					state = STATE.HIDE;
				}
				break;
			case STATE.HIDE:
				nowTime += Time.deltaTime;
				if(nowTime>=hideTime)
				{
					// The text changes only here, while alpha is zero, so the swap is not visible.
					SetNext();
					SetText(nowIndex);
					state = STATE.UPPER;
				}
				break;
		}
	}

	/// <summary>
	/// 次のテキストへ
	/// </summary>
	private void SetNext()
	{
		if(isRandomText)
		{
			if(randomIndexList==null || randomIndexList.Count==0)
			{
				InitRandom();
			}
			// ランダムで選ぶ
			var randomIdx = Random.Range(0,randomIndexList.Count);
			nowIndex = randomIndexList[randomIdx];
			randomIndexList.Remove(nowIndex);
		}
		else
		{
			// 次のテキストへ
			nowIndex++;
			if(nowIndex>=this.useTextList.Count)
			{
				nowIndex=0;
			}
		}
	}


	/// <summary>
	/// テキストを指定したIDで表示
	/// </summary>
	/// <param name="idx"></param>
	private void SetText(int idx)
	{
		// Out-of-range indexes leave the current text unchanged.
		if(useTextList.Count>idx&&idx>=0)
		{
			SetText(useTextList[idx]);
		}
	}

	private void SetText(string text)
	{
		// The label goes through UtilComponent.SetLabel; the TextMesh is optional and is skipped
		// when unset.
		UtilComponent.SetLabel(lblBlinkText, text);
		if(this.txtBlinkText!=null)
		{
			this.txtBlinkText.text = text;
		}

	}

	private void SetAlpha(float alpha)
	{
		if(this.lblBlinkText!=null)
		{
			var color = this.lblBlinkText.color;
			color.a = alpha;
			this.lblBlinkText.color = color;
		}
		if(this.txtBlinkText!=null)
		{
			var color = this.txtBlinkText.color;
			color.a = alpha;
			this.txtBlinkText.color = color;
		}
		foreach(var widget in colorWidgets)
		{
			if(widget==null) continue;
			var color = widget.color;
			color.a = alpha;
			widget.color = color;
		}

	}

}
