/*
 * Scene singleton holding inspector-assigned timeline settings, colour keys, marker materials,
 * stage configurations and audio clips. Other code reaches it through Instance; OtoTimeline, for
 * example, reads its colour keys on every update. The game property wraps the running game in an
 * SBR_GameManager once one exists.
 */
using UnityEngine;

public class SBR_Main : MonoBehaviour
{
	public UILabel[] TapLoglabes;

	protected SBR_GameManager _game;

	public LineRenderer TimelineRenderer;

	public LineRenderer TimelineRenderer3D;

	public OtoTimelineConf TimelineConf;

	public OtoJsonContainer TimelineData;

	public OtoJsonContainer MorphingTimelineData0;

	public OtoJsonContainer MorphingTimelineData1;

	public OtoJsonContainer MorphingTimelineData2;

	public Color TimelineColorKey0;

	public Color TimelineColorKey1;

	public Color TimelineColorKey2;

	public Texture2D longMarkerLineNormal;

	public Texture2D longMarkerLineFever;

	public Texture2D longMarkerLineBoss;

	public OtoStageConf StageConf;

	public OtoStageConf StageConfBandDefault;

	public OtoStageConf StageConfGlobalDefault;

	public Material normalMarkerMat;

	public Material feverMarkerMat;

	public Material bosMarkerMat;

	public Material healMarkerMat;

	public Material attackMarkerMat;

	public Material autoAttMarkerMat;

	public Material scoreMarkerMat;

	public AudioClip SeAttackHit;

	public AudioClip SeAttack;

	public AudioClip SeSkillHeal;

	public AudioClip SeSkillAttack;

	public AudioClip SeSkillElse;

	public AudioClip SeAllert;

	public AudioClip SeCharaStep;

	public AudioClip SeObjStep;

	public AudioClip SeWallApear;

	public AudioClip SeInFever;

	public AudioClip SeEndFever;

	private AudioSource audioSkill;

	[System.NonSerialized]
	public float LastPerformanceDiff;

	private static SBR_Main _instance;

	public SBR_GameManager game
	{
		get
		{
			// Stays null, and is retried on each access, until OtoGameRunner has a game. After
			// that the wrapper is cached until OnDestroy clears it, even if the runner later holds
			// a different game.
			if (this._game == null)
			{
				OtoGameRunner instance = OtoGameRunner.Instance;
				if (instance != null && instance.Game != null)
				{
					this._game = new SBR_GameManager(instance.Game);
				}
			}
			return this._game;
		}
	}

	public Texture normalMarkerTex
	{
		get
		{
			// Each texture property reads the assigned material's mainTexture, so it throws if
			// that material is unassigned.
			return this.normalMarkerMat.mainTexture;
		}
	}

	public Texture feverMarkerTex
	{
		get
		{
			return this.feverMarkerMat.mainTexture;
		}
	}

	public Texture bosMarkerTex
	{
		get
		{
			return this.bosMarkerMat.mainTexture;
		}
	}

	public Texture healMarkerTex
	{
		get
		{
			return this.healMarkerMat.mainTexture;
		}
	}

	public Texture attackMarkerTex
	{
		get
		{
			return this.attackMarkerMat.mainTexture;
		}
	}

	public Texture autoAttMarkerTex
	{
		get
		{
			return this.autoAttMarkerMat.mainTexture;
		}
	}

	public Texture scoreMarkerTex
	{
		get
		{
			return this.scoreMarkerMat.mainTexture;
		}
	}

	public static SBR_Main Instance
	{
		get
		{
			return SBR_Main._instance;
		}
	}

	/// <summary>
	/// A second instance destroys only this component, not its GameObject, and the first one stays
	/// the instance.
	/// </summary>
	public void Awake()
	{
		if (SBR_Main._instance != null)
		{
			UnityEngine.Object.Destroy(this);
			return;
		}
		this._game = null;
		SBR_Main._instance = this;
	}

	private void OnDestroy()
	{
		this._game = null;
		// The static reference is cleared only when this is the registered instance. A duplicate
		// component destroyed in Awake therefore leaves the first one registered.
		if (SBR_Main._instance == this) SBR_Main._instance = null;
	}

	public void PlaySe(AudioClip se)
	{
	}

	public void PlaySkillSe(AudioClip se)
	{
	}

	public void PlaySe(SBR_Main.SE_TYPE type)
	{
	}

	public void PlayAttackHit()
	{
	}

	/// <summary>
	/// This is separate from OtoGameSe.SE_TYPE, even though some names are similar.
	/// </summary>
	public enum SE_TYPE
	{
		ATTACK,
		SKILL_HEAL,
		SKILL_ATTACK,
		SKILL_ELSE,
		ALLERT,
		CHARA_STEP,
		OBJ_STEP,
		WALL_APEAR,
		IN_FEVER,
		END_FEVER
	}
}
