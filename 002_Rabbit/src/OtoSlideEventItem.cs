/// <summary>
/// スライド音符の左右移動1回分.
/// </summary>
public class OtoSlideEventItem
{
	public OtoTimeSpan span;
	/// <summary>
	/// 移動後のレーン.
	/// </summary>
	public int lineNumber;
	public OtoEventData.EVENT_TYPE eventType;
	/// <summary>
	/// 判定済みかどうか.
	/// </summary>
	public bool isJudged;

	public OtoSlideEventItem(int time, int lineNumber)
	{
		this.span = new OtoTimeSpan(time);
		this.lineNumber = lineNumber;
	}
}
