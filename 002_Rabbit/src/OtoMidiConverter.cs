/*
 * Turns Standard MIDI File bytes into a list of EventTrack values for the game's event data.
 * JalneRel.SmfReader splits the data into chunks. The header chunk sets the ticks per quarter note
 * on the shared tempo map. In each track chunk, notes are sorted into line slots with
 * CheckLineNum, and each note-on/note-off pair becomes an Event through _noteToEvent, which also
 * updates the track's counters. After all chunks are read, a leading track that holds only an
 * end-of-sequence event is dropped, and every track gets the same tempo map array.
 * _invalidateOnError then checks the whole set and can blank all events; messages pile up in the
 * ref error string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using UnityEngine;

using OtoEventData;
using static OtoEventData.Validators;
using Event = OtoEventData.Event;


/// <summary>
/// OTOEventDataの生成処理を含むクラス
/// </summary>
public class OtoMidiConverter
{
    /// <summary>
    /// Used both as the tempo sample rate and as every sequence's clockFrequency.
    /// </summary>
    public const int FIXED_SEQUENCE_CLOCK_FREQUENCY = 48000;
    public const int FIXED_SEQUENCE_CLOCK_OFFSET = 0;
    public const int FIXED_NUM_TRACKS = 4;
    public const int TEMPO_TRACK = 5;

    private const int LINE1_DOWNER = (int)OtoMidiConverter.NOTE_NUM_MAPPING.TAP_NOTE1 - 1;
    private const int LINE1_UPPER = (int)OtoMidiConverter.NOTE_NUM_MAPPING.SLIDE_TURN_R1;
    private const int LINE2_UPPER = (int)OtoMidiConverter.NOTE_NUM_MAPPING.SLIDE_TURN_R2;
    private const int LINE3_UPPER = (int)OtoMidiConverter.NOTE_NUM_MAPPING.SLIDE_TURN_R3;
    private const int LINE4_UPPER = (int)OtoMidiConverter.NOTE_NUM_MAPPING.SLIDE_TURN_R4;

    /// <summary>
    /// Holds one note while it is being built in a line slot: NoteOn is set at note-on, and NoteOff
    /// is filled in at note-off.
    /// </summary>
    public struct Note
    {
        public const int INVALID = -1;

        public int LineNumber;
        public int Channel;
        public int NoteOn;
        public int NoteOff;
        public int NoteNum;
        public int Velocity;
        public int ProgramNum;
        /// <summary>
        /// Marks a slot as empty with -1 in every field except LineNumber, which stays 0. A
        /// note-off with no earlier note-on therefore keeps NoteOn at -1 and is rejected in
        /// _noteToEvent.
        /// </summary>
        static public Note Invalid
        {
            get
            {
                return (new Note()
                { Channel = INVALID, 
                NoteOn = INVALID, 
                NoteOff = INVALID, 
                NoteNum = INVALID, 
                Velocity = INVALID, 
                ProgramNum = INVALID });
            } 

        }


        public override string ToString()
        {
            return "{Channel = " + Channel + ", NoteOn = " + NoteOn + ", NoteOff = " + NoteOff + ", NoteNum = " + NoteNum + ", Velocity = " + Velocity + ", ProgramNum = " + ProgramNum + "}";
        }
    };

    /// <summary>
    /// Output of one MIDI track chunk: the event sequence plus counters that SmfToEventTracks adds
    /// to as each note is converted.
    /// </summary>
    public struct EventTrack
    {
        /// <summary>
        /// Counts each long note once, while DataComment's total counts the parts of long notes.
        /// </summary>
        public int NumTotalNotes { get { return NumTapNotes + NumSustainedNotes + NumDrumrollNotes + NumFlickNotes; } }
        public EventSequence Sequence;
        public int NumErrors;
        public float BeatsPerMinute;
        public string fileName;
        public int NumTapNotes;
        public int NumSustainedNotes;　/* ロングノーツ数 */
        public int NumSustainedNoteCount;　/* ロングノーツを構成する音符数 */
        public int NumDrumrollNotes;
        public int NumFlickNotes;
        public int NumLongFlickNotes;　/* ロングフリック数 */
        public int NumLongFlickNoteCount;　/* ロングフリックそう */
        public int NumSlideNotes;　/* スライド数 */
        public int NumSlideNotesCount;　/* スライド数 */
        public int ticksPerQuarter;

        /// <summary>
        /// Resets the counters and the file name only; Sequence and ticksPerQuarter keep their
        /// values.
        /// </summary>
        public void Initialize()
        {
            fileName = string.Empty;
            NumErrors = 0;
            BeatsPerMinute = 0;
            NumTapNotes = 0;
            NumSustainedNotes = 0;
            NumSustainedNoteCount = 0;
            NumDrumrollNotes = 0;
            NumFlickNotes = 0;
            NumLongFlickNotes = 0;
            NumLongFlickNoteCount = 0;
            NumSlideNotes = 0;
            NumSlideNotesCount = 0;
        }

        public string DataComment
        {
            get
            {
                int numRepFlickNotes = NumSustainedNoteCount;   // 繰り返しノーツ
                // Long notes, long flicks and slides are counted by their parts, two per long
                // note. For example, 3 taps, 1 long note, 1 long flick and 1 slide give 3 + 2 + 2
                // + 2 = 9.
                int numTotalNotes = NumTapNotes + numRepFlickNotes + NumSlideNotesCount + NumLongFlickNoteCount;
                return
                    "fileName =" + fileName + ", total notes = " + numTotalNotes +
                    ", ticPer = " + ticksPerQuarter + " (tap " + NumTapNotes + "/long " + NumSustainedNotes + ", longTotal" + numRepFlickNotes +
                    ") (flick " + NumFlickNotes + "/longFlick " + NumLongFlickNotes + ", longFlickTotal "+ NumLongFlickNoteCount +
                    ") (slide " + NumSlideNotes + "/ slideTotal" + NumSlideNotesCount +
                    "), BPM = " + BeatsPerMinute +
                    ", errors = " + NumErrors;

            }
        }

    };

    /** SMF上のノート番号とDrumマップ番号の紐付け */

    public enum NOTE_NUM_MAPPING
    {
        TAP_NOTE1   = 60,
        FLICK_NOTE1 = 64,
        SLIDE_TURN_L1 = 67,
        SLIDE_BASE1 = 69,
        SLIDE_TURN_R1 = 71,

        
        TAP_NOTE2 = 72,
        FLICK_NOTE2 = 76,
        SLIDE_TURN_L2 = 79,
        SLIDE_BASE2 = 81,
        SLIDE_TURN_R2 = 83,


        TAP_NOTE3 = 84,
        FLICK_NOTE3 = 88,
        SLIDE_TURN_L3 = 91,
        SLIDE_BASE3 = 93,
        SLIDE_TURN_R3 = 95,

        TAP_NOTE4 = 96,
        FLICK_NOTE4 = 100,
        SLIDE_TURN_L4 = 103,
        SLIDE_BASE4 = 105,
        SLIDE_TURN_R4 = 107,

        DRUM_ROLL = 108,
        PERIOD_GREEN = 55,
        PERIOD_RED = 57,
        PERIOD_BLUE = 59,
        TEMPO_MAP = 48,
        PERIOD_FEVER = 53,
    }

    public static int CheckLineNum(int notenum)
    {
        switch (notenum)
        {
            case ((int)NOTE_NUM_MAPPING.PERIOD_GREEN):
                return 9;
            case ((int)NOTE_NUM_MAPPING.PERIOD_RED):
                return 10;
            case ((int)NOTE_NUM_MAPPING.PERIOD_BLUE):
                return 11;
            case ((int)NOTE_NUM_MAPPING.PERIOD_FEVER):
                return 8;

            case ((int)NOTE_NUM_MAPPING.SLIDE_TURN_L1):
            case ((int)NOTE_NUM_MAPPING.SLIDE_TURN_R1):
                return 4;
            case ((int)NOTE_NUM_MAPPING.SLIDE_TURN_L2):
            case ((int)NOTE_NUM_MAPPING.SLIDE_TURN_R2):
                return 5;

            case ((int)NOTE_NUM_MAPPING.SLIDE_TURN_L3):
            case ((int)NOTE_NUM_MAPPING.SLIDE_TURN_R3):
                return 6;
            case ((int)NOTE_NUM_MAPPING.SLIDE_TURN_L4):
            case ((int)NOTE_NUM_MAPPING.SLIDE_TURN_R4):
                return 7;
            // This range check runs only for numbers not matched above, so slide turns inside a
            // line's range have already been sent to slots 4–7.
            default:
                if (notenum <= LINE1_DOWNER)
                {
                    return 15;
                }
                if (notenum <= LINE1_UPPER)
                {
                    return 0;
                }
                if (notenum <= LINE2_UPPER)
                {
                    return 1;
                }

                if (notenum <= LINE3_UPPER)
                {
                    return 2;
                }
                if (notenum <= LINE4_UPPER)
                {
                    return 3;
                }

                return 15;
        }
    }

    
    /// <summary>
    /// CreateOtoTempo always receives the fixed frequency; the sampleRate argument only overwrites
    /// SampleRate afterwards.
    /// </summary>
    protected static OtoTempo _otoTempo(SetTempoEvent tempo, int sampleRate = FIXED_SEQUENCE_CLOCK_FREQUENCY)
    {
        /* the number of PPQN */
        OtoTempo otoBpm = OtoTempo.CreateOtoTempo(
            FIXED_SEQUENCE_CLOCK_FREQUENCY,
            tempo.ticksPerQuarterNote, tempo.microsecPerQuarterNote,
            tempo.timeSignatureNumerator, tempo.timeSignatureDenominator);
        otoBpm.SampleRate = sampleRate;

        return otoBpm;
    }

    /// <summary>
    /// Builds a measure:beat:tick position from the tempo. For example, if TicksPerBeat is 480 in
    /// 4/4, then ticksPerBar is 1920. Tick 2500 gives measure 2, measureTick 580, beatTick 100 and
    /// beat 2, shown as "2:2:100".
    /// </summary>
    protected static string _getErrorBaseString(SetTempoEvent tempo, int trackNum, int tick)
    {
        var otoBpm = _otoTempo(tempo);

        float ticksPerBar = (float)otoBpm.TicksPerBeat * tempo.timeSignatureNumerator;
        int measure = (int)(tick / (int)ticksPerBar) + 1;
        int measureTick = (int)tick % (int)ticksPerBar;

        float beat = (float)measureTick / otoBpm.TicksPerBeat;
        int beatTick = (int)measureTick % (int)otoBpm.TicksPerBeat;
        int beatI = (int)Mathf.Floor(beat) + 1;

        string posMBT = measure + ":" + beatI + ":" + beatTick;
        return
            "変換エラー: track = " + trackNum +
            ", position = " + posMBT + " (measure:beat:tick)" +
            ", tick = " + tick +
            ", PPQN = " + otoBpm.TicksPerQuarterNote +
            ", BPM = " + (float)otoBpm.BeatsPerMinute;
    }

    /// <summary>
    /// Only logs the message; callers add to the ref error string themselves.
    /// </summary>
    protected static void _conversionError(SetTempoEvent tempo, int trackNum, int tick, string message)
    {
        Debug.LogError(_getErrorBaseString(tempo, trackNum, tick) + ", detail: " + message);
    }

    /** 
     * Validate converted tracks and return them.
     * If this function detects an error, it clears
     * the sequence events of every track and returns them.
     */
    protected static List<EventTrack> _invalidateOnError(List<EventTrack> evTracks, ref string error, string error_tail = "\n")
    {

        // Errors found here are reported at the default tempo's position, because a track's own
        // tempo may be the thing that is invalid.
        SetTempoEvent defaultTempo = DefaultTempo();
        // At least five tracks are needed: the four playable ones plus the fifth.
        bool invalidNumTracks = evTracks.Count < FIXED_NUM_TRACKS+1;    // track 5 is temp

        bool containsErrorTrack = evTracks.Any((track) => track.NumErrors > 0);

        bool nonFixedTempoError = false;
        bool non480AlignedTicksPerQuarterNote = false;
        string errorJa;

        if (invalidNumTracks)
        {
            errorJa = "track(難易度)が" + evTracks.Count + "しかありません。" + (FIXED_NUM_TRACKS + 1) + "トラック設定してください。";
            _conversionError(defaultTempo, 0, 0, errorJa);
            error += errorJa + error_tail;
        }

        bool containsNullTrack = false;
        for (int t = 0; t < evTracks.Count; t++)
        {
            EventTrack track = evTracks[t];

            var sequence = track.Sequence;
            int trackNum = t + 1;
            
             // Only the first four tracks must contain counted notes. A fifth track that has only
             // period or tempo-map events has no counted notes and passes.
             if(track.NumTotalNotes < 1 && t < 4) 
            {
                var errorTrack = "track " + trackNum + " 各トラックに必ず♪が必要です";
                _conversionError(defaultTempo, trackNum, 0, errorTrack);
                containsNullTrack = true;
                error += errorTrack + error_tail;
            }
            // SmfToEventTracks gives every track the same tempo map, so this length is the number
            // of distinct ticks in the tempo map. Key 0 always exists, so a tempo or time
            // signature change at any later tick makes the length 2 and triggers this error.
            if (sequence.tempoMap.Length != 1)
            {
                nonFixedTempoError = true;
                foreach(SetTempoEvent valueT in sequence.tempoMap) {
                    Debug.Log("mSec/QuaterNote=" + valueT.microsecPerQuarterNote + ", ");
                }
                var errorTrack = "track " + trackNum + ": テンポ情報が複数存在します。1sequenceあたり1テンポ情報を入力をしてください";
                _conversionError(defaultTempo, trackNum, 0, errorTrack);
                error += errorTrack + error_tail;
            }
            else
            {
                var tempo = sequence.tempoMap[0];
                // For example, 960 passes and 720 fails (720 % 480 = 240).
                int ticModFor480 = tempo.ticksPerQuarterNote % 480;
                non480AlignedTicksPerQuarterNote = ticModFor480 != 0;
                if (non480AlignedTicksPerQuarterNote)
                {
                    var errorTrack = "Pulses per quarter note (PPQN)が480の倍数でなければなりません。";
                    _conversionError(tempo, trackNum, 0, errorTrack);
                    error += errorTrack + error_tail;
                }
            }
        }
        // NumErrors from per-note conversion is logged below but does not set this flag.
        bool dirty = invalidNumTracks || containsNullTrack || nonFixedTempoError || non480AlignedTicksPerQuarterNote;


        if (dirty)
        {
            // EventTrack is a struct, so each element is copied, its events are cleared, and the
            // copy is stored back in the list.
            for (int t = 0; t < evTracks.Count; t++)
            {
                EventTrack track = evTracks[t];
                track.Sequence.events = null;
                evTracks[t] = track;
            }
            Debug.Log("invalidNumTracks=" + invalidNumTracks);
            Debug.Log("containsErrorTrack=" + containsErrorTrack + "," + evTracks.Count);
            Debug.Log("containsNullTrack=" + containsNullTrack);
            Debug.Log("nonFixedTempoError=" + nonFixedTempoError);
            Debug.Log("non480AlignedTicksPerQuarterNote=" + non480AlignedTicksPerQuarterNote);
            _conversionError(defaultTempo, 0, 0,
                "sequence events in the OtoJsonContainer asset are suppressed due to the conversion error(s)");
        }

        return evTracks;
    }

    /// <summary>
    /// Picks an event type from the note number, with length checks against a 32nd note
    /// (ticksPerQuarterNote / 8). Any failed check makes the result INVALID, which SmfToEventTracks
    /// then counts as an error.
    /// </summary>
    protected static Event _noteToEvent(SetTempoEvent tempo, Note note, int ticksPerQuarterNote, int trackNum)
    {
        bool noteOnIsValid         =  (note.NoteOn     >= 0);
        bool noteOffIsValid        =  (note.NoteOff    >= 0);
        bool noteHasLength         =  (note.NoteOff    >= note.NoteOn);
        bool noteIsQuantized       =  false;
        bool noteNumIsMappedToEventType = false;

        bool noteIsTapLength = false;
        int noteLength        = (note.NoteOff - note.NoteOn);

        noteIsQuantized = true;

        // With 480 PPQN this is 60 ticks.
        int fourJumgeAccuracy = ticksPerQuarterNote / 8; // 32分
        int quantized = fourJumgeAccuracy;

        Event eventData = new Event();
        eventData.type = EVENT_TYPE.INVALID;
        eventData.lineNum = note.LineNumber;

        if (!noteOnIsValid)
        {
            _conversionError(tempo, trackNum, note.NoteOff, "noteのスタート位置が不正です (Line:" + trackNum + " note:(" + note.NoteOn + "~" + note.NoteOff + ") note番号=" + note.NoteNum);
        }
        if (!noteHasLength)
        {
            _conversionError(tempo, trackNum, note.NoteOn, "inverted Note On/Off");
        }

        // A tap needs a length of exactly one 32nd note. With 480 PPQN, a note from 960 to 1020
        // becomes a tap at 960, and 960 to 1200 becomes a sustained note.
        noteIsTapLength = noteLength == quantized;
        switch (note.NoteNum)
        {
            case ((int)NOTE_NUM_MAPPING.TAP_NOTE1):
            case (int)NOTE_NUM_MAPPING.TAP_NOTE2:
            case (int)NOTE_NUM_MAPPING.TAP_NOTE3:
            case (int)NOTE_NUM_MAPPING.TAP_NOTE4:
                if (noteIsTapLength)
                {
                    eventData.type = EVENT_TYPE.TAP_NOTE;
                    eventData.spans.from = note.NoteOn;
                    eventData.spans.to = note.NoteOn;
                    noteNumIsMappedToEventType = true;

                }
                else if (noteLength >= fourJumgeAccuracy)
                {
                    eventData.type = EVENT_TYPE.SUSTAINED_NOTE;
                    eventData.spans.from = note.NoteOn;
                    eventData.spans.to = note.NoteOff;
                    noteNumIsMappedToEventType = true;
                }
                else
                {
                    Debug.LogError("noteLen Error Len=" + noteLength + ", need:" + fourJumgeAccuracy);
                    _conversionError(tempo, trackNum, note.NoteOn, "invalid long note length = " + noteLength);
                }
                break;

            case (int)NOTE_NUM_MAPPING.FLICK_NOTE1:
            case (int)NOTE_NUM_MAPPING.FLICK_NOTE2:
            case (int)NOTE_NUM_MAPPING.FLICK_NOTE3:
            case (int)NOTE_NUM_MAPPING.FLICK_NOTE4:
                if (noteIsTapLength)
                {
                    eventData.type = EVENT_TYPE.FLICK_NOTE_A;
                    eventData.spans.from = note.NoteOn;
                    eventData.spans.to = note.NoteOn;
                    noteNumIsMappedToEventType = true;
                }
                else if (noteLength >= fourJumgeAccuracy)
                {
                    eventData.type = EVENT_TYPE.SUSTAINED_FLICK;
                    eventData.spans.from = note.NoteOn;
                    eventData.spans.to = note.NoteOff;
                    noteNumIsMappedToEventType = true;
                }
                else
                {
                    Debug.LogError("noteLen Error Len=" + noteLength + ", need:" + fourJumgeAccuracy);
                    _conversionError(tempo, trackNum, note.NoteOn, "invalid long note length = " + noteLength);
                }
                break;

            case (int)NOTE_NUM_MAPPING.SLIDE_BASE1:
            case (int)NOTE_NUM_MAPPING.SLIDE_BASE2:
            case (int)NOTE_NUM_MAPPING.SLIDE_BASE3:
            case (int)NOTE_NUM_MAPPING.SLIDE_BASE4:
                // A slide base has no tap form, so a slide exactly 60 ticks long is still accepted
                // here.
                if (noteLength >= fourJumgeAccuracy)
                {
                    eventData.type = EVENT_TYPE.SLIDE;
                    eventData.spans.from = note.NoteOn;
                    eventData.spans.to = note.NoteOff;
                    noteNumIsMappedToEventType = true;
                }
                else
                {
                    Debug.LogError("noteLen Error Len=" + noteLength + ", need:" + fourJumgeAccuracy);
                    _conversionError(tempo, trackNum, note.NoteOn, "invalid long note length = " + noteLength);
                }
                break;
            case (int)NOTE_NUM_MAPPING.SLIDE_TURN_L1:
            case (int)NOTE_NUM_MAPPING.SLIDE_TURN_L2:
            case (int)NOTE_NUM_MAPPING.SLIDE_TURN_L3:
            case (int)NOTE_NUM_MAPPING.SLIDE_TURN_L4:
                eventData.type = EVENT_TYPE.SLIDE_LEFT;
                eventData.spans.from = note.NoteOn;
                eventData.spans.to = note.NoteOn;
                eventData.lineNum = note.LineNumber - 4;
                noteNumIsMappedToEventType = true;

                //noteLengthを使用しないので、エラーチェックはしない
                break;
            case (int)NOTE_NUM_MAPPING.SLIDE_TURN_R1:
            case (int)NOTE_NUM_MAPPING.SLIDE_TURN_R2:
            case (int)NOTE_NUM_MAPPING.SLIDE_TURN_R3:
            case (int)NOTE_NUM_MAPPING.SLIDE_TURN_R4:
                eventData.type = EVENT_TYPE.SLIDE_RIGHT;
                eventData.spans.from = note.NoteOn;
                eventData.spans.to = note.NoteOn;
                eventData.lineNum = note.LineNumber - 4;
                noteNumIsMappedToEventType = true;

                //noteLengthを使用しないので、エラーチェックはしない
                break;

            // Period markers keep the full on-to-off span, with no length check.
            case (int)NOTE_NUM_MAPPING.PERIOD_RED:
                eventData.type = EVENT_TYPE.ATTRIBUTE_RED;
                eventData.spans.from = note.NoteOn;
                eventData.spans.to = note.NoteOff;
                noteNumIsMappedToEventType = true;
                break;
            case (int)NOTE_NUM_MAPPING.PERIOD_BLUE:
                eventData.type = EVENT_TYPE.ATTRIBUTE_BLUE;
                eventData.spans.from = note.NoteOn;
                eventData.spans.to = note.NoteOff;
                noteNumIsMappedToEventType = true;
                break;
            case (int)NOTE_NUM_MAPPING.PERIOD_GREEN:
                eventData.type = EVENT_TYPE.ATTRIBUTE_GREEN;
                eventData.spans.from = note.NoteOn;
                eventData.spans.to = note.NoteOff;
                noteNumIsMappedToEventType = true;
                break;
            case (int)NOTE_NUM_MAPPING.PERIOD_FEVER:
                eventData.type = EVENT_TYPE.PERIOD_FEVER;
                eventData.spans.from = note.NoteOn;
                eventData.spans.to = note.NoteOff;
                noteNumIsMappedToEventType = true;
                break;
            case (int)NOTE_NUM_MAPPING.DRUM_ROLL:
                eventData.type = EVENT_TYPE.DRUM;
                eventData.spans.from = note.NoteOn;
                eventData.spans.to = note.NoteOff;
                noteNumIsMappedToEventType = true;
                break;
            // Tempo-map markers are stored as a single point at note-on.
            case (int)NOTE_NUM_MAPPING.TEMPO_MAP:
                eventData.type = EVENT_TYPE.TEMPO_MAPPING;
                eventData.spans.from = note.NoteOn;
                eventData.spans.to = note.NoteOn;
                noteNumIsMappedToEventType = true;
                break;
            default:
                Debug.LogError("AnyType" + trackNum + ":" + (NOTE_NUM_MAPPING)note.NoteNum + "," + note.LineNumber + ":" + note.NoteOn + "-" + note.NoteOff);
                break;
        }

        // This final check overrides any type chosen above, so an unmapped note or an invalid
        // note-on or note-off always comes back INVALID.
        if(!noteOnIsValid || !noteOffIsValid || !noteHasLength || !noteIsQuantized || !noteNumIsMappedToEventType)
        {
            Debug.LogWarning(
                     "INVALID:" +
                "\n noteOnIsValid="      + noteOnIsValid +
                "\n noteOffIsValid="     + noteOffIsValid +
                "\n noteHasLength="      + noteHasLength +
                "\n noteIsQuantized="    + noteIsQuantized +
                "\n noteNumIsMappedToEventType=" + noteNumIsMappedToEventType
                );
            eventData.type = EVENT_TYPE.INVALID;
        }
        return eventData;
    }

    public static SetTempoEvent DefaultTempo()
    {
        /* http://midi.teragonaudio.com/tech/midifile/bpm.htm より
         * BPM = 60 / tempo * 1000000
         */
        SetTempoEvent defaultTempo = new SetTempoEvent();
        // This is the seed entry at key 0 of the tempo map; a header chunk later replaces its
        // ticksPerQuarterNote.
        defaultTempo.type = EVENT_TYPE.SET_TEMPO;
        defaultTempo.spans.from = 0;
        defaultTempo.spans.to = 0;
        defaultTempo.timeSignatureNumerator = 4;
        defaultTempo.timeSignatureDenominator = 4;

        // this is also the hardcoded resolution controlling convertion to event
        defaultTempo.ticksPerQuarterNote = 480;
        // By the formula above, 1000000 µs per quarter note is 60 BPM.
        defaultTempo.microsecPerQuarterNote = 1000000;
        return defaultTempo;
    }

    /** SMF => EventTrack */
    public static List<EventTrack> SmfToEventTracks(byte[] smfData, ref string error)
    {
        // Separates messages in the returned error string.
        string error_tail = "\n\n";
        var chunks = JalneRel.SmfReader.Read(smfData);
        Validators.Register();

        var tracks = new List<EventTrack>();
        // Keyed by absolute tick, so Values come out in tick order. The key persists across
        // chunks, so tempo events from all tracks share one map.
        var tempoMapTmp = new SortedDictionary<uint, SetTempoEvent>();

        uint tempoMapKey = 0;

        SetTempoEvent defaultTempo = DefaultTempo();
        tempoMapTmp[tempoMapKey] = defaultTempo;

        int chunk_index = 0;
        int trackIndex = 0;
        Debug.Log("Chunk_Length:"+chunks.Count);
        foreach (var chunk in chunks)
        {
            // MIDI delta times are relative within one track, so the absolute tick restarts at
            // each chunk.
            uint currentTick = 0;

            if (chunk is OtoMidi.HeaderChunk)
            {
                Debug.Log("HEADER");
                var headerChunk = (OtoMidi.HeaderChunk)chunk;
                // Later tempo entries are copied from the current entry, so they inherit this
                // division only if the header comes before them.
                var t = tempoMapTmp[0];
                t.ticksPerQuarterNote = headerChunk.Division;
                tempoMapTmp[0] = t;
            }
            else if (chunk is OtoMidi.TrackChunk)
            {
                var trackChunk = (OtoMidi.TrackChunk)chunk;

                List<Event> events = new List<Event>();
                var evTrack = new EventTrack();
                var linelist = new List<int>();
                // If the first track chunk held only an end-of-sequence event, numbering shifts
                // down by one. The next chunk (trackIndex 1) is then reported as track 1, matching
                // the later RemoveAt(0).
                int OffsetTrackNum = 0;
                if(tracks.Count > 0)
                {
                    if (tracks[0].Sequence.events.Length == 1)
                    {
                        if (tracks[0].Sequence.events[0].type == EVENT_TYPE.END_OF_SEQUENCE)
                        {
                            OffsetTrackNum = 1;
                        }
                    }
                }
                int trackNum = trackIndex + 1- OffsetTrackNum;
                Debug.Log("Track" + trackNum + "_" + OffsetTrackNum);

                // 16 slots, matching the 0–15 range that CheckLineNum returns; each slot holds at
                // most one open note.
                int maxLines = 16;
                Note[] trackNotes = new Note[maxLines];

                Note firstPressedNote = Note.Invalid;
                for (int ln = 0; ln < maxLines; ln++)
                {
                    trackNotes[ln] = Note.Invalid;
                }

                foreach (var midiEvent in trackChunk.Events)
                {
                    var message = midiEvent.Message;


                    currentTick += midiEvent.DeltaTime;

                    if (message is OtoMidi.SetTempoMetaEvent)
                    {
                        var setTempo = (OtoMidi.SetTempoMetaEvent)message;

                        // tempo map entry for from timestamp
                        var mapEntry = tempoMapTmp[tempoMapKey];
                        mapEntry.spans.from = (int)currentTick;
                        mapEntry.spans.to = (int)currentTick;
                        mapEntry.microsecPerQuarterNote = setTempo.MicrosecPerQuarterNote;
                        // The 32nd-note unit in _noteToEvent is PPQN / 8, which needs this
                        // divisibility to be exact.
                        uint ptQn_mod_8 = ((uint)mapEntry.ticksPerQuarterNote % 8);
                        if (ptQn_mod_8 != 0)
                        {
                            error += "Pulses per quarter note (PPQN)が8の倍数でなければなりません。" + error_tail;
                            evTrack.NumErrors++;
                        }

                        tempoMapKey = currentTick;
                        tempoMapTmp[tempoMapKey] = mapEntry;
                    }
                    else if (message is OtoMidi.TimeSignatureMetaEvent)
                    {
                        var timeSig = (OtoMidi.TimeSignatureMetaEvent)message;
                        var mapEntry = tempoMapTmp[tempoMapKey];
                        mapEntry.spans.from = (int)currentTick;
                        mapEntry.spans.to = (int)currentTick;
                        mapEntry.timeSignatureNumerator = timeSig.Numerator;
                        mapEntry.timeSignatureDenominator = timeSig.HumanReadableDenominator;

                        tempoMapKey = currentTick;
                        tempoMapTmp[tempoMapKey] = mapEntry;
                    }
                    else if (message is OtoMidi.NoteMessage)
                    {
                        var note = (OtoMidi.NoteMessage)message;
                        // The entry is taken before any change to the map, so the note is judged
                        // with the tempo in effect at this tick.
                        var tempoEntry = tempoMapTmp[tempoMapKey];

                        int tNotenum = CheckLineNum(note.NoteNum);
                        var currentNote = trackNotes[tNotenum];
                        currentNote.LineNumber = tNotenum;
                        // Channel holds the line slot, not the MIDI channel.
                        currentNote.Channel = tNotenum;
                        currentNote.NoteNum = note.NoteNum;
                        currentNote.Velocity = note.Velocity;

                        if (!linelist.Contains(currentNote.LineNumber))
                        {
                            linelist.Add(currentNote.LineNumber);
                        }
                        if (trackIndex == 4)
                        {
                            Debug.Log("line:"+ tNotenum + "typed:" + note.NoteNum + "," + currentTick);
                        }
                        // A note-on with velocity 0 is treated as a note-off, as is usual in MIDI
                        // files.
                        bool noteVelocityIsZero =
                            (message is OtoMidi.NoteOnMessage) && (note.Velocity == 0);
                        if ((message is OtoMidi.NoteOffMessage) ||
                            noteVelocityIsZero)
                        {
                            var tempoMap = tempoMapTmp[tempoMapKey];
                            currentNote.NoteOff = (int)currentTick;
                            evTrack.ticksPerQuarter = tempoMap.ticksPerQuarterNote;
                            // The note's type and length are checked here, and the result decides
                            // which counter below goes up.
                            var evln = _noteToEvent(tempoEntry, currentNote, tempoMap.ticksPerQuarterNote, trackNum);

                            events.Add(evln);

                            switch (evln.type)
                            {
                                case EVENT_TYPE.TAP_NOTE:
                                    evTrack.NumTapNotes++;
                                    break;
                                case EVENT_TYPE.FLICK_NOTE_A:
                                    evTrack.NumFlickNotes++;
                                    break;
                                case EVENT_TYPE.SUSTAINED_FLICK:
                                    evTrack.NumLongFlickNotes++;
                                    // Long flicks, long notes and full slides each count as two
                                    // parts, a start and an end.
                                    evTrack.NumLongFlickNoteCount += 2;
                                    break;
                                case EVENT_TYPE.SUSTAINED_NOTE:
                                    evTrack.NumSustainedNotes++;
                                    evTrack.NumSustainedNoteCount += 2;
                                    break;
                                case EVENT_TYPE.ATTRIBUTE_RED:
                                case EVENT_TYPE.ATTRIBUTE_BLUE:
                                case EVENT_TYPE.ATTRIBUTE_GREEN:
                                case EVENT_TYPE.PERIOD_FEVER:
                                case EVENT_TYPE.TEMPO_MAPPING:
                                     // Period and tempo-map events go into the sequence without
                                     // changing any counter, so they do not count toward
                                     // NumTotalNotes.
                                     Debug.Log("seqence5:"+ evln.type + "(" + evln.spans.from+"-"+ evln.spans.to+")");

                                    break;

                                    /* note: we consider SLIDE as two half SLIDEs */
                                case EVENT_TYPE.SLIDE:
                                    evTrack.NumSlideNotes++;
                                    evTrack.NumSlideNotesCount += 2;
                                    break;
                                case EVENT_TYPE.SLIDE_LEFT:
                                case EVENT_TYPE.SLIDE_RIGHT:
                                    // Each slide turn counts as half of a slide.
                                    evTrack.NumSlideNotesCount += 1;
                                    break;
                                case EVENT_TYPE.INVALID:
                                    {
                                        error += currentNote.Channel+"定義されていない音階が使用されている可能性があります。(ノート番号:" + currentNote.NoteNum +  ",  位置:" + currentNote.NoteOn +"-"
                                            + currentNote.NoteOff  +")" + error_tail;
                                       evTrack.NumErrors++;
                                    }
                                    break;
                            }
                            // Clears the slot so the next note-on on this line starts fresh.
                            currentNote = Note.Invalid;
                            firstPressedNote = Note.Invalid;
                        }
                        else if (message is OtoMidi.NoteOnMessage)
                        {
                            /*複数ラインを押してる時はこのifに入る */
                            if (firstPressedNote.NoteOn != -1 &&
                                firstPressedNote.Channel != currentNote.Channel)
                            {
                                currentNote.NoteOn = (int)currentTick;
                                firstPressedNote = currentNote;
                            }
                            else
                            {
                                currentNote.NoteOn = (int)currentTick;
                                firstPressedNote = currentNote;
                            }

                        }
                        // Notes are structs, so the changed copy has to be written back into its
                        // slot.
                        trackNotes[tNotenum] = currentNote;
                    }
                    else if (message is OtoMidi.ProgramChangeMessage)
                    {

                    }
                    else if (message is OtoMidi.EndOfTrackMetaEvent)
                    {
                        Event ev;
                        ev = new Event();
                        ev.type = EVENT_TYPE.END_OF_SEQUENCE;
                        ev.spans.from = (int)currentTick;
                        ev.spans.to = (int)currentTick;
                        events.Add(ev);
                    }


                }

                Debug.Log("MaxLine:" + linelist.Count);
                // Checks the slot indices 0 to count-1 against the lines used. For example, with
                // lines {0, 1, 4} in use, the count is 3 and c = 2 gets a warning.
                for (int c = 0; c < linelist.Count; c++)
                {
                    bool zeroIndex = false;
                    foreach(int valueL in linelist)
                    {
                        if(c == valueL) {
                            zeroIndex = true;
                        }
                    }
                    if (!zeroIndex)
                    {
                        UnityEngine.Debug.LogWarning("Track" + trackIndex + ":ライン" + (int)c + "が空です。");
                    }
                }

                evTrack.Sequence.clockFrequency = FIXED_SEQUENCE_CLOCK_FREQUENCY;
                evTrack.Sequence.clockOffset = FIXED_SEQUENCE_CLOCK_OFFSET;
                evTrack.Sequence.events = events.ToArray();

                // The BPM comes from the newest tempo entry seen so far across all chunks read,
                // not from the first tempo in this track.
                SetTempoEvent tempoProgression = tempoMapTmp[tempoMapKey];
                OtoTempo otoBpm = OtoTempo.CreateOtoTempo(
                    FIXED_SEQUENCE_CLOCK_FREQUENCY,
                    tempoProgression.ticksPerQuarterNote,
                    tempoProgression.microsecPerQuarterNote,
                    tempoProgression.timeSignatureNumerator,
                    tempoProgression.timeSignatureDenominator
                );
                otoBpm.SampleRate = evTrack.Sequence.clockFrequency;
                evTrack.BeatsPerMinute = (float)otoBpm.BeatsPerMinute;
                tracks.Add(evTrack);
                // Only track chunks advance this index, so header or unknown chunks do not shift
                // track numbers.
                trackIndex++;

            }
            else
            {
                Debug.Log("DummyTempo");
                // The unknown chunk is skipped, and conversion continues with the remaining
                // chunks.
                error += "予期せぬChunk情報が入力されました。 Broken SMF file. chunk index = " + chunk_index + error_tail;
            }

            chunk_index += 1;
        }
        // Drops a leading track that held only an end-of-sequence event, so the first track left
        // is the first one with content.
        if (tracks.Count > 0)
        {
            if (tracks[0].Sequence.events.Length == 1)
            {
                if (tracks[0].Sequence.events[0].type == EVENT_TYPE.END_OF_SEQUENCE)
                {
                    tracks.RemoveAt(0);
                }
            }
        }
        // One array holds all tempo entries in tick order, and every track refers to that same
        // array.
        SetTempoEvent[] tempoMapValues = tempoMapTmp.Values.ToArray();
        for(int i=0;i<tracks.Count;i++) {
            EventTrack track = tracks[i];
            track.Sequence.tempoMap = tempoMapValues;
            tracks[i] = track;
        }

        // May clear every track's events; the list is returned either way, and any problems are
        // reported through error.
        tracks = _invalidateOnError(tracks, ref error, error_tail);

        return tracks;
    }
}
