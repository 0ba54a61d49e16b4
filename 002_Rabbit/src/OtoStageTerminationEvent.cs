/// <summary>
/// ステージ終了イベント. この時刻に達するとイベントリストが終了になる.
/// </summary>
public class OtoStageTerminationEvent : OtoEvent
{
	public OtoStageTerminationEvent(int at)
		: base(at)
	{
	}
}
