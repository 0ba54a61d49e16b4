/// <summary>
/// Shared fields for a mission map tile: the achievement plate, its label and the clear animation.
/// </summary>
public class MissionEventMapChipLayer : EventMapChipLayerBase
{
	/// <summary>
	/// 選択中
	/// </summary>
	public ActiveCheckComponent activeSelect;

	/// <summary>
	/// 課題板
	/// </summary>
	public UnityEngine.GameObject objAchivment;

	/// <summary>
	/// 課題クリアラベル
	/// </summary>
	public UILabel lblAchivment;

	/// <summary>
	/// ミッションStageクリアアニメーション
	/// </summary>
	public MissionEventStageClearAnimController clearAnimCtrl;

	/// <summary>
	/// 課題個数
	/// </summary>
	public string formatAchivment = "課題.....{0}/{1}";

	/// <summary>
	/// ユーザーミッションステージマップデータ
	/// </summary>
	protected UserEventMissionMapData userEventMissionMapData;

	/// <summary>
	/// 課題板が開いているか
	/// </summary>
	protected bool isShowAchivment;
}
