using UnityEngine;

/// <summary>
/// OtoGame 用ノーマルステージクラス.
/// </summary>
public class OtoGameNormalStage : OtoGameBaseStage
{
	/// <summary>
	/// ステージの情報.
	/// </summary>
	public OtoChar StageParam
	{
		get
		{
			// StageParam is the same object as Enemy, so setting either replaces both.
			return Enemy;
		}

		set
		{
			Enemy = value;
		}
	}
	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="player">プレイヤーキャラクター.</param>
	/// <param name="stagesoul">ステージ強さ.</param>
	/// <param name="stageattrib">ステージ属性.</param>
	public OtoGameNormalStage(OtoGame game, OtoChar player, int stagesoul, OtoAttribute stageattrib)
	{
		_game = game;
		// StageParamはステージ属性で初期化しておく
		StageParam = ScriptableObject.CreateInstance<OtoChar>();
		StageParam.attribute = stageattrib.attribute;
		StageParam.SetSouls(stagesoul, stagesoul, stagesoul);

		// Player is assigned after the stage object is built, and the base constructor's Player
		// instance is replaced here.
		Player = player;
		this.State = STATE.PLAYING;
	}

	/// <summary>
	/// 時間経過によるゲーム状態の更新.
	/// </summary>
	/// <param name="line">Line.</param>
	/// <param name="isInFever">If set to <c>true</c> is in fever.</param>
	/// <param name="quality">Quality 仕分品質.</param>
	public override void UpdateGameState(int line, bool isInFever, OtoJudge.QUALITY quality, OtoMarker2 LastMarker, int time)
	{
	}
	/// <summary>
	/// 時間経過による状態の更新.
	/// </summary>
	/// <param name="time">経過時間.</param>
	public override void UpdateCharaState(int _time)
	{
		// プレイヤー側のみ更新.
		Player.UpdateState(_time);
	}
}
