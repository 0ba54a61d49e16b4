/// <summary>
/// コマンドの引き継ぎ情報: アドベンチャーのコマンド処理が共有する管理クラスと状態.
/// </summary>
public class CommandInfo
{
	/// <summary>
	/// The constructor fills these three references; the scene starts null and the flags below
	/// start false until command code sets them.
	/// </summary>
	public AdvInfoManeger advInfoMgr;
	public AdvUiComponent adventureUi;
	public AdvMenuButtonComponent advMenuBtn;

	/// <summary>実行中のコマンドのシーン情報</summary>
	public MstSceneData currentMstScene;

	/// <summary>コマンド処理中（次のシーケンスへ進めない）</summary>
	public bool isDoing;

	/// <summary>背景変更中</summary>
	public bool isChengeBg;

	/// <summary>エンディング表示済み</summary>
	public bool isEnding;

	/// <summary>SD演出中</summary>
	public bool isSDPlay;

	/// <summary>
	/// Stores the references as given, with no null checks.
	/// </summary>
	public CommandInfo(AdvInfoManeger advInfoMgr, AdvUiComponent adventureUi, AdvMenuButtonComponent advMenuBtn)
	{
		this.advInfoMgr = advInfoMgr;
		this.adventureUi = adventureUi;
		this.advMenuBtn = advMenuBtn;
	}
}
