/// <summary>
/// タイムライン変形イベント. この時刻に達するとサブタイムラインの変形を始める.
/// </summary>
public class OtoTimelineMorphEvent : OtoEvent
{
	public OtoTimelineMorphEvent(int at)
		: base(at)
	{
	}
}
