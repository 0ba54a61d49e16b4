/*
 * Holds JSON text as a ScriptableObject asset and provides static parsers that turn text into
 * event sequences or a vector path. Event sequences come either from LitJson mapping or from a
 * MiniJson parse that copies each field by hand. Track lookups take 1-based numbers, and
 * ExtractLastEventSequence parses only the final sequence object in the text.
 */
using UnityEngine;
using LitJson;

public class OtoJsonContainer : ScriptableObject {
	public string Json;
	public string JsonSub;
	public string Comment;

	public void OnEnable()
	{
	}

	public void OnDisable()
	{
	}

	public void OnDestroy()
	{
	}
	                
	public override string ToString()
	{
		return "name = " + name + ", Json = " + Json;
	}

	public static OtoEventData.EventSequence[] EventSequencesFromJson(string json){

		// The event validators are registered before the array is mapped.
		OtoEventData.Validators.Register();
		OtoEventData.EventSequence[] eventArray = JsonMapper.ToObject<OtoEventData.EventSequence[]>(json);
		return eventArray;
	}

	public static OtoEventData.EventSequence ExtractEventSequence (string json)
	{
		return LitJson.JsonMapper.ToObject<OtoEventData.EventSequence> (json);
	}


	public static OtoEventData.EventSequence ExtractEventSequenceFromMiniJson(string json){

		OtoEventData.EventSequence eventSquence; eventSquence = new OtoEventData.EventSequence ();
		// Null or empty input gives a new sequence with default fields rather than a parse.
		if (string.IsNullOrEmpty(json ) || json.Length == 0) {
			return eventSquence;
		}

		AppData jsonObj = MiniJsonData.Deserialize (json);

		//read eventSquence
		eventSquence.clockFrequency = (int)jsonObj ["clockFrequency"];
		eventSquence.clockOffset 	= (int)jsonObj ["clockOffset"];

		//read setTempoEvent
		int index = 0;
		// Each tempo entry grows tempoMap by one with Array.Resize, which also creates the array
		// if it is still null; three entries end as a length-3 array.
		foreach (AppData value in jsonObj["tempoMap"] ) {
			OtoEventData.SetTempoEvent setTempoEvent ; setTempoEvent = new OtoEventData.SetTempoEvent ();

			setTempoEvent.type 		= (OtoEventData.EVENT_TYPE)((int)value["type"]);

			OtoEventData.TimeSpan timeSpan; timeSpan = new OtoEventData.TimeSpan ();
			timeSpan.from 			= (int)value["spans"]["from"];;
			timeSpan.to 			= (int)value["spans"]["to"];;
			setTempoEvent.spans 	= timeSpan;

			setTempoEvent.ticksPerQuarterNote 							= (int)value["ticksPerQuarterNote"];
			setTempoEvent.microsecPerQuarterNote 						= (int)value["microsecPerQuarterNote"];
			setTempoEvent.timeSignatureNumerator 						= (int)value["timeSignatureNumerator"];
			setTempoEvent.timeSignatureDenominator 						= (int)value["timeSignatureDenominator"];

			System.Array.Resize( ref eventSquence.tempoMap , index + 1 );
			eventSquence.tempoMap[ index ] = setTempoEvent;
			index++;
		}

		//read event
		index = 0; 
		foreach (AppData value in jsonObj["events"] ) {
			OtoEventData.Event thisEvent ; thisEvent = new OtoEventData.Event ();

			thisEvent.type = (OtoEventData.EVENT_TYPE)((int)value ["type"]);
			thisEvent.lineNum = (int)value ["lineNum"];

			OtoEventData.TimeSpan timeSpan; timeSpan = new OtoEventData.TimeSpan ();
			timeSpan.from 			= (int)value["spans"]["from"];;
			timeSpan.to 			= (int)value["spans"]["to"];;

			thisEvent.spans 	= timeSpan;


			System.Array.Resize( ref eventSquence.events , index + 1 );
			eventSquence.events[ index ] = thisEvent;
			index++;
		}
		return eventSquence;
	}

	public static OtoEventData.EventSequence ExtractEventSequence (string json, int  trackNumber)
	{
		var sequences = EventSequencesFromJson(json);
		return ExtractEventSequence(sequences, trackNumber);
	}

	public static OtoEventData.EventSequence ExtractEventSequence(OtoEventData.EventSequence[] sequences, int trackNumber)
	{
		// trackNumber is 1-based: with 3 sequences, track 3 reads index 2, and track 4 falls
		// through to a new empty sequence.
		if (trackNumber <= sequences.Length) {
			int listNum = trackNumber - 1;
			var sq = sequences [listNum];
			return sq;
		}

		return new OtoEventData.EventSequence();
	}

	public static OtoEventData.EventSequence ExtractLastEventSequence (OtoJsonContainer container)
	{
		string json = container.Json;
		// Takes the text from the last object that starts with the clockFrequency key and prefixes
		// "[" so it parses as a one-element array; this relies on the text ending with the array's
		// closing bracket.
		int idx = json.LastIndexOf ("{\"clockFrequency\"");
		string ignoreBefore = json.Substring (idx, json.Length - idx);
		string wrapped = "[" + ignoreBefore;
		OtoEventData.EventSequence[] sequences = LitJson.JsonMapper.ToObject<OtoEventData.EventSequence[]> (wrapped);
		var sq = ExtractEventSequence (sequences, 1);
		return sq;
	}

	/// <summary>
	/// Parses the whole Json text as one vector path, logging before and after the mapping.
	/// </summary>
	public static OtoVectorPathData.Path ExtractTimelineShape(OtoJsonContainer container) {
		string json = container.Json;

		OtoVectorPathData.Validators.Register (); AppDebug.Log ("End:Validators.Register:" + json);
		OtoVectorPathData.Path pathData = JsonMapper.ToObject<OtoVectorPathData.Path> (json); AppDebug.Log ("End:pathData");

		return pathData;
	}
}
