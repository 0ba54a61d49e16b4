/// <summary>
/// 判定を持たないダミー音符のイベント（ダミーマーカー用）.
/// </summary>
public class OtoDummyEvent : OtoNoteEvent
{
	public OtoDummyEvent(int at)
		: base(at)
	{
	}
}
