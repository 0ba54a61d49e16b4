/*
 * Shows an immediate-mode GUI with a list of stages on the left and feature toggles on the right,
 * and launches the game with the chosen stage. Start builds the button labels and resets the
 * flags. OnGUI redraws both columns and reads the toggles back on every pass. A click on a stage
 * builds a new config from that stage plus the current flags, expands its musical score and hands
 * it to the launcher.
 */
using System.Linq;
using UnityEngine;

public class OtoTextTitleSceneController : MonoBehaviour
{
	/// <summary>
	/// Index the selection grid uses to mean that no stage button is highlighted.
	/// </summary>
	public const int NOT_SELECTED = -1;

	public bool EnableDebugMonitor = true;
	public bool IsSlowDevice = false;
	public bool EnableTapArea = false;
	public bool EnableSkillTriggerButton = false;
	public bool EnablePauseButton = true;
	public bool EnableAutoSkillTrigger = true;
	public bool EnableSkillGauge = false;
	public bool EnableSkillCheat = false;
	public bool EnableScoreboard = true;
	public bool EnableTimingHelper = true;
	public bool EnableAttributeMarkers = true;
	public bool EnableMarkerParticle = true;
	public bool EnableLv1FixedMarkerParticle = false;
	public bool EnableStageSet = true;
	public bool EnableBackstageMonitor = true;
	public bool EnableSWFCharAnimation = true;
	public bool EnableTimeline = true;
	public bool EnableScreenCover = true;

	public OtoStageConf StageGlobalDefault;
	public OtoStageConf StageBandDefault;
	public OtoStageConf[] Stages;
	protected string[] _stageButtonTexts;
	protected int _selectedStage;

	static protected string FormatStageButtonText(OtoStageConf stage)
	{
		// Puts the title and the BGM name on separate lines, with a newline before and after. A
		// stage titled A with BGM b gives a newline, A, a newline, (b) and a final newline.
		return "\n" + stage.Title + "\n(" + stage.BgmName + ")\n";
	}

	protected void Start()
	{
		// One label per entry of Stages, in the same order, so a grid index maps straight back to
		// Stages.
		_stageButtonTexts = Stages.Select(FormatStageButtonText).ToArray();
		_selectedStage = NOT_SELECTED;

		// Every flag except IsSlowDevice is overwritten here, so inspector values for those flags
		// have no effect. The values differ from the field initialisers for the debug monitor
		// (off), tap area (on) and Lv1-fixed marker particles (on).
		EnableDebugMonitor = false;
		EnableTapArea = true;
		EnableSkillTriggerButton = false;
		EnablePauseButton = true;
		EnableAutoSkillTrigger = true;
		EnableSkillGauge = false;
		EnableSkillCheat = false;
		EnableScoreboard = true;
		EnableTimingHelper = true;
		EnableStageSet = true;
		EnableBackstageMonitor = true;
		EnableAttributeMarkers = true;
		EnableMarkerParticle = true;
		EnableLv1FixedMarkerParticle = true;
		EnableSWFCharAnimation = true;
		EnableTimeline = true;
		EnableScreenCover = true;
	}

	protected OtoStageConf _instantiateStageConf(OtoStageConf prefab)
	{
		// Settings go into a new instance created here rather than into the prefab.
		// FillInDefaultValues runs with the prefab, then the band default, then the global
		// default, each default only when assigned. Stage type, track number and volumes are then
		// copied straight from the prefab.
		var config = ScriptableObject.CreateInstance<OtoStageConf>();
		config.FillInDefaultValues(prefab);
		config.StageType = prefab.StageType;
		config.TrackNumber = prefab.TrackNumber;
		config.BgmVolume = prefab.BgmVolume;
		config.SeVolume = prefab.SeVolume;

		if (StageBandDefault) config.FillInDefaultValues(StageBandDefault);
		if (StageGlobalDefault) config.FillInDefaultValues(StageGlobalDefault);

		// Debug is switched on for every stage launched from this screen, and the flags below are
		// taken from the toggles as they stand when the stage is clicked.
		config.EnableDebug = true;
		config.EnableDebugMonitor = EnableDebugMonitor;
		config.IsSlowDevice = IsSlowDevice;
		config.EnableTapArea = EnableTapArea;
		config.EnableSkillTriggerButton = EnableSkillTriggerButton;
		config.EnablePauseButton = EnablePauseButton;
		config.EnableAutoSkillTrigger = EnableAutoSkillTrigger;
		config.EnableSkillGauge = EnableSkillGauge;
		config.EnableSkillCheat = EnableSkillCheat;
		config.EnableScoreboard = EnableScoreboard;
		config.EnableTimingHelper = EnableTimingHelper;
		config.EnableStageSet = EnableStageSet;
		config.EnableAttributeMarkers = EnableAttributeMarkers;
		config.EnableMarkerParticle = EnableMarkerParticle;
		config.EnableLv1FixedMarkerParticle = EnableLv1FixedMarkerParticle;
		config.EnableSWFCharAnimation = EnableSWFCharAnimation;
		config.EnableTimeline = EnableTimeline;
		config.EnableScreenCover = EnableScreenCover;

		return config;
	}

	protected void OnGUI()
	{
		var outerRect = new Rect(0, 0, Screen.width, Screen.height);

		// Skin sizes are set on every OnGUI pass, before any control is drawn.
		GUI.skin.label.fontSize = 20;
		GUI.skin.button.fontSize = 24;
		GUI.skin.toggle.fontSize = 24;
		GUI.skin.toggle.border = new RectOffset(32, 0, 0, 0);
		GUI.skin.toggle.contentOffset = new Vector2(8, 0);

		// Flexible spaces around and between the two vertical columns centre them across the
		// screen, and each column starts 44 pixels down.
		GUILayout.BeginArea(outerRect);

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();

		GUILayout.BeginVertical();
		GUILayout.Space(44);
		GUILayout.FlexibleSpace();

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Stage Selection");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();
		// With one column, each stage is a full-width row. The call returns the clicked index, or
		// the value passed in when nothing was clicked.
		_selectedStage = GUILayout.SelectionGrid(_selectedStage, _stageButtonTexts, 1);
		GUILayout.FlexibleSpace();

		GUILayout.EndVertical();

		GUILayout.FlexibleSpace();

		GUILayout.BeginVertical();
		GUILayout.Space(44);
		GUILayout.FlexibleSpace();

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Feature Activation (for Testing)");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();
		EnableDebugMonitor = GUILayout.Toggle(EnableDebugMonitor, "Debug Monitor");
		GUILayout.FlexibleSpace();
		IsSlowDevice = GUILayout.Toggle(IsSlowDevice, "Slow Device");
		GUILayout.FlexibleSpace();
		EnableTapArea = GUILayout.Toggle(EnableTapArea, "Tap Area");
		GUILayout.FlexibleSpace();
		// Shown and stored as on only while Tap Area is on, so turning Tap Area off clears it in
		// the same pass.
		EnableSkillTriggerButton = GUILayout.Toggle(EnableSkillTriggerButton && EnableTapArea, "Skill Trigger Button");
		GUILayout.FlexibleSpace();
		// Forced on whenever the skill trigger button is off. Since that flag is updated just
		// above, this toggle can only be cleared while the button is on.
		EnableAutoSkillTrigger = GUILayout.Toggle(EnableAutoSkillTrigger || !EnableSkillTriggerButton, "Auto Skill Trigger");
		GUILayout.FlexibleSpace();
		EnableSkillGauge = GUILayout.Toggle(EnableSkillGauge, "Skill Gauge");
		GUILayout.FlexibleSpace();
		EnableSkillCheat = GUILayout.Toggle(EnableSkillCheat, "Skill Cheat");
		GUILayout.FlexibleSpace();
		EnableScoreboard = GUILayout.Toggle(EnableScoreboard, "Score Board");
		GUILayout.FlexibleSpace();
		EnableTimingHelper = GUILayout.Toggle(EnableTimingHelper, "Timing Marker");
		GUILayout.FlexibleSpace();
		EnableAttributeMarkers = GUILayout.Toggle(EnableAttributeMarkers, "Attribute Markers");
		GUILayout.FlexibleSpace();
		EnableMarkerParticle = GUILayout.Toggle(EnableMarkerParticle, "Marker Particle");
		GUILayout.FlexibleSpace();
		// Cleared whenever Marker Particle is off.
		EnableLv1FixedMarkerParticle =GUILayout.Toggle( EnableMarkerParticle && EnableLv1FixedMarkerParticle, "Lv1-fixed Marker Particle");
		GUILayout.FlexibleSpace();
		EnableStageSet = GUILayout.Toggle(EnableStageSet, "Stage Background");
		GUILayout.FlexibleSpace();
		EnableBackstageMonitor = GUILayout.Toggle(EnableBackstageMonitor, "Backstage Monitor");
		GUILayout.FlexibleSpace();
		EnableSWFCharAnimation = GUILayout.Toggle(EnableSWFCharAnimation, "Band Characters");
		GUILayout.FlexibleSpace();
		EnableTimeline = GUILayout.Toggle(EnableTimeline, "Timeline");
		GUILayout.FlexibleSpace();
		EnableScreenCover = GUILayout.Toggle(EnableScreenCover, "Screen Cover (Fade In/Out)");
		GUILayout.FlexibleSpace();

		GUILayout.EndVertical();

		GUILayout.FlexibleSpace();

		GUILayout.EndHorizontal();
		GUILayout.EndArea();

		// Runs after the layout is closed, and only an index inside Stages leads to a launch.
		if (_selectedStage != NOT_SELECTED && _selectedStage < Stages.Length)
		{
			OtoGameLauncher.Instance.OtoGameSceneName = "OtoGame";
			OtoGameLauncher.Instance.ConclusionSceneName = "OtoTextResult";

			var prefab = Stages[_selectedStage];
			var config = _instantiateStageConf(prefab);
			// Reset before launching, so the next OnGUI pass does not launch the same stage again.
			_selectedStage = NOT_SELECTED;

			// Filled only after the defaults are applied, so the TrackNumber copied from the
			// prefab picks which track is extracted.
			config.ExpandedMusicalScore = OtoJsonContainer.ExtractEventSequence(config.MusicalScore.Json, config.TrackNumber);

			var err = OtoGameLauncher.Instance.LaunchOtoGame(config);
			// A failed launch is only logged, and the screen stays up with no stage selected.
			if (err != OtoGameLauncher.ERROR.NONE)
			{
				OtoDebug.Log("LaunchOtoGame failed. err = " + err);
			}
		}
	}
}
