/*
 * Runs one adventure-scene command at a time. CommandExecution reads the command name from the
 * current scene row of the AdvInfoManeger passed to Init, then dispatches to a private handler.
 * Each handler reads its arguments from parameterData and drives the actor characters in
 * actorCharaDic, the UI or the BGM. Init must run before any command, since every handler
 * dereferences the three references it stores. isDoing is the shared busy signal: handlers raise
 * it on entry and lower it when done, either at once or inside a callback for moves and the
 * ending.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdvCommand : ContentsBehaviour
{
	private bool _isDoing;
	/// <summary>
	/// Reads true whenever isChengeBg is set, so a background change keeps the command busy even
	/// after a handler writes false; the setter only touches _isDoing.
	/// </summary>
	public bool isDoing
	{
		get
		{
			if(isChengeBg)
				return true;
			else
				return _isDoing;
		}
		set{_isDoing = value;}
	}
	public bool isChengeBg;
	/// <summary>
	/// Set by the ending command together with isDoing; no code in this class clears it.
	/// </summary>
	public bool isEnding;

	private AdvInfoManeger _advInfoMgr;
	public AdvInfoManeger advInfoMgr
	{
		get{ return _advInfoMgr; }
		private set { _advInfoMgr = value; }
	}
	private AdvUiComponent _adventureUi;
	public AdvUiComponent adventureUi
	{
		get{ return _adventureUi; }
		private set { _adventureUi = value; }
	}
	private AdvMenuButtonComponent _advMenuBtn;
	public AdvMenuButtonComponent advMenuBtn
	{
		get{ return _advMenuBtn; }
		private set { _advMenuBtn = value; }
	}
	private MstSceneData _currentMstScene;
	public MstSceneData currentMstScene
	{
		get{ return _currentMstScene; }
		private set { _currentMstScene = value; }
	}

	/// <summary>
	/// Stores the collaborators; must run before CommandExecution, which uses all three.
	/// </summary>
	public void Init(AdvInfoManeger advInfoMgr, AdvUiComponent adventureUi, AdvMenuButtonComponent advMenuBtn)
	{
		this.advInfoMgr = advInfoMgr;
		this.adventureUi = adventureUi;
		this.advMenuBtn = advMenuBtn;

	}
	// main
	public void CommandExecution()
	{
		// Caches the scene row for the handlers, which pass it on to actor and UI methods.
		currentMstScene = advInfoMgr.currentMstScene;
		var commandName  = advInfoMgr.currentMstScene.commandName;
		// An empty or missing command name returns here without touching isDoing, so the flag
		// keeps whatever the previous command left.
		if(string.IsNullOrEmpty(commandName))
			return;

		switch(commandName)
		{
			case "multple_display":
				MultpleDisplayChara();
				break;
			case "move":
				MoveCharaPos();
				break;
			case "hide":
				HideChara();
				break;
			case "shadow":
				SetShadow();
				break;
			case "color_filter":
				SetColorFilter();
				break;
			case "background":
				ChengeBackground();
				// Once the background switch is triggered, Unity is asked to free assets that
				// nothing references any more.
				Resources.UnloadUnusedAssets();
				break;
			case "layer":
				SetLayer();
				break;
			case "full":
				// Any nonzero mode turns full mode on and disables the message window's UIPanel;
				// mode 0 or no mode key re-enables it. Example: mode 1 gives m = true, so
				// panel.enabled = false. This case leaves isDoing unchanged.
				var m = false;
				if(advInfoMgr.currentMstScene.parameterData.ContainsKey("mode"))
					m = ((int)advInfoMgr.currentMstScene.parameterData["mode"] == 0) ? false : true;
				var panel = adventureUi.trMessageParent.GetComponent<UIPanel>();
				panel.enabled = !m;
				break;
			case "bgm":
				ChecngeBGM();
				break;
			case "ending":
				foreach(var actorChara in advInfoMgr.actorCharaDic)
				{
					actorChara.Value.DisplayAnimation(false, false);					
				}
				isDoing = true;
				isEnding = true;
				// isDoing, isEnding and the WAIT state are set before the view loads, so the
				// sequence stalls until the Init callback clears isDoing.
				advInfoMgr.sequenceState = ADVENTURE_DEFINE.STATE.WAIT;
				var ending = PrefabBehaviour.Load<EndingView>(PREFAB_PATH.PARTS.ENDING.ENDING_VIEWR, gameObject.transform);
				ending.ViewWillApper();
				// The callback passed to Init loads a staff-roll image into the background view
				// and only then clears isDoing.
				ending.Init(Cache.storySelectData.mStory.endingType, ()=>{
					var c = Cache.mst.mEndingStaffRoll.Count;
					adventureUi.bgImageView.LoadImageName(Cache.mst.mEndingStaffRoll[c].imageName, false);
					isDoing = false;
				});
				break;
			default:
				// Unknown command names end the command at once.
				isDoing = false;
				break;

		}
	}
	#region CommandExecution method

	/// <summary>
	/// Reads bgmId (default 300) and mode (default CHENGE, an int cast to BGM_MODE) and switches
	/// the BGM to match. isDoing is cleared at the end of the method in every branch, so the fade
	/// callbacks run after the command already reports done.
	/// </summary>
	private void ChecngeBGM()
	{
		isDoing = true;
		var bgmID = 300;
		if(advInfoMgr.currentMstScene.parameterData.ContainsKey("bgmId"))
			bgmID = (int)advInfoMgr.currentMstScene.parameterData["bgmId"];

		var mode = ADVENTURE_DEFINE.BGM_MODE.CHENGE;
		if(advInfoMgr.currentMstScene.parameterData.ContainsKey("mode"))
			mode = (ADVENTURE_DEFINE.BGM_MODE)(int)advInfoMgr.currentMstScene.parameterData["mode"];


		switch(mode)
		{
			case ADVENTURE_DEFINE.BGM_MODE.CHENGE:
				AppMgrs.audio.StopBgm();
				AppMgrs.audio.PlayBgm(bgmID);
				break;

			// Stops and replays only inside the FadeOut callback, then fades the new track in.
			case ADVENTURE_DEFINE.BGM_MODE.FADE:
				// fadeoutしつつ切り替える
				AppMgrs.audio.sourceBgm.FadeOut(0.5f, 0f, ()=>{
					AppMgrs.audio.StopBgm();
					AppMgrs.audio.PlayBgm(bgmID);
					// フェードインもする
					AppMgrs.audio.sourceBgm.FadeIn(1.0f);
				});
				break;

			case ADVENTURE_DEFINE.BGM_MODE.STOP:
				AppMgrs.audio.StopBgm();
				break;
			
			// Playback stops only when the fade-out callback fires; bgmId is unused in this mode.
			case ADVENTURE_DEFINE.BGM_MODE.STOP_FADE_OUT:
				AppMgrs.audio.sourceBgm.FadeOut(0.5f, 0f, ()=>{
					AppMgrs.audio.StopBgm();
				});
				break;
				
			default:
                isDoing = false;
                break;
        }
		
		isDoing = false;
	}
	/// <summary>
	/// Sets isChengeBg, which forces isDoing to read true, and hands the switch to the Animator
	/// through the SetNewBg trigger; this method clears neither flag.
	/// </summary>
	private void ChengeBackground()
	{
		isChengeBg = true;
		isDoing = true;
		var animator = GetComponent<Animator>();
		animator.SetTrigger("SetNewBg");
	}
	/// <summary>
	/// Collects the values of parameters named pos plus each position type in
	/// Cache.mst.charaPosition; types 1 and 2 give keys pos1 and pos2. Each value is an actor key.
	/// With none present the command ends at once. Otherwise face animations are checked, and each
	/// listed actor plays its mouth animation and ScaleAnimation(true).
	/// </summary>
	private void MultpleDisplayChara()
	{
		isDoing = true;
		var charaArray = new List<int>();
		foreach(var positionData in Cache.mst.charaPosition)
		{
			var key = "pos" + positionData.Value.positionType;
			if(advInfoMgr.currentMstScene.parameterData.ContainsKey(key))
				charaArray.Add((int)advInfoMgr.currentMstScene.parameterData[key]);
		}

		if(charaArray.Count == 0)
		{
			isDoing = false;
			return;
		}

		adventureUi.ActorFaceAinmCheck(currentMstScene, true);
		
		foreach(var charaId in charaArray)
		{
			// Keys with no actor are skipped rather than failing.
			if(!advInfoMgr.actorCharaDic.ContainsKey(charaId))
				continue;
			advInfoMgr.actorCharaDic[charaId].mouthAnimation.Play();
			advInfoMgr.actorCharaDic[charaId].ScaleAnimation(true);
		}
		isDoing = false;
	}
	/// <summary>
	/// A pos of 0, or no pos key, means no target. A known target gets its shadow and filter
	/// textures turned off and its mouth animation stopped, then DisplayAnimation(false, false)
	/// runs.
	/// </summary>
	private void HideChara()
	{
		isDoing = true;
		var charaId = 0;
		if(advInfoMgr.currentMstScene.parameterData.ContainsKey("pos"))
			charaId = (int)advInfoMgr.currentMstScene.parameterData["pos"];

		if(charaId == 0)
		{
			isDoing = false;
			return;
		}
		
        if(!advInfoMgr.actorCharaDic.ContainsKey(charaId))
		{
			isDoing = false;
			return;
		}
		UtilComponent.SetActive(advInfoMgr.actorCharaDic[charaId].texShadow, false);
		UtilComponent.SetActive(advInfoMgr.actorCharaDic[charaId].texColorFilter, false);
		advInfoMgr.actorCharaDic[charaId].mouthAnimation.Stop();
		advInfoMgr.actorCharaDic[charaId].DisplayAnimation(false, false);
		isDoing = false;
	}
	/// <summary>
	/// Moves the actor stored at fromPos to toPos. Both positions default to 0 and speed defaults
	/// to 1, and skip mode forces speed 0. isDoing stays true after this returns until
	/// UpdateCharaPosDic runs, either from the UpdateActorChara callback or, in skip mode, directly
	/// after MoveAnimation.
	/// </summary>
	private void MoveCharaPos()
	{
		isDoing = true;
		var fromPos = 0;
		var toPos = 0;
		var speed = 1f;
		
		if(advInfoMgr.currentMstScene.parameterData.ContainsKey("fromPos"))
			fromPos = (int)advInfoMgr.currentMstScene.parameterData["fromPos"];
		if(advInfoMgr.currentMstScene.parameterData.ContainsKey("toPos"))
			toPos = (int)advInfoMgr.currentMstScene.parameterData["toPos"];

		if(advInfoMgr.currentMstScene.parameterData.ContainsKey("speed"))
			speed = (float)advInfoMgr.currentMstScene.parameterData["speed"];
		if(advMenuBtn.menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.SKIP])
			speed = 0f;
		
		if(!advInfoMgr.actorCharaDic.ContainsKey(fromPos))
		{
			isDoing = false;
			return;
		}
		// When both the callback and the skip-mode call run for a move whose fromPos differs from
		// toPos, the second call finds fromPos gone and only clears isDoing.
		advInfoMgr.actorCharaDic[fromPos].UpdateActorChara(currentMstScene, ()=>{UpdateCharaPosDic(fromPos, toPos);});
		advInfoMgr.actorCharaDic[fromPos].MoveAnimation(fromPos, toPos, speed);
		if(advMenuBtn.menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.SKIP])
			UpdateCharaPosDic(fromPos, toPos);
		
	}
	/// <summary>
	/// Re-keys the moved actor: it gets positionType toPos and leaves key fromPos, any actor
	/// already at toPos is destroyed and removed, and the mover is added under toPos. Example:
	/// fromPos 1, toPos 3, with actors at 1 and 3, leaves only the first actor, now under key 3.
	/// Removing the old entry first keeps Add from throwing on a duplicate key.
	/// </summary>
	private void UpdateCharaPosDic(int fromPos, int toPos)
	{
		if(!advInfoMgr.actorCharaDic.ContainsKey(fromPos))
		{
			isDoing = false;
			return;
		}
		var fromPosType = advInfoMgr.actorCharaDic[fromPos].positionType;
		var charaView = advInfoMgr.actorCharaDic[fromPos];
		advInfoMgr.actorCharaDic[fromPos].positionType = toPos;
		advInfoMgr.actorCharaDic.Remove(fromPos);
		if(advInfoMgr.actorCharaDic.ContainsKey(toPos))
		{
			UtilComponent.DestroyObj(advInfoMgr.actorCharaDic[toPos].gameObject);
			advInfoMgr.actorCharaDic.Remove(toPos);
		}
		advInfoMgr.actorCharaDic.Add(toPos, charaView);
		adventureUi.ActorFaceAinmCheck(currentMstScene, false);
		
		isDoing = false;
	}
	/// <summary>
	/// Needs both pos and activeFlg; any nonzero activeFlg turns the shadow on. isFilter is cleared
	/// either way, so these two handlers never leave shadow and filter both set.
	/// </summary>
	private void SetShadow()
	{
		isDoing = true;
		if(!advInfoMgr.currentMstScene.parameterData.ContainsKey("pos") 
		|| !advInfoMgr.currentMstScene.parameterData.ContainsKey("activeFlg"))
		{
			isDoing = false;
			return;
		}
		var charaId = (int)advInfoMgr.currentMstScene.parameterData["pos"];
		var isFlag = ((int)advInfoMgr.currentMstScene.parameterData["activeFlg"] == 0) ? false : true;
		// 顔差分等で一時的にアクターキャラを消していた場合に表示しなれない為、初期化
		if(!advInfoMgr.actorCharaDic.ContainsKey(charaId))
			adventureUi.SetActorChara(currentMstScene);
			
		advInfoMgr.actorCharaDic[charaId].isShadow = isFlag;
		advInfoMgr.actorCharaDic[charaId].isFilter = false;
		advInfoMgr.actorCharaDic[charaId].InitShadow();
		isDoing = false;
	}
	/// <summary>
	/// Finds its target the same way as SetShadow. With activeFlg on it also needs colR, colG and
	/// colB, or it ends without changing the actor; the color is built from them with 155f as the
	/// fourth argument. With activeFlg 0, filterColor keeps its old value and only the flags
	/// change.
	/// </summary>
	private void SetColorFilter()
	{
		isDoing = true;
		var p = advInfoMgr.currentMstScene.parameterData;
		if(!p.ContainsKey("pos") || !p.ContainsKey("activeFlg"))
		{
			isDoing = false;
			return;
		}
		var charaId = (int)p["pos"];
		var isFlag = ((int)p["activeFlg"] == 0) ? false : true;
		// 顔差分等で一時的にアクターキャラを消していた場合に表示しなれない為、初期化
		if(!advInfoMgr.actorCharaDic.ContainsKey(charaId))
			adventureUi.SetActorChara(currentMstScene);

		if(isFlag)
		{
			if(!p.ContainsKey("colR") || !p.ContainsKey("colG") || !p.ContainsKey("colB"))
			{
				isDoing = false;
				return;
			}
			var color = Util.ConvertColor((int)p["colR"], (int)p["colG"], (int)p["colB"], 155f);
			advInfoMgr.actorCharaDic[charaId].filterColor = color;
		}
		// Clears isShadow so the two effects don't stack, then InitFilter applies the flags.
		advInfoMgr.actorCharaDic[charaId].isFilter = isFlag;
		advInfoMgr.actorCharaDic[charaId].isShadow = false;
		advInfoMgr.actorCharaDic[charaId].InitFilter();
		isDoing = false;
	}
	/// <summary>
	/// Adds layer to the actor's panel depth rather than setting it, so repeated calls accumulate:
	/// depth 10 with layer -2 becomes 8. A pos of 0, no pos key or an unknown key ends the command
	/// without change.
	/// </summary>
	private void SetLayer()
	{
		isDoing = true;
		var charaId = 0;
		var layer = 0;
		if(advInfoMgr.currentMstScene.parameterData.ContainsKey("pos"))
			charaId = (int)advInfoMgr.currentMstScene.parameterData["pos"];
		if(advInfoMgr.currentMstScene.parameterData.ContainsKey("layer"))
			layer = (int)advInfoMgr.currentMstScene.parameterData["layer"];
		

		if(charaId == 0)
		{
			isDoing = false;
			return;
		}

        if(!advInfoMgr.actorCharaDic.ContainsKey(charaId))
		{
			isDoing = false;
			return;
		}
		advInfoMgr.actorCharaDic[charaId].panelLayer.depth += layer;
		isDoing = false;
	}

	#endregion
}
