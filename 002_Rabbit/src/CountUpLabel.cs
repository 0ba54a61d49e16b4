using System;
using UnityEngine;

/// <summary>
/// カウント表示のラベルを操作.
/// </summary>
public class CountUpLabel: ContentsBehaviour
{
	/// <summary>
	/// 演出時間
	/// </summary>
	public float time = 1f;
	
	/// <summary>
	/// ラベル.
	/// </summary>
	public UILabel countUpLabel;
	
	/// <summary>
	/// カウントアップフォーマット
	/// </summary>
	public string countUpFormat = "{0}";
	
	/// <summary>
	/// leading and separate format を使用するかどうか.
	/// </summary>
	public bool useLeadingAndSeparatFormat;
	
	/// <summary>
	/// leading and separate format を使用する場合、指定桁数数を使う.
	/// </summary>
	public int leadingAndSpreadLength = 9;
	
	/// <summary>
	/// 演出が開始されてから実際にカウントアップを始めるまでにかかる時間
	/// </summary>
	public float delayTime = 0f;

	/// <summary>
	/// 開始値.
	/// </summary>
	private int startValue;
	
	/// <summary>
	/// 最終値.
	/// </summary>
	private int endValue;

	/// <summary>
	/// 経過時間.
	/// </summary>
	private float now;

	/// <summary>
	/// 終了時に引数で渡すアクション.
	/// </summary>
	private Action actionEnd;
	
	public bool isActive
	{
		get;
		private set;
	}

	/// <summary>
	/// カウントアップ初期化.
	/// </summary>
	/// <param name="startValue"></param>
	/// <param name="endValue"></param>
	/// <param name="actionEnd"></param>
	public void InitCountUp(int startValue, int endValue, Action actionEnd = null)
	{
		this.startValue = startValue;
		this.endValue = endValue;
		this.actionEnd = actionEnd;
		// Starting below zero holds the display for delayTime seconds, for example 0.5 s before
		// counting begins.
		this.now = -delayTime;
		isActive = true;
	}
	
	/// <summary>
	/// アニメーションをスキップします.
	/// </summary>
	public void SkipCountUp()
	{
		// This also works when inactive: it draws endValue and runs any pending callback.
		now = time;
		EndCountUp();
	}

	public void Update()
	{
		if(isActive)
		{
			UpdateCountUp();
		}
	}

	/// <summary>
	/// カウントアップ処理.
	/// </summary>
	private void UpdateCountUp()
	{
		now += Time.deltaTime;
		if(now <= 0f)
		{
			return;
		}
		
		float rate = (now / time);
		// This is a linear blend truncated to int; for example start 100, end 300, time 1 and now
		// 0.25 show 150. time must be above zero.
		int dispCount = (int)((float)startValue * (1f - rate) + ((float)endValue * rate));
		
		DisplayValue(dispCount);
		
		// An overshooting final frame is redrawn with endValue in the same frame, so a value past
		// the end never stays on screen.
		if(now > time)
		{
			now = time;
			EndCountUp();
		}
	}
	
	/// <summary>
	/// 数値の描画.
	/// </summary>
	/// <param name="value"></param>
	private void DisplayValue(int value)
	{
		if(useLeadingAndSeparatFormat)
		{
			countUpLabel.SetLabel(Util.GetLeadingAndSeparatFormatValue(value, leadingAndSpreadLength, 3, ",", "0", false));
		}
		else
		{
			countUpLabel.SetLabel(string.Format(countUpFormat, value));
		}
	}
	
	/// <summary>
	/// 終了時の処理.
	/// </summary>
	private void EndCountUp()
	{
		isActive = false;
		
		DisplayValue(endValue);
		
		if(actionEnd != null)
		{
			actionEnd();
			// The callback is cleared so it runs at most once per InitCountUp.
			actionEnd = null;
		}
	}

	/// <summary>
	/// 最終値の数値を取得する.
	/// </summary>
	public int GetEndValue()
	{
		return this.endValue;
	}
}
