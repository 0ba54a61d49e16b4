/*
 * Debug screen that picks a stage group, loads its score data and runs the game in skipped form to
 * report a score. A music list is shown and the pick is stored. Play then loads the main and
 * timing scores either from the debug server through DebugTestMusicAccess or through the normal
 * music interface, and both paths end in SkipGame. SkipGame builds a stage configuration with a
 * player whose souls come from the red, green and blue inputs, feeds the great, good and bad rates
 * to the judgment skip, and shows the result in a dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugTestCheckScore : MonoBehaviour 
{
	public OtoStageConf defaultConf;
	public int trackNumber;
	public OtoDifficultSet difficultSet;
	public DebugTestPlayDispMusicMast musicSelectList;
	public UILabel musicText;

	private MstStageGroupData selectStageGrlup;

	public DebugTestMusicAccess musicAccess;

	public UIInput inputRedValue;
	public UIInput inputGreenValue;
	public UIInput inputBlueValue;

	public UIInput inputGreatRateValue;
	public UIInput inputGoodRateValue;
	public UIInput inputBadRateValue;

	// Use this for initialization
	void Start () 
	{
		// Restores the six inputs' stored values so the last used numbers show again; SkipGame
		// saves them back.
		inputRedValue.LoadValue ();
		inputGreenValue.LoadValue ();
		inputBlueValue.LoadValue ();

		inputGreatRateValue.LoadValue ();
		inputGoodRateValue.LoadValue ();
		inputBadRateValue.LoadValue ();
	}


	public void OnPushMusicList()
	{
		Debug.Log ("OnPushMusicList");
		musicSelectList.gameObject.SetActive (true);
		musicSelectList.DisplayMusicList (GetMusicMst);

	}

	void GetMusicMst(MstStageGroupData stage)
	{
		musicSelectList.gameObject.SetActive (false);
		musicText.text = stage.stageName;
		selectStageGrlup = stage;
	}

	public void OnPushPlay()
	{
		// Nothing happens until a stage has been picked from the list.
		if (selectStageGrlup == null) return;

		int difficult =  (difficultSet.difficult);

		// The same flag that chose which master the list shows also picks where the score comes
		// from.
		if (musicSelectList.isLoadDebugMaster) {
			musicAccess.GetMusicPlayResource (selectStageGrlup, difficult, SkipGame);
		}else{
			MusicInterfaceGetMusic music = new MusicInterfaceGetMusic ();
			OtoStageConf conf = ScriptableObject.CreateInstance<OtoStageConf> ();
			conf.FillInDefaultValues (defaultConf);

			music.GetMusicData (
				loadConf => {
				// The normal path passes no audio clip.
				SkipGame(loadConf.ExpandedMusicalScore,loadConf.ExpandedTimingScore,null);
				}, 
				conf, 
				selectStageGrlup,
				Cache.mst.music[selectStageGrlup.music_id],
				difficult
			);
		}
	}


	void SkipGame(string mainJson,string subJson,AudioClip clip)
	{
		SkipGame (	OtoJsonContainer.ExtractEventSequenceFromMiniJson(mainJson),
		          	OtoJsonContainer.ExtractEventSequenceFromMiniJson(subJson),
		          	clip	);
	}

	void SkipGame(OtoEventData.EventSequence mainEvent,OtoEventData.EventSequence subEvent,AudioClip clip)
	{
		OtoStageConf conf = ScriptableObject.CreateInstance<OtoStageConf> ();
		conf.FillInDefaultValues (defaultConf);

		OtoChar player = ScriptableObject.CreateInstance<OtoChar> ();

		int red = int.Parse (inputRedValue.value);
		int green = int.Parse (inputGreenValue.value);
		int blue = int.Parse (inputBlueValue.value);

		inputRedValue.SaveValue ();
		inputGreenValue.SaveValue ();
		inputBlueValue.SaveValue ();

		// Arguments go in red, blue, green order, not the order in which they were read.
		player.SetSouls ( red, blue, green);

		conf.CharPlayer = player;

		conf.ExpandedMusicalScore = mainEvent;
		conf.ExpandedTimingScore = subEvent;

		//judgment skip
		SkipMusicGame judge = new SkipMusicGame ();

		inputGreatRateValue.SaveValue ();
		inputGoodRateValue.SaveValue ();
		inputBadRateValue.SaveValue ();

		float greatRate = float.Parse (inputGreatRateValue.value);
		float goodRate = float.Parse (inputGoodRateValue.value);
		float badRate = float.Parse (inputBadRateValue.value);

		Dictionary<OtoJudge.QUALITY,float> rate = new Dictionary<OtoJudge.QUALITY, float> ();
		rate.Add (OtoJudge.QUALITY.GREAT, greatRate);
		rate.Add (OtoJudge.QUALITY.GOOD,goodRate);
		rate.Add (OtoJudge.QUALITY.BAD,badRate);

		// The result is not returned by the call; it is read back from the launcher's stage result
		// after the skip.
		judge.SkipGame(conf, rate);
		OtoStageResult result = OtoGameLauncher.Instance.StageResult;

		string message = "Score="+result.Score+
			"\n\n ComboCount="+result.NumMaxCombo+
			"\n Great="+result.NumGreatPerformance+
			"\n Good="+result.NumGoodPerformance+
			"\n Bad="+result.NumBadPerformance+
			"\n Miss="+result.NumMissed;

		Debug.Log (message);

		MessageDialogController dialog = DialogManager.Show<MessageDialogController> ();
		dialog.SetMessage (message);
	}
}
