/// <summary>
/// イベントライブ挑戦ダイアログコントローラ
/// </summary>
public class EventLiveChallengeDialogController : LiveChallengeDialogController
{
	/// <summary>
	/// Only the prefab path differs from the base challenge dialog; all behaviour is inherited.
	/// </summary>
	public override string Path { get { return "Prefabs/Dialog/Event/EventLiveChallengeDialog"; } }
}
