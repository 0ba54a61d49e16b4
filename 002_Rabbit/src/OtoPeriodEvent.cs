/// <summary>
/// Span event from at to to, tagged with a red, blue, green or fever type and a beat.
/// </summary>
public class OtoPeriodEvent : OtoEvent
{
	/// <summary>
	/// 赤青緑フィーバーを判別するためのフラグ
	/// </summary>
	public enum EVENT_TYPE
	{
		RED,
		BLUE,
		GREEN,
		FEVER,
		NONE,
	}

	public EVENT_TYPE eventType;
	public int beatNum;//小節の何拍目から出現するか

	public OtoPeriodEvent(EVENT_TYPE type, int at, int to)
		: base(at, to)
	{
		eventType = type;
	}
}
