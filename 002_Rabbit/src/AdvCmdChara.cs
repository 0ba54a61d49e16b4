/*
 * Static adventure commands that read parameters from cmdInfo.currentMstScene.parameterData and
 * act on actor views in advInfoMgr.actorCharaDic, which is keyed by position. Each command sets
 * isDoing on entry and clears it when done or when a required parameter or actor is missing.
 * MoveCharaPos is the one exception: it can return with isDoing still true, until its move
 * callback or the skip path runs UpdateCharaPosDic and re-keys the actor. Position 0 is treated as
 * "no actor" wherever a pos parameter defaults to it.
 */
using System.Collections.Generic;

/// <summary>
/// キャラクターを扱うアドベンチャーコマンド. isDoing tells the sequencer that a command is still in
/// progress.
/// </summary>
public class AdvCmdChara
{
	/// <summary>
	/// 複数キャラを同時に喋らせる. pos&lt;positionType&gt; の値が対象のポジション.
	/// </summary>
	public static void MultpleDisplayChara(CommandInfo cmdInfo)
	{
		AdvInfoManeger advInfoMgr = cmdInfo.advInfoMgr;
		cmdInfo.isDoing = true;
		var charaArray = new List<int>();
		// Each master position type yields a key; for example, positionType 2 gives "pos2". Every
		// key the scene sets adds its value to the list of positions to animate.
		foreach (var positionData in Cache.mst.charaPosition)
		{
			var key = "pos" + positionData.Value.positionType;
			if (cmdInfo.currentMstScene.parameterData.ContainsKey(key))
				charaArray.Add((int)cmdInfo.currentMstScene.parameterData[key]);
		}

		if (charaArray.Count == 0)
		{
			cmdInfo.isDoing = false;
			return;
		}

		// This is called once for the scene with true, before any actor is animated. Positions
		// with no actor are skipped below.
		cmdInfo.adventureUi.ActorFaceAinmCheck(cmdInfo.currentMstScene, true);

		foreach (var charaId in charaArray)
		{
			if (!advInfoMgr.actorCharaDic.ContainsKey(charaId))
				continue;
			advInfoMgr.actorCharaDic[charaId].mouthAnimation.Play();
			advInfoMgr.actorCharaDic[charaId].ScaleAnimation(true);
		}
		cmdInfo.isDoing = false;
	}

	/// <summary>
	/// pos のキャラを消す.
	/// </summary>
	public static void HideChara(CommandInfo cmdInfo)
	{
		AdvInfoManeger advInfoMgr = cmdInfo.advInfoMgr;
		cmdInfo.isDoing = true;
		var charaId = 0;
		// A missing pos leaves charaId at 0, which the next check rejects together with positions
		// that have no actor.
		if (cmdInfo.currentMstScene.parameterData.ContainsKey("pos"))
			charaId = (int)cmdInfo.currentMstScene.parameterData["pos"];

		if (charaId == 0 || !advInfoMgr.actorCharaDic.ContainsKey(charaId))
		{
			cmdInfo.isDoing = false;
			return;
		}
		// The shadow and filter textures are turned off before the display animation hides the
		// actor.
		UtilComponent.SetActive(advInfoMgr.actorCharaDic[charaId].texShadow, false);
		UtilComponent.SetActive(advInfoMgr.actorCharaDic[charaId].texColorFilter, false);
		advInfoMgr.actorCharaDic[charaId].mouthAnimation.Stop();
		advInfoMgr.actorCharaDic[charaId].DisplayAnimation(false, false);
		cmdInfo.isDoing = false;
	}

	/// <summary>
	/// fromPos のキャラを toPos へ speed 秒で動かす. スキップ中は即座に動かす.
	/// </summary>
	public static void MoveCharaPos(CommandInfo cmdInfo)
	{
		AdvInfoManeger advInfoMgr = cmdInfo.advInfoMgr;
		AppData p = cmdInfo.currentMstScene.parameterData;
		cmdInfo.isDoing = true;
		var fromPos = 0;
		var toPos = 0;
		// Speed defaults to 1 second when absent. Skip mode forces it to 0 so the move is
		// immediate.
		var speed = 1f;

		if (p.ContainsKey("fromPos"))
			fromPos = (int)p["fromPos"];
		if (p.ContainsKey("toPos"))
			toPos = (int)p["toPos"];
		if (p.ContainsKey("speed"))
			speed = (float)p["speed"];
		if (cmdInfo.advMenuBtn.menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.SKIP])
			speed = 0f;

		if (!advInfoMgr.actorCharaDic.ContainsKey(fromPos))
		{
			cmdInfo.isDoing = false;
			return;
		}
		MstSceneData mScene = cmdInfo.currentMstScene;
		// The callback re-keys the actor once UpdateActorChara invokes it. Until then isDoing
		// stays true and the sequencer waits.
		advInfoMgr.actorCharaDic[fromPos].UpdateActorChara(mScene, () => { UpdateCharaPosDic(cmdInfo, mScene, fromPos, toPos); });
		advInfoMgr.actorCharaDic[fromPos].MoveAnimation(fromPos, toPos, speed);
		// In skip mode the actor is re-keyed at once instead of waiting. If the callback runs
		// later, UpdateCharaPosDic returns early when fromPos is no longer a key.
		if (cmdInfo.advMenuBtn.menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.SKIP])
			UpdateCharaPosDic(cmdInfo, mScene, fromPos, toPos);
	}

	/// <summary>
	/// Re-keys the actor from fromPos to toPos. Any actor already at toPos is destroyed, so one
	/// actor remains per position.
	/// </summary>
	private static void UpdateCharaPosDic(CommandInfo cmdInfo, MstSceneData mScene, int fromPos, int toPos)
	{
		AdvInfoManeger advInfoMgr = cmdInfo.advInfoMgr;
		if (!advInfoMgr.actorCharaDic.ContainsKey(fromPos))
		{
			cmdInfo.isDoing = false;
			return;
		}
		var charaView = advInfoMgr.actorCharaDic[fromPos];
		charaView.positionType = toPos;
		// fromPos is removed before toPos is checked. So when fromPos equals toPos, the moved
		// actor is not found at toPos and is not destroyed.
		advInfoMgr.actorCharaDic.Remove(fromPos);
		if (advInfoMgr.actorCharaDic.ContainsKey(toPos))
		{
			UtilComponent.DestroyObj(advInfoMgr.actorCharaDic[toPos].gameObject);
			advInfoMgr.actorCharaDic.Remove(toPos);
		}
		advInfoMgr.actorCharaDic.Add(toPos, charaView);
		// This passes false, whereas MultpleDisplayChara passes true.
		cmdInfo.adventureUi.ActorFaceAinmCheck(mScene, false);

		cmdInfo.isDoing = false;
	}

	/// <summary>
	/// pos のキャラの影を activeFlg で切り替える. Shadow and filter exclude each other.
	/// </summary>
	public static void SetShadow(CommandInfo cmdInfo)
	{
		AdvInfoManeger advInfoMgr = cmdInfo.advInfoMgr;
		AppData p = cmdInfo.currentMstScene.parameterData;
		cmdInfo.isDoing = true;
		if (!p.ContainsKey("pos") || !p.ContainsKey("activeFlg"))
		{
			cmdInfo.isDoing = false;
			return;
		}
		var charaId = (int)p["pos"];
		// Any nonzero activeFlg means on; for example, 2 gives true.
		var isFlag = ((int)p["activeFlg"] == 0) ? false : true;
		// 顔差分等で一時的にアクターキャラを消していた場合に表示しなれない為、初期化
		if (!advInfoMgr.actorCharaDic.ContainsKey(charaId))
			cmdInfo.adventureUi.SetActorChara(cmdInfo.currentMstScene);

		advInfoMgr.actorCharaDic[charaId].isShadow = isFlag;
		// The filter flag is cleared whether the shadow goes on or off. InitShadow then applies
		// both flags.
		advInfoMgr.actorCharaDic[charaId].isFilter = false;
		advInfoMgr.actorCharaDic[charaId].InitShadow();
		cmdInfo.isDoing = false;
	}

	/// <summary>
	/// pos のキャラのカラーフィルタを activeFlg で切り替える. Turning a filter on needs colR, colG
	/// and colB.
	/// </summary>
	public static void SetColorFilter(CommandInfo cmdInfo)
	{
		AdvInfoManeger advInfoMgr = cmdInfo.advInfoMgr;
		AppData p = cmdInfo.currentMstScene.parameterData;
		cmdInfo.isDoing = true;
		if (!p.ContainsKey("pos") || !p.ContainsKey("activeFlg"))
		{
			cmdInfo.isDoing = false;
			return;
		}
		var charaId = (int)p["pos"];
		var isFlag = ((int)p["activeFlg"] == 0) ? false : true;
		// 顔差分等で一時的にアクターキャラを消していた場合に表示しなれない為、初期化
		if (!advInfoMgr.actorCharaDic.ContainsKey(charaId))
			cmdInfo.adventureUi.SetActorChara(cmdInfo.currentMstScene);

		if (isFlag)
		{
			// A missing color channel ends the whole command, leaving the flags and the color
			// unchanged.
			if (!p.ContainsKey("colR") || !p.ContainsKey("colG") || !p.ContainsKey("colB"))
			{
				cmdInfo.isDoing = false;
				return;
			}
			var color = Util.ConvertColor((int)p["colR"], (int)p["colG"], (int)p["colB"], 155f);
			advInfoMgr.actorCharaDic[charaId].filterColor = color;
		}
		// Turning the filter off keeps the previous filterColor. The shadow flag is cleared either
		// way before InitFilter.
		advInfoMgr.actorCharaDic[charaId].isFilter = isFlag;
		advInfoMgr.actorCharaDic[charaId].isShadow = false;
		advInfoMgr.actorCharaDic[charaId].InitFilter();
		cmdInfo.isDoing = false;
	}

	/// <summary>
	/// pos のキャラの表示順を layer だけずらす（加算）.
	/// </summary>
	public static void SetLayer(CommandInfo cmdInfo)
	{
		AdvInfoManeger advInfoMgr = cmdInfo.advInfoMgr;
		AppData p = cmdInfo.currentMstScene.parameterData;
		cmdInfo.isDoing = true;
		var charaId = 0;
		var layer = 0;
		if (p.ContainsKey("pos"))
			charaId = (int)p["pos"];
		if (p.ContainsKey("layer"))
			layer = (int)p["layer"];

		if (charaId == 0 || !advInfoMgr.actorCharaDic.ContainsKey(charaId))
		{
			cmdInfo.isDoing = false;
			return;
		}
		// Depth is added, not set, so repeated commands accumulate. For example, depth 10 with
		// layer 3 applied twice becomes 16. A missing layer adds 0.
		advInfoMgr.actorCharaDic[charaId].panelLayer.depth += layer;
		cmdInfo.isDoing = false;
	}

	/// <summary>
	/// pos のキャラの目パク・口パクを止める.
	/// </summary>
	public static void StopCharaFaceAnimation(CommandInfo cmdInfo)
	{
		AdvInfoManeger advInfoMgr = cmdInfo.advInfoMgr;
		AppData p = cmdInfo.currentMstScene.parameterData;
		cmdInfo.isDoing = true;
		var charaId = 0;
		// Only this command checks parameterData for null before reading it.
		if (p != null && p.ContainsKey("pos"))
			charaId = (int)p["pos"];

		if (charaId == 0 || !advInfoMgr.actorCharaDic.ContainsKey(charaId))
		{
			cmdInfo.isDoing = false;
			return;
		}
		advInfoMgr.actorCharaDic[charaId].eyeAnimation.Stop();
		advInfoMgr.actorCharaDic[charaId].mouthAnimation.Stop();
		cmdInfo.isDoing = false;
	}
}
