/// <summary>
/// 画面フェードアウトイベント. この時刻に達するとイベントリストが終了になる.
/// </summary>
public class OtoStageFadeOutEvent : OtoEvent
{
	public OtoStageFadeOutEvent(int at)
		: base(at)
	{
	}
}
