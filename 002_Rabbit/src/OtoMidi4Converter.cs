/*
 * Converts a Standard MIDI File into per-track rhythm-game event sequences and checks them against
 * fixed rules. SmfToEventTracks reads the chunks and builds one tempo map, shared by all tracks,
 * from the header division and the tempo and time-signature events. It pairs note-on and note-off
 * messages per lane (taken from the note number by CheckLineNum) into Note values, which
 * _noteToEvent turns into typed events after length and quantization checks. Each track keeps
 * counters of note kinds and errors, and a leading track that holds only an end-of-track is
 * dropped. _invalidateOnError then checks the whole set and clears every track's events if any
 * rule fails, while _conversionError logs each problem as measure:beat:tick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OtoEventData;
using OtoMidi;
using UnityEngine;

public class OtoMidi4Converter
{

	/// <summary>
	/// Used both as the clock frequency written into each track's sequence and as the sample rate
	/// handed to OtoTempo.
	/// </summary>
	public const int FIXED_SEQUENCE_CLOCK_FREQUENCY = 48000;
	public const int FIXED_SEQUENCE_CLOCK_OFFSET = 0;
	/// <summary>
	/// _invalidateOnError rejects the whole conversion unless exactly this many tracks remain after
	/// the leading end-only track is dropped.
	/// </summary>
	public const int FIXED_NUM_TRACKS = 4;

	/// <summary>
	/// MIDI note numbers per lane: each lane uses a 12-number block starting at 60, 72, 84 and 96.
	/// Tap and flick numbers become short notes and sustained or long-flick numbers become
	/// sustained notes in _noteToEvent.
	/// </summary>
	public enum NOTE_NUM_MAPPING
	{
		TAP_NOTE1 = 60,
		FLICK_NOTE1 = 62,
		FLICK_NOTE1_2   = 64,
		SUSTAINED_NOTE1 = 67,
		LONG_FLICK1     = 69,
		TAP_NOTE2 = 72,
		SUSTAINED_NOTE2 = 79,
		FLICK_NOTE2 = 74,
		FLICK_NOTE2_2   = 76,
		LONG_FLICK2     = 81,
		TAP_NOTE3 = 84,
		SUSTAINED_NOTE3 = 91,
		FLICK_NOTE3 = 86,
		FLICK_NOTE3_2 = 88,
		LONG_FLICK3 = 93,
		TAP_NOTE4 = 96,
		SUSTAINED_NOTE4 = 103,
		FLICK_NOTE4 = 98,
		FLICK_NOTE4_2 = 100,
		LONG_FLICK4 = 105,
		/// <summary>
		/// Not listed among the cases in _noteToEvent, so a note with this number reaches the
		/// default branch and is reported as an invalid note number.
		/// </summary>
		DRUMROLL_NOTE   = 1001
	}

	public struct Note
	{
		/// <summary>
		/// Sentinel for fields not yet set; NoteOn == INVALID marks a lane with no open note.
		/// </summary>
		public const int INVALID = -1;

        /// <summary>
        /// Lane index 0-3 from CheckLineNum; copied into the produced event's lineNum.
        /// </summary>
        public int LineNumber;

        /// <summary>
        /// Filled with the lane index rather than the MIDI channel, so it identifies the lane when
        /// notes are compared.
        /// </summary>
        public int Channel;

		public int NoteOn;

		public int NoteOff;

		public int NoteNum;

		public int Velocity;

        public int ProgramNum;

		/// <summary>
		/// Every field except LineNumber is set to INVALID; LineNumber keeps its default 0.
		/// </summary>
		public static Note Invalid { get { return new Note () {
					Channel = INVALID,
					NoteOn = INVALID,
					NoteOff = INVALID,
					NoteNum = INVALID,
					Velocity = INVALID,
					ProgramNum = INVALID,
				};
			}
		}

		/// <summary>
		/// LineNumber is left out of the text.
		/// </summary>
		public override string ToString ()
		{
			return "{" +
			"Channel = " + Channel + ", " +
			"NoteOn = " + NoteOn + ", " +
			"NoteOff = " + NoteOff + ", " +
			"NoteNum = " + NoteNum + ", " +
			"Velocity = " + Velocity + ", " +
			"ProgramNum = " + ProgramNum + 
			"}";
		}
	}

	/// <summary>
	/// Result of converting one track chunk: the event sequence plus the counters that
	/// _invalidateOnError and DataComment read.
	/// </summary>
	public struct EventTrack
	{
		public OtoEventData.EventSequence Sequence;

		public int NumErrors;

		public float BeatsPerMinute;

		/// <summary>
		/// Sums tap, sustained and drumroll counts; NumFlickNotes is not part of it, and a value
		/// below 1 makes _invalidateOnError treat the track as empty.
		/// </summary>
		public int NumTotalNotes
		{
			get {
				return NumTapNotes + NumSustainedNotes + NumDrumrollNotes;
			}
		}

		public string fileName;

		/// <summary>
		/// Its "total notes" is NumTapNotes plus the weighted NumSustainedNoteCount, not
		/// NumTotalNotes.
		/// </summary>
		public string DataComment
		{
			get {
				int longCount = NumSustainedNoteCount;
				int totalnote = NumTapNotes + longCount;
				return "fileName =" + fileName + ", total notes = " + totalnote + ", ticPer = " + ticksPerQuarter
				+ " (tap " + NumTapNotes + "/long " + NumSustainedNotes + ", longTotal" + longCount + "/flick " + NumFlickNotes + "), BPM = " + BeatsPerMinute + ", errors = " + NumErrors;
			}
		}

		/// <summary>
		/// Resets the name and counters only; Sequence and ticksPerQuarter keep their values.
		/// </summary>
		public void Initialize(){
			fileName = string.Empty;
			NumErrors = 0;
			BeatsPerMinute = 0f;
			NumTapNotes = 0;
			NumSustainedNotes = 0;
			NumSustainedNoteCount = 0;
            NumDrumrollNotes = 0;
            NumFlickNotes = 0;
		}

		public int NumTapNotes;

		public int NumSustainedNotes;
		/// <summary>
		/// Weighted count: each sustained note adds its length in quarter notes, rounded up, plus
		/// 2. For example, 1000 ticks at 480 per quarter adds 3 + 2 = 5.
		/// </summary>
		public int NumSustainedNoteCount;

		public int NumDrumrollNotes;
		public int NumFlickNotes;
		/// <summary>
		/// Division of the tempo entry in force at the track's latest note-off.
		/// </summary>
		public int ticksPerQuarter;
	}

    /// <summary>
    /// Inclusive upper note numbers of lanes 0-2; anything above LINE3_UPPER is lane 3.
    /// </summary>
    private const int LINE1_UPPER = 67;
    private const int LINE2_UPPER = 79;
    private const int LINE3_UPPER = 91;
    private const int LINE4_UPPER = 103;

    /// <summary>
    /// Maps a note number to a lane by range: up to 67 is 0, 68-79 is 1, 80-91 is 2 and everything
    /// else is 3. For example, 72 gives 1 and 110 gives 3; numbers below 60 also land in lane 0.
    /// </summary>
    public static int CheckLineNum(int notenum)
    {
        if (notenum <= LINE1_UPPER)
            return 0;
        else if (notenum <= LINE2_UPPER)
            return 1;
        else if (notenum <= LINE3_UPPER)
            return 2;
        else
            return 3;
    }

	/// <summary>
	/// CreateOtoTempo always gets the fixed 48000 clock; the sampleRate argument is applied
	/// afterwards through SampleRate.
	/// </summary>
	protected static OtoTempo _otoTempo(OtoEventData.SetTempoEvent tempo, int sampleRate = FIXED_SEQUENCE_CLOCK_FREQUENCY)
	{
		var result = OtoTempo.CreateOtoTempo(
		                 FIXED_SEQUENCE_CLOCK_FREQUENCY,
		                 tempo.ticksPerQuarterNote,
		                 tempo.microsecPerQuarterNote,
		                 tempo.timeSignatureNumerator,
		                 tempo.timeSignatureDenominator);
		result.SampleRate = sampleRate;
		return result;
	}

	/// <summary>
	/// Only logs; callers count errors themselves. Example, if conv.TicksPerBeat is 480 in 4/4: a
	/// measure is 1920 ticks, so tick 2500 gives measure 2 and 580 ticks into it. That is beat
	/// floor(1.21)+1 = 2 and 100 ticks past the beat, printed as 2:2:100.
	/// </summary>
	protected static void _conversionError(OtoEventData.SetTempoEvent tempo, int trackNum, int tick, string message)
	{
		var conv = _otoTempo( tempo, FIXED_SEQUENCE_CLOCK_FREQUENCY);
		float ticksPerMeasure = (float)conv.TicksPerBeat * tempo.timeSignatureNumerator;
		int measure = tick / (int)ticksPerMeasure + 1;
		int tempInMeasure = tick % (int)ticksPerMeasure;
		float beat = tempInMeasure / (float)conv.TicksPerBeat;
		int beatInMeasure = tempInMeasure % (int)conv.TicksPerBeat;
		int beat2 = (int)Math.Floor(beat) + 1;
		string time = (measure) + ":" + (beat2) + ":" + (beatInMeasure);

		UnityEngine.Debug.LogError("Yubifu Conversion Error: "
		                 + "track = " + trackNum + ", "
		                 + "position = " + time + " (measure:beat:tick), "
		                 + "tick = " + tick + ", "
		                 + "PPQN = " + conv.TicksPerQuarterNote + ", "
		                 + "time signature = " + tempo.timeSignatureNumerator + "/" + tempo.timeSignatureDenominator + ", "
		                 + "BPM = " + (float)conv.BeatsPerMinute + ", "
		                 + "detail: " + message);
	}

	/// <summary>
	/// Returns the same list. When any check fails, each track's Sequence.events is set to null, so
	/// callers must expect null events.
	/// </summary>
	protected static List<EventTrack> _invalidateOnError(List<EventTrack> evTracks)
	{
		// 本メソッドで宣言されている検査対象
		//   - 現在の仕様に即さないトラック数
		//   - MIDI データから Yubifu trk への変換が不能だったトラック
		//   - 可変テンポ
		//   - 空のトラック
		//   - 480 の倍数でないクォータノート解像度（トラック）

		var dummyTempo = DefaultTempo();

		bool invalidNumTracks = evTracks.Count != FIXED_NUM_TRACKS;
		bool containsErrorTrack = evTracks.Any(track => track.NumErrors > 0);
		bool containsNullTrack = false;
		bool nonFixedTempoError = false;
		bool non480AlignedTicksPerQuarterNote = false;

		if (invalidNumTracks)
		{
			_conversionError(dummyTempo, 0, 0,
			                 "Number of tracks = " + evTracks.Count + ". Please fix the SMF file"
			                 + " to have exactly " + FIXED_NUM_TRACKS + " tracks.");
		}

		// Errors are logged per track, but every track's tempoMap is the single shared array
		// assigned in SmfToEventTracks.
		for (int trackNum=0; trackNum < evTracks.Count; ++trackNum)
		{
			var track = evTracks[trackNum];
			var seq = track.Sequence;
			int trackNum1Shifted = trackNum + 1;

			// NOTE 空のトラックがある場合エラー
			if (track.NumTotalNotes < 1)
			{
				_conversionError(dummyTempo, trackNum1Shifted, 0, "track " + trackNum1Shifted + " contains no notes");
				containsNullTrack = true;
			}

			// NOTE 可変テンポの場合エラー
			if (seq.tempoMap.Length != 1)
			{
				nonFixedTempoError = true;
				_conversionError(dummyTempo, trackNum1Shifted, 0, "track " + trackNum1Shifted + " has non-fixed tempo. Please use single tempo for whole sequence.");
			}
			else
			{
                var tempo = seq.tempoMap[0];

                // A division of 480 or 960 gives rem 0 and passes; 384 fails.
                var rem = tempo.ticksPerQuarterNote % 480;
                non480AlignedTicksPerQuarterNote = rem != 0;
                if(non480AlignedTicksPerQuarterNote)
                {
                    _conversionError( tempo, trackNum1Shifted, 0, "track " + trackNum1Shifted + " has non-480-aligned ticks per quarter note " + tempo.ticksPerQuarterNote + ". Please specify multiple of 480 as the ticks resolution.");
                }
            }
		}

		bool conversionError = invalidNumTracks
							   || containsErrorTrack
							   || containsNullTrack
							   || nonFixedTempoError
							   || non480AlignedTicksPerQuarterNote
		;

		if (conversionError) {
			// EventTrack is a struct, so each element is copied, changed and written back;
			// changing the copy alone would leave the list untouched.
			for (int i = 0; i < evTracks.Count; i++) {
				var track = evTracks [i];
				track.Sequence.events = null;
				evTracks [i] = track;
			}

			Debug.Log ( "invalidNumTracks=" + invalidNumTracks);
			Debug.Log ( "containsErrorTrack=" + containsErrorTrack);
			Debug.Log ( "containsNullTrack=" + containsNullTrack);
			Debug.Log ( "nonFixedTempoError=" + nonFixedTempoError);
			Debug.Log ( "non480AlignedTicksPerQuarterNote=" + non480AlignedTicksPerQuarterNote);

			_conversionError(
				dummyTempo,
				0, 0,
				"sequence events in the OtoJsonContainer asset are suppressed due to the conversion error(s)"
			);
		}

		return evTracks;
	}

	/** Convert to MIDI style note event. */
	protected static OtoEventData.Event _noteToEvent(OtoEventData.SetTempoEvent tempo, Note note, int ticksPerQuarterNote, int trackNum)
	{
		#region Check parameters

		// A negative NoteOn means the lane had no open note when this note-off arrived.
		bool noteOnIsValid = note.NoteOn >= 0;
		bool noteOffIsValid = note.NoteOff >= 0; // MIDI の note off は仕様上 velocity での指定を受けることができるが、それは note on と統合してエラー処理します

		// True when the order is correct (off not before on); the error below is logged when this
		// is false.
		bool noteInvertError = note.NoteOff >= note.NoteOn;

		bool noteLengthError = false;
        bool noteError = false;
        bool quantized = false;

        var noteLen = note.NoteOff - note.NoteOn;

        // Check Quantized
        var tickQuantum = tempo.ticksPerQuarterNote / 24;
        // tickQuantum is tempo.ticksPerQuarterNote / 24, e.g. 20 ticks at 480, so a NoteOn of 1010
        // leaves phase 10 and fails. The else-if chain logs only the first failing end.
        var tickPhaseOn = (note.NoteOn % tickQuantum);
        var tickPhaseOff = (note.NoteOff % tickQuantum);
        var err_message = "note is not quantized to 32th note. length = " + noteLen + ", note = " + note + "tickQuantum:" + tickQuantum;
        if(noteOnIsValid && tickPhaseOn != 0)
        {
            Debug.Log("noteOnIsValid && tickPhaseOn");
            _conversionError(tempo, trackNum, note.NoteOn, err_message);
        }
        else if(noteOffIsValid && tickPhaseOff != 0)
        {
            Debug.Log("noteOnIsValid && tickPhaseOff");
            _conversionError(tempo, trackNum, note.NoteOff, err_message);
        }
        else
        {
            quantized = true;
        }

		if (!noteOnIsValid) {
			_conversionError(
				tempo,
				trackNum,
				note.NoteOff,
				"Note Off without Note On detected"
			);
		}

		if (!noteInvertError) {
			_conversionError(
				tempo,
				trackNum,
				 note.NoteOn,
				"inverted Note On/Off"
			);
		}

		// At 480 ticks per quarter, tap and flick notes must last exactly 60 ticks and sustained
		// notes at least 360 (480 * 3 / 4).
		int FlickMinLength = (ticksPerQuarterNote / 8);
		int longNoteMinLength = (int)((float)ticksPerQuarterNote * 3f / 4f);

		// Starts as INVALID; a type is assigned only when the length check passes.
		OtoEventData.Event res = new OtoEventData.Event() {
			type = OtoEventData.EVENT_TYPE.INVALID,
            lineNum = note.LineNumber,
		};

		#endregion

		switch ((NOTE_NUM_MAPPING)note.NoteNum) {
			case NOTE_NUM_MAPPING.TAP_NOTE1:
			case NOTE_NUM_MAPPING.FLICK_NOTE1 :
            case NOTE_NUM_MAPPING.FLICK_NOTE1_2 :
			case NOTE_NUM_MAPPING.TAP_NOTE2 :
            case NOTE_NUM_MAPPING.FLICK_NOTE2 :
            case NOTE_NUM_MAPPING.FLICK_NOTE2_2 :
			case NOTE_NUM_MAPPING.TAP_NOTE3 :
            case NOTE_NUM_MAPPING.FLICK_NOTE3 :
            case NOTE_NUM_MAPPING.FLICK_NOTE3_2 :
			case NOTE_NUM_MAPPING.TAP_NOTE4 :
            case NOTE_NUM_MAPPING.FLICK_NOTE4 :
            case NOTE_NUM_MAPPING.FLICK_NOTE4_2 :

                // Exact equality, so a 59 or 61 tick note at 480 per quarter fails. Here
                // noteLengthError being true means the length is acceptable.
                noteLengthError = noteLen == FlickMinLength;
                if (noteLengthError) {
                    switch ((NOTE_NUM_MAPPING) note.NoteNum) {
                        case NOTE_NUM_MAPPING.TAP_NOTE1:
                        case NOTE_NUM_MAPPING.TAP_NOTE2:
                        case NOTE_NUM_MAPPING.TAP_NOTE3:
                        case NOTE_NUM_MAPPING.TAP_NOTE4:
                            res.type = OtoEventData.EVENT_TYPE.TAP_NOTE;
                            break;
                          case NOTE_NUM_MAPPING.FLICK_NOTE1:
                        case NOTE_NUM_MAPPING.FLICK_NOTE1_2:
                        case NOTE_NUM_MAPPING.FLICK_NOTE2:
                        case NOTE_NUM_MAPPING.FLICK_NOTE2_2:
                        case NOTE_NUM_MAPPING.FLICK_NOTE3:
                        case NOTE_NUM_MAPPING.FLICK_NOTE3_2:
                        case NOTE_NUM_MAPPING.FLICK_NOTE4:
                        case NOTE_NUM_MAPPING.FLICK_NOTE4_2:
                            res.type = OtoEventData.EVENT_TYPE.FLICK_NOTE_A;
                            break;
						default:
							break;
                    }
                    // Short notes become point events at NoteOn; the off time is not kept.
                    res.spans.from = note.NoteOn;
                    res.spans.to = note.NoteOn;
                    noteError = true;

                } else	{
                    _conversionError(
			    		tempo,
				    	trackNum,
			    		note.NoteOn,
			    		"invalid tap note length = " + noteLen
				    );
                }
                break;


			case NOTE_NUM_MAPPING.SUSTAINED_NOTE1:
            case NOTE_NUM_MAPPING.LONG_FLICK1:
            case NOTE_NUM_MAPPING.SUSTAINED_NOTE2:
            case NOTE_NUM_MAPPING.LONG_FLICK2:
			case NOTE_NUM_MAPPING.SUSTAINED_NOTE3:
            case NOTE_NUM_MAPPING.LONG_FLICK3:
			case NOTE_NUM_MAPPING.SUSTAINED_NOTE4:
            case NOTE_NUM_MAPPING.LONG_FLICK4:
                {
                    // LONG_FLICK numbers also become plain SUSTAINED_NOTE events spanning from on
                    // to off.
                    noteLengthError = noteLen >= longNoteMinLength;
                    if (noteLengthError) {
                        res.type = OtoEventData.EVENT_TYPE.SUSTAINED_NOTE;
                        res.spans.from = note.NoteOn;
                        res.spans.to = note.NoteOff;
                        noteError = true;
                    }
                    else
                    {
                        _conversionError(
                            tempo,
                            trackNum,
                            note.NoteOn,
                            "invalid long note length = " + noteLen
                            );
                    }
                }
                break;

			default:
				_conversionError(
					tempo,
					trackNum,
					note.NoteOn,
					"invalid note number = " + note.NoteNum
				);
				break;
		}

		// Any failed check overrides the type chosen above, so the caller sees INVALID and counts
		// an error. noteError is true only when a case assigned a type.
		bool containsError = (
			!noteOnIsValid ||
			!noteOffIsValid ||
			!noteInvertError ||
			!noteLengthError ||
			!quantized ||
			!noteError
		);

		if (containsError) {
			res.type = OtoEventData.EVENT_TYPE.INVALID;
		}

		return res;
	}

	/// <summary>
	/// 4/4 time, 480 ticks per quarter and 1,000,000 µs per quarter (60 BPM). It seeds the tempo
	/// map at tick 0 and gives the context for errors not tied to a track's tempo.
	/// </summary>
	public static OtoEventData.SetTempoEvent DefaultTempo ()
	{
		return new OtoEventData.SetTempoEvent() {
				type = OtoEventData.EVENT_TYPE.SET_TEMPO,
				spans = new OtoEventData.TimeSpan() { from = 0, to = 0 },
				timeSignatureNumerator = 4,
				timeSignatureDenominator = 4,
				ticksPerQuarterNote = 480,
				microsecPerQuarterNote = 1000000
			};
	}

	/// <summary>
	/// Tempo and time-signature entries are keyed by absolute tick in one map that persists across
	/// tracks. A meta event in any track therefore affects the tempo that later tracks' notes see,
	/// and the final shared map.
	/// </summary>
	public static List<OtoMidi4Converter.EventTrack> SmfToEventTracks (byte[] smfData)
	{
		var chunks = JalneRel.SmfReader.Read (smfData);
		OtoEventData.Validators.Register ();

        int evTrkNumCount = 0;
		var evTracks = new List<OtoMidi4Converter.EventTrack>();
		// SortedDictionary keeps entries ordered by tick, so tempoMapArray comes out in time
		// order.
		var tempoMap = new SortedDictionary<uint, OtoEventData.SetTempoEvent>();
		var tempo = default(uint);
		var dummyTempo = DefaultTempo();
		tempoMap[tempo] = dummyTempo;

		var trackReadCount = 0;
        Debug.Log("Chunk_Length:"+chunks.Count);
		foreach (var chunk in chunks) {
			var tempInTrack = (uint)0;
			// Division only updates the tick-0 entry. Later entries copy from the current one, so
			// the division carries forward when the header comes first.
			if (chunk is OtoMidi.HeaderChunk) {
                Debug.Log("HEADER");
				var header = (OtoMidi.HeaderChunk)chunk;
				var conv = tempoMap [0];
				conv.ticksPerQuarterNote = header.Division;
				tempoMap [0] = conv;

			} else if (chunk is OtoMidi.TrackChunk) {
				
                var track = (OtoMidi.TrackChunk)chunk;
				var events = new List<OtoEventData.Event> ();

				var currentTrack = new EventTrack ();
				var lineNumList = new List<int>();

                // When the first stored track holds only an end-of-sequence event, it is removed
                // later, so track numbers in error messages are shifted down by one.
                var trialTrkNum = 0;
                if (evTracks.Count > 0)
                {
                    if (evTracks[0].Sequence.events.Length == 1)
                    {
                        if (evTracks[0].Sequence.events[0].type == OtoEventData.EVENT_TYPE.END_OF_SEQUENCE)
                        {
                            trialTrkNum = 1;
                        }
                    }
                }
                var evTrkNum = evTrkNumCount + 1 - trialTrkNum;

                Debug.Log("Track" + evTrkNum + "_" + trialTrkNum);

                var tempTrack = 16;

                // Open note per lane, indexed by CheckLineNum (0-3), so only the first four of the
                // 16 slots are used.
                Note[] lineNums = new Note[tempTrack];
                // Last note that started; it is cleared on every note-off.
                Note LineVerify = Note.Invalid;
                for (int j = 0; j < tempTrack; j++)
                {
                    ref Note note = ref lineNums[j];
                    note = OtoMidi4Converter.Note.Invalid;
                }




				foreach (var e in track.Events) {
					var ev = e.Message;
					// Delta times accumulate into an absolute tick within this track.
					tempInTrack += e.DeltaTime;
					if (ev is OtoMidi.SetTempoMetaEvent) {
						var setTempoEvent = (OtoMidi.SetTempoMetaEvent)ev;
						// Copies the entry in force, updates it and stores it under the current
						// tick, so the division and time signature carry over.
						var conv = tempoMap [tempo];
						conv.spans.from = (int)tempInTrack;
						conv.spans.to = (int)tempInTrack;
						conv.microsecPerQuarterNote = setTempoEvent.MicrosecPerQuarterNote;
						// Must be a multiple of 8 here; _invalidateOnError later also requires a
						// multiple of 480.
						var rem = (uint)conv.ticksPerQuarterNote % 8u;
						if (rem != 0) {
							_conversionError(conv, evTrkNum,(int)tempInTrack, "division (or resolution, ticks per quarter note) is not multiple of 8");
							currentTrack.NumErrors++;
						}
						tempo = tempInTrack;
						tempoMap [tempo] = conv;
					} else if (ev is OtoMidi.TimeSignatureMetaEvent) {
						var timesigEvent = (OtoMidi.TimeSignatureMetaEvent)ev;
						var conv = tempoMap [tempo];
						conv.spans.from = (int)tempInTrack;
						conv.spans.to = (int)tempInTrack;
						conv.timeSignatureNumerator = timesigEvent.Numerator;
						conv.timeSignatureDenominator = timesigEvent.HumanReadableDenominator;
						tempo = tempInTrack;
						tempoMap [tempo] = conv;

                    } else if (ev is OtoMidi.NoteMessage) {

						var noteMessage = (OtoMidi.NoteMessage)ev;
						var conv = tempoMap [tempo];

                        //lineNumとして使用する
                        var lineNum = CheckLineNum(noteMessage.NoteNum);

                        // note オブジェクトの中身がなぜかトラックのチャンネル数ではなく、note on event のチャンネル番号になるので
                        // チャンネルの代用としてライン番号をチャンネル番号に代入しておくことで note オブジェクトをチャンネルの識別に使うことができます

                         var note = lineNums[lineNum];
						 // Notes pair by lane, not by exact note number. An off on another number
						 // in the same lane closes the open note, and its number becomes NoteNum.
						 note.LineNumber = lineNum;
						 note.Channel = lineNum;
						 note.NoteNum = noteMessage.NoteNum;
						 note.Velocity = noteMessage.Velocity;

                        if(!lineNumList.Contains(note.LineNumber))
                        {
                            lineNumList.Add(note.LineNumber);
                        }


                        Debug.Log("TypeCha:" + noteMessage.Channel + " note: cha " + note.Channel + ": noteNm" + note.NoteNum + ": velo " + note.Velocity);

                        // A note-on with velocity 0 counts as a note-off, following the MIDI
                        // convention.
                        var isNoteOffMessage = noteMessage is OtoMidi.NoteOffMessage || (noteMessage is OtoMidi.NoteOnMessage && noteMessage.Velocity == 0);

						if (isNoteOffMessage) {
							var conv2 = tempoMap [tempo];
                            //note にOFFを入れます
							note.NoteOff = (int)tempInTrack;
							currentTrack.ticksPerQuarter = conv2.ticksPerQuarterNote;
							var e1 = _noteToEvent(conv, note, conv2.ticksPerQuarterNote, evTrkNum);
							events.Add(e1);

							switch (e1.type) {
							case EVENT_TYPE.TAP_NOTE:
								currentTrack.NumTapNotes++;
								break;
                            case EVENT_TYPE.FLICK_NOTE_A:
                                currentTrack.NumFlickNotes++;
                                break;
							case EVENT_TYPE.SUSTAINED_NOTE:
								currentTrack.NumSustainedNotes++;
							
								var longSpan = (double)(note.NoteOff - note.NoteOn);
								// For example, 960 ticks at 480 per quarter adds 2 + 2 = 4.
								currentTrack.NumSustainedNoteCount += ((int)Math.Ceiling(longSpan / currentTrack.ticksPerQuarter)) + 2;
								break;
							case EVENT_TYPE.INVALID:
								currentTrack.NumErrors++;
								break;

							default:
								break;
							}

							// Clears the lane so the next note-on can start a new note.
							note = OtoMidi4Converter.Note.Invalid;
							LineVerify = OtoMidi4Converter.Note.Invalid;
	
						} else if (noteMessage is OtoMidi.NoteOnMessage) {
							// Either branch starts a note only when the lane has no open note. A
							// second note-on in the same lane before its off is counted as an
							// error and keeps the first start time.
							if (LineVerify.NoteOn != Note.INVALID && LineVerify.Channel != note.Channel && note.NoteOn == Note.INVALID) {
								note.NoteOn = (int)tempInTrack;
                                LineVerify = note;
							} else {
								if (note.NoteOn != Note.INVALID) {
									// NOTE MIDI イベントに release は来ないと予想されるので（要検証）、連続した NoteOnMessage を検知したらエラー
									_conversionError(
										conv,
                                        evTrkNum,
										(int)tempInTrack,
										"same-channel overlapped Note On detected"
									);
	
									currentTrack.NumErrors++;
								} else {
									note.NoteOn = (int)tempInTrack;
									LineVerify = note;
								}
							}
						}

						var pos = CheckLineNum(noteMessage.NoteNum);
                        // note is a copy of the array element, so writing it back stores the
                        // updates.
                        lineNums[pos] = note;

					} else if (ev is OtoMidi.ProgramChangeMessage) {

					} else if (ev is OtoMidi.EndOfTrackMetaEvent) {
						// A track containing only this event is the one dropped after all chunks
						// are read.
						var e1 = new OtoEventData.Event();
						e1.type = OtoEventData.EVENT_TYPE.END_OF_SEQUENCE;
						e1.spans.from = (int)tempInTrack;
						e1.spans.to = (int)tempInTrack;
						events.Add (e1);
					}  
				}

                Debug.Log("MaxLine:" + lineNumList.Count);
                // Logs once for each index below the number of used lanes that no note used. For
                // example, lanes {0, 2} give a count of 2 and lane 1 is missing, so an error is
                // logged.
                for(int i = 0; i < lineNumList.Count; i++)
                {
                    bool lineNumMatch = false;
                    foreach(int ln in lineNumList)
                    {
                        if(i == ln)
                        {
                          lineNumMatch = true;
                        }
                    }

                    if(!lineNumMatch)
                    {
                        Debug.LogError("Track"+evTrkNumCount+" 空のラインがあります。");
                    }

                }


                currentTrack.Sequence.clockFrequency = FIXED_SEQUENCE_CLOCK_FREQUENCY;
                currentTrack.Sequence.clockOffset = 0;
				currentTrack.Sequence.events = events.ToArray ();
				// BPM comes from the latest entry in the shared map, which may come from an
				// earlier track.
				var tempoEvent = tempoMap [tempo];
				var conv3 = OtoTempo.CreateOtoTempo(
					FIXED_SEQUENCE_CLOCK_FREQUENCY,
					tempoEvent.ticksPerQuarterNote,
					tempoEvent.microsecPerQuarterNote,
					tempoEvent.timeSignatureNumerator,
					tempoEvent.timeSignatureDenominator
				);
				conv3.SampleRate = currentTrack.Sequence.clockFrequency;
				currentTrack.BeatsPerMinute = (float)conv3.BeatsPerMinute;

                evTracks.Add(currentTrack);

                evTrkNumCount++;


            } else {
				// Chunks that are neither header nor track are logged as broken with their index
				// and are otherwise skipped.
				UnityEngine.Debug.Log("DummyTempo");
				var initialTempo = DefaultTempo();
				_conversionError(initialTempo, 0, 0, "Broken SMF file. chunk index = " + trackReadCount);
			}

			trackReadCount++;
		}

        // Drops the leading track if it holds only an end-of-sequence event, such as a track with
        // only tempo and time-signature events.
        if(evTracks.Count > 0)
        {
            if(evTracks[0].Sequence.events.Length == 1 )
            {
                if(evTracks[0].Sequence.events[0].type == OtoEventData.EVENT_TYPE.END_OF_SEQUENCE)
                {
                    evTracks.RemoveAt(0);
                }
            }
        }



        // Every remaining track gets this same array, so a tempo change anywhere makes all tracks
        // fail the single-tempo check.
        var tempoMapArray = tempoMap.Values.ToArray();

        for (int i = 0; i < evTracks.Count; i++)
        {
            var evTrk = evTracks[i];
            evTrk.Sequence.tempoMap = tempoMapArray;
            evTracks[i] = evTrk;
        }

        // Checks the whole set and may null out every track's events.
        return _invalidateOnError(evTracks);

    }
}
