/*
 * Converts a Standard MIDI File into per-track rhythm-game event sequences. SmfToEventTracks reads
 * the chunks, takes the tick resolution from the header, and walks each track's messages while
 * adding up delta times into absolute ticks. Tempo and time-signature meta events update a
 * tick-keyed tempo map shared by all tracks, and each note-on/note-off pair in a lane is closed
 * into an Event by _noteToEvent, which checks grid alignment, length and note number. After all
 * chunks, a leading track holding only an end marker is dropped, every track gets the same tempo
 * array, and _invalidateOnError clears all events if any file-level rule fails. Problems are
 * reported through _conversionError as Unity error logs with a measure:beat:tick position.
 */
using System.Collections.Generic;
using OtoMidi;
using JalneRel;
using OtoEventData;
using System;
using System.Linq;
using UnityEngine;
using Event = OtoEventData.Event;

public class OtoMidi3Converter
{
    /// <summary>
    /// Pending note for one lane, built from a note-on and a later note-off; a NoteOn of INVALID
    /// marks a lane slot with no open note.
    /// </summary>
    public struct Note
    {
        /// <summary>
        /// Sentinel for unset fields; NoteOn == -1 is what the converter tests to decide whether a
        /// lane is free.
        /// </summary>
        public const int INVALID = -1;
        
        public int LineNumber;
        /// <summary>
        /// Holds the lane index rather than the MIDI channel; SmfToEventTracks assigns the lane
        /// here and compares it when a note-on arrives.
        /// </summary>
        public int Channel;
        public int NoteOn;
        public int NoteOff;
        public int NoteNum;
        public int Velocity;
        public int ProgramNum;

        /// <summary>
        /// Fresh empty slot: every field except LineNumber is -1, while LineNumber stays 0 until
        /// the slot is used.
        /// </summary>
        public static Note Invalid
        {
            get
            {
                return new Note() 
                {
                    Channel = INVALID, 
                    NoteOn = INVALID, 
                    NoteOff = INVALID, 
                    NoteNum = INVALID, 
                    Velocity = INVALID,
                    ProgramNum = INVALID,
                };
            }
        }

        public override string ToString ()
        {
            return "{" 
                + "Channel = " + Channel
                + ", NoteOn = " + NoteOn
                + ", NoteOff = " + NoteOff
                + ", NoteNum = " + NoteNum
                + ", Velocity = " + Velocity
                + ", ProgramNum = " + ProgramNum
                + "}";
        }
    }

    /// <summary>
    /// Result for one MIDI track chunk: the converted sequence plus tallies filled as notes are
    /// closed, which _invalidateOnError reads.
    /// </summary>
    public struct EventTrack
    {
        public EventSequence Sequence;
        public int NumErrors;
        /// <summary>
        /// Counts tap, sustained and drumroll notes; flick notes go only into NumFlickNotes, so a
        /// track of flicks alone counts as having no notes.
        /// </summary>
        public int NumTotalNotes { get { return NumTapNotes + NumSustainedNotes + NumDrumrollNotes; } }
        public float BeatsPerMinute;
        public string fileName;
        public int NumTapNotes;
        public int NumSustainedNotes;
        /// <summary>
        /// Long-note weight: for each sustained note, its length in quarter notes rounded up, plus
        /// 2.
        /// </summary>
        public int NumSustainedNoteCount;
        public int NumDrumrollNotes;
        public int NumFlickNotes;
        /// <summary>
        /// Resolution in effect at the most recent note-off in this track.
        /// </summary>
        public int ticksPerQuarter;

        /// <summary>
        /// Zeroes the counters and the file name; Sequence and ticksPerQuarter are left as they
        /// are.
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
        }

        public string DataComment
        {
            get
            {
                var longNoteCount = NumSustainedNoteCount;
                // This total is taps plus the long-note weight, not NumTotalNotes, so the two
                // differ once sustained notes are present.
                int cnt = NumTapNotes + longNoteCount;
                return "fileName =" + fileName + ", total notes = " + cnt + ", ticPer = " + ticksPerQuarter + " (tap " +
                       NumTapNotes + "/long " + NumSustainedNotes + ", longTotal" + longNoteCount + "/flick " + NumFlickNotes + "), BPM = " +
                       BeatsPerMinute + ", errors = " + NumErrors;
            }
        }
    }

    /// <summary>
    /// Clock rate written into every sequence and passed to OtoTempo as both clock frequency and
    /// sample rate.
    /// </summary>
    public const int FIXED_SEQUENCE_CLOCK_FREQUENCY = 48000;
    public const int FIXED_SEQUENCE_CLOCK_OFFSET = 0;
    /// <summary>
    /// _invalidateOnError rejects the whole file unless exactly this many note tracks remain.
    /// </summary>
    public const int FIXED_NUM_TRACKS = 4;

    /// <summary>
    /// Each lane occupies its own octave starting at 60: tap at the base, up-flick +2, down-flick
    /// +4, sustained +7, e.g. lane 2 is 72/74/76/79.
    /// </summary>
    public enum NOTE_NUM_MAPPING : int
    {
        TAP_NOTE1 = 60, SUSTAINED_NOTE1 = 67, FLICK_U_NOTE1 = 62, FLICK_D_NOTE1 = 64,
        TAP_NOTE2 = 72, SUSTAINED_NOTE2 = 79, FLICK_U_NOTE2 = 74, FLICK_D_NOTE2 = 76,
        TAP_NOTE3 = 84, SUSTAINED_NOTE3 = 91, FLICK_U_NOTE3 = 86, FLICK_D_NOTE3 = 88,
        TAP_NOTE4 = 96, SUSTAINED_NOTE4 = 103, FLICK_U_NOTE4 = 98, FLICK_D_NOTE4 = 100,
        DRUMROLL_NOTE = 1001
    };

    /// <summary>
    /// Inclusive upper note numbers per lane, equal to each lane's sustained note; CheckLineNum
    /// compares against them in order.
    /// </summary>
    private const int LINE1_UPPER = 67;
    private const int LINE2_UPPER = 79;
    private const int LINE3_UPPER = 91;
    private const int LINE4_UPPER = 103;

    /// <summary>
    /// Checks the index of the line.
    /// </summary>
    /// <returns>The line number.</returns>
    /// <param name="notenum">Notenum.</param>
    public static int CheckLineNum(int notenum)
    {
        // Anything at or below 67, including notes under 60, is lane 0, and anything above 91 is
        // lane 3, e.g. 70 gives 1 and 127 gives 3.
        if (notenum <= LINE1_UPPER)
        {
            return 0;
        } 
        else if (notenum <= LINE2_UPPER)
        {
            return 1;
        } 
        else if (notenum <= LINE3_UPPER)
        {
            return 2;
        } 
        else 
        {
            return 3;
        }
    }
    
    /// <summary>
    /// The OtoTempo is built at the fixed clock frequency and only afterwards given the requested
    /// sample rate.
    /// </summary>
    protected static OtoTempo _otoTempo(SetTempoEvent tempo, int sampleRate = FIXED_SEQUENCE_CLOCK_FREQUENCY) 
    {
        OtoTempo otoTempo = OtoTempo.CreateOtoTempo(
            FIXED_SEQUENCE_CLOCK_FREQUENCY,
            tempo.ticksPerQuarterNote, tempo.microsecPerQuarterNote,
            tempo.timeSignatureNumerator, tempo.timeSignatureDenominator);
        otoTempo.SampleRate = sampleRate;
        return otoTempo;
    }

    /// <summary>
    /// Logs an error whose position is converted from absolute ticks to measure:beat:tick using the
    /// tempo's ticks per beat and numerator.
    /// </summary>
    protected static void _conversionError(SetTempoEvent tempo, int trackNum, int tick, string message)
    {
        var otoTempo = _otoTempo(tempo, OtoMidi3Converter.FIXED_SEQUENCE_CLOCK_FREQUENCY);
        float tpb = (float)otoTempo.TicksPerBeat; // conversion from integral value
        float tpm = tpb * tempo.timeSignatureNumerator; // ticks per measure
        // measure representation = 1-origin, beat=0-origin (metronome)
        int m = (int)(tick / (int)tpm) + 1; 
        int restTick = tick % (int)tpm;
        // fractional beat = 0-origin
        float beat = restTick / (float)otoTempo.TicksPerBeat;
        // Continuing the example: t = 580 % 480 = 100 and b = floor(580 / 480) + 1 = 2, so the
        // position reads 2:2:100.
        int t = restTick % (int)otoTempo.TicksPerBeat;
        int b = (int)Math.Floor(beat) + 1; // 1-origin beat representation
        string mbt = m + ":" + b + ":" + t;
        Debug.LogError("Yubifu Conversion Error: track = " + trackNum + 
            ", position = " + mbt + " (measure:beat:tick)" + // * beat origin = 0 or 1 is not certain *
            ", tick = " + tick + 
            ", PPQN = " + otoTempo.TicksPerQuarterNote +
            ", time signature = " + tempo.timeSignatureNumerator + "/" + tempo.timeSignatureDenominator + 
            ", BPM = " + (float)otoTempo.BeatsPerMinute +
            ", detail: " + message);
    }

    /// <summary>
    /// Checks whole-file rules after all tracks are built and, if any fails, nulls every track's
    /// events but still returns the tracks, so callers keep the tallies but get no playable data.
    /// </summary>
    protected static List<EventTrack> _invalidateOnError(List<EventTrack> evTracks)
    {
        // Default tempo only formats log positions for errors that have no meaningful tick.
        SetTempoEvent dummyTempo = DefaultTempo();
        bool invalidNumTracks = evTracks.Count != FIXED_NUM_TRACKS;
        bool containsErrorTrack = evTracks.Any(track => track.NumErrors > 0);
        bool containsNullTrack = false;
        bool nonFixedTempoError = false;
        bool non480AlignedTicksPerQuarterNote = false;
        if (invalidNumTracks) { _conversionError(dummyTempo, 0, 0, "Number of tracks = " + evTracks.Count + ". Please fix the SMF file to have exactly " + FIXED_NUM_TRACKS + " tracks."); }

        for (int i = 0; i < evTracks.Count; ++i)
        {
            var track = evTracks[i];
            var seq = track.Sequence;
            int trackNum = i + 1;

            if (track.NumTotalNotes < 1)
            {
                _conversionError(dummyTempo, trackNum, 0, "track " + trackNum + " contains no notes");
                containsNullTrack = true;
            }
            
            // All tracks share one tempo array, so this gives the same answer for every track; it
            // fails as soon as any tempo or time-signature event sits at a nonzero tick, since
            // that adds a second key to the map.
            if (seq.tempoMap.Length != 1)
            {
                nonFixedTempoError = true;
                _conversionError(dummyTempo, trackNum, 0, "track " + trackNum + " has non-fixed tempo. Please use single tempo for whole sequence.");
            }
            else
            {
                var tempo = seq.tempoMap[0];
                // Resolution must be a whole multiple of 480, e.g. 960 passes and 96 fails.
                int rem = tempo.ticksPerQuarterNote % 480;
                non480AlignedTicksPerQuarterNote = rem != 0;
                if (non480AlignedTicksPerQuarterNote) { _conversionError(tempo, trackNum, 0, "track " + trackNum + " has non-480-aligned ticks per quarter note " + tempo.ticksPerQuarterNote + ". Please specify multiple of 480 as the ticks resolution."); }
            }
        }

        bool containsError = 
                invalidNumTracks
                || containsErrorTrack
                || containsNullTrack 
                || nonFixedTempoError || non480AlignedTicksPerQuarterNote;
        if (containsError) 
        {
            // EventTrack is a struct, so each modified copy has to be written back into the list.
            for(int i = 0; i < evTracks.Count; i++) 
            { 
                var track = evTracks[i];
                track.Sequence.events = null;
                evTracks[i] = track;
            }
            Debug.Log("invalidNumTracks=" + invalidNumTracks);
            Debug.Log("containsErrorTrack=" + containsErrorTrack);
            Debug.Log("containsNullTrack=" + containsNullTrack);
            Debug.Log("nonFixedTempoError=" + nonFixedTempoError);
            Debug.Log("non480AlignedTicksPerQuarterNote=" + non480AlignedTicksPerQuarterNote);
            _conversionError(dummyTempo, 0, 0, "sequence events in the OtoJsonContainer asset are suppressed due to the conversion error(s)");
        }

        return evTracks;
    }

    /// <summary>
    /// Turns one closed note into an Event. Each check runs and logs on its own, and the event
    /// keeps its type only if on/off ticks, ordering, grid alignment, length and note number all
    /// pass; otherwise it returns INVALID with the lane number still set.
    /// </summary>
    protected static Event _noteToEvent(SetTempoEvent tempo, Note note, int ticksPerQuarterNote, int trackNum)
    {
        bool noteOnValid = note.NoteOn >= 0;
        bool noteOffValid = note.NoteOff >= 0;
        bool noteOnOffValid = note.NoteOff >= note.NoteOn;

        var t_flickLevelValid = false;
        var typeValid = false;
        bool quantizationValid = false;

        int noteLength = note.NoteOff - note.NoteOn;
        // Grid unit is the quarter-note resolution divided by 24, e.g. 480 gives 20 ticks, so both
        // note-on and note-off ticks must be multiples of 20.
        uint timeSignature32th = (uint)tempo.ticksPerQuarterNote / (uint)24;
        uint timeSignature16th = (uint)tempo.ticksPerQuarterNote % (uint)8;
        
        uint noteOnRem = (uint)note.NoteOn % timeSignature32th;
        uint noteOffRem = (uint)note.NoteOff % timeSignature32th;
        string message = "note is not quantized to 32th note. length = " + noteLength + ", note = " + note;
        // Only the first misaligned end is reported; a -1 tick skips its own check because its
        // valid flag is false.
        if (noteOnValid && noteOnRem != 0) 
        {
            _conversionError(tempo, trackNum, note.NoteOn, message);
        }
        else if (noteOffValid && noteOffRem != 0) 
        {
            _conversionError(tempo, trackNum, note.NoteOff, message);
        }
        else 
        {
            quantizationValid = true;
        }

        if (!noteOnValid) 
        {
            _conversionError(tempo, trackNum, note.NoteOff, "Note Off without Note On detected");
        }
        if (!noteOnOffValid) 
        {
            _conversionError(tempo, trackNum, note.NoteOn, "inverted Note On/Off");
        }

        // With 480 ticks per quarter, tap and flick notes must last exactly 60 ticks and sustained
        // notes at least 360.
        int tapNoteThreshold = (int)(ticksPerQuarterNote / 8);
        int longNoteThreshold = (int)(ticksPerQuarterNote * 3 / 4);

        Event retval = default(Event);
        retval.type = EVENT_TYPE.INVALID;
        retval.lineNum = note.LineNumber;

        // Type comes from the note number stored at note-off, which is the off message's number.
        switch ((NOTE_NUM_MAPPING)note.NoteNum)
        {
            case NOTE_NUM_MAPPING.TAP_NOTE1:
            case NOTE_NUM_MAPPING.FLICK_U_NOTE1:
            case NOTE_NUM_MAPPING.FLICK_D_NOTE1:
            case NOTE_NUM_MAPPING.TAP_NOTE2:
            case NOTE_NUM_MAPPING.FLICK_U_NOTE2:
            case NOTE_NUM_MAPPING.FLICK_D_NOTE2:
            case NOTE_NUM_MAPPING.TAP_NOTE3:
            case NOTE_NUM_MAPPING.FLICK_U_NOTE3:
            case NOTE_NUM_MAPPING.FLICK_D_NOTE3:
            case NOTE_NUM_MAPPING.TAP_NOTE4:
            case NOTE_NUM_MAPPING.FLICK_U_NOTE4:
            case NOTE_NUM_MAPPING.FLICK_D_NOTE4:
            {
                // Tap-family length must equal the threshold exactly, neither shorter nor longer.
                t_flickLevelValid = noteLength == tapNoteThreshold;
                if(t_flickLevelValid == true)
                {
                    // Tap numbers give TAP_NOTE, and both flick groups give FLICK_NOTE_A.
                    switch ((NOTE_NUM_MAPPING)note.NoteNum )
                    {
                        case NOTE_NUM_MAPPING.TAP_NOTE1:
                        case NOTE_NUM_MAPPING.TAP_NOTE2:
                        case NOTE_NUM_MAPPING.TAP_NOTE3:
                        case NOTE_NUM_MAPPING.TAP_NOTE4:
                            retval.type = EVENT_TYPE.TAP_NOTE;
                            break;
                        case NOTE_NUM_MAPPING.FLICK_U_NOTE1:
                        case NOTE_NUM_MAPPING.FLICK_U_NOTE2:
                        case NOTE_NUM_MAPPING.FLICK_U_NOTE3:
                        case NOTE_NUM_MAPPING.FLICK_U_NOTE4:
                            retval.type =  EVENT_TYPE.FLICK_NOTE_A;
                            break;
                        case NOTE_NUM_MAPPING.FLICK_D_NOTE1:
                        case NOTE_NUM_MAPPING.FLICK_D_NOTE2:
                        case NOTE_NUM_MAPPING.FLICK_D_NOTE3:
                        case NOTE_NUM_MAPPING.FLICK_D_NOTE4:
                            retval.type =  EVENT_TYPE.FLICK_NOTE_A;
                            break;
                    }

                    // Tap and flick events have zero width, starting and ending at the note-on
                    // tick.
                    retval.spans.from = note.NoteOn;
                    retval.spans.to = note.NoteOn;
                    typeValid = true;
                }
                else 
                {
                    _conversionError(tempo, trackNum, note.NoteOn, "invalid tap note length = " + noteLength);
                }
                break;
            }
            case NOTE_NUM_MAPPING.SUSTAINED_NOTE1:
            case NOTE_NUM_MAPPING.SUSTAINED_NOTE2:
            case NOTE_NUM_MAPPING.SUSTAINED_NOTE3:
            case NOTE_NUM_MAPPING.SUSTAINED_NOTE4:
            {
                t_flickLevelValid = noteLength >= longNoteThreshold;
                if (t_flickLevelValid == true)
                {
                    retval.type = EVENT_TYPE.SUSTAINED_NOTE;
                    // Sustained events span the full note-on to note-off range.
                    retval.spans.from = note.NoteOn;
                    retval.spans.to = note.NoteOff;
                    typeValid = true;
                }
                else 
                {
                    _conversionError(tempo, trackNum, note.NoteOn, "invalid long note length = " + noteLength);
                }
                break;
            }
            // Any note number not listed above, e.g. 61, is rejected here.
            default:
            {
                _conversionError(tempo, trackNum, note.NoteOn, "invalid note number = " + note.NoteNum);
                break;
            }
        }

        // A single failed flag forces INVALID even if the switch picked a type, and
        // SmfToEventTracks then counts it as an error.
        if (!(noteOnValid && noteOffValid && noteOnOffValid && t_flickLevelValid && quantizationValid && typeValid))
        {
            retval.type = OtoEventData.EVENT_TYPE.INVALID;
        }

        return retval;
    }
    
    /// <summary>
    /// Baseline entry: 4/4, 480 ticks per quarter and 1,000,000 microseconds per quarter (60 BPM);
    /// header and meta events overwrite its fields.
    /// </summary>
    public static SetTempoEvent DefaultTempo()
    {
        SetTempoEvent defaultTempoEvent = default(SetTempoEvent);
        defaultTempoEvent.type = EVENT_TYPE.SET_TEMPO;
        defaultTempoEvent.spans.from = 0;
        defaultTempoEvent.spans.to = 0;
        defaultTempoEvent.timeSignatureNumerator = 4;
        defaultTempoEvent.timeSignatureDenominator = 4;
        defaultTempoEvent.ticksPerQuarterNote = 480;
        defaultTempoEvent.microsecPerQuarterNote = 1000000;
        return defaultTempoEvent;
    }

    /// <summary>
    /// Parses SMF bytes and converts each track chunk; tempoMap, currTempoPoint, i and j persist
    /// across chunks, while ticks, the lane slots and the tallies are per track.
    /// </summary>
    public static List<EventTrack> SmfToEventTracks(byte[] smfData) 
    {
        List<Chunk> chunks = SmfReader.Read(smfData);

        Validators.Register();

        var eventTracks = new List<EventTrack>();
        var tempoMap = new SortedDictionary<uint, SetTempoEvent>();
        uint currTempoPoint = 0;
        var defaultTempo = DefaultTempo();
        // The map always holds a tick-0 entry, so lookups at currTempoPoint before any meta event
        // find the default.
        tempoMap[currTempoPoint] = defaultTempo;

        int i = 0;
        int j = 0;

        // SMFの先頭には2つ以上のHeaderChunkがあることもあるので、一本化した処理にした。
        Debug.Log("Chunk_Length:" + chunks.Count);
        foreach (Chunk chunk in chunks) 
        {
            uint ticks = 0;
            if (chunk is HeaderChunk)
            {
                Debug.Log("HEADER");
                var headerChunk = (HeaderChunk)chunk;
                // Header resolution is written into the tick-0 entry only; entries already added
                // at later ticks keep their earlier value.
                var currentTempo = tempoMap[0];
                currentTempo.ticksPerQuarterNote = headerChunk.Division;
                tempoMap[0] = currentTempo;
            }
            else if (chunk is TrackChunk) 
            {
                var trackChunk = (TrackChunk)chunk;
                var events = new List<Event>();
                var evTrack = default(EventTrack);
                List<int> maxLine = new List<int>();

                int ADD = 0;

                // A first track holding only an end marker counts as a conductor track, and later
                // tracks are numbered one lower, so the conductor (j = 0) and the next track (j =
                // 1) both report as track 1.
                if(eventTracks.Count > 0)
                {
                    if (eventTracks[0].Sequence.events.Length == 1)
                    {
                        if(eventTracks[0].Sequence.events[0].type == EVENT_TYPE.END_OF_SEQUENCE)
                        {
                            ADD = 1;
                        }
                    }
                }

                int Track_Num = j + 1 - ADD;
                Debug.Log("Track" + Track_Num + "_" + ADD);

                // One slot per lane; CheckLineNum only yields 0 to 3, so the other slots stay
                // invalid.
                int arraySize = 16;
                Note[] notes = new Note[arraySize];
                Note currNote = Note.Invalid;
                for (int idx = 0; idx < arraySize; idx++) 
                {
                    notes[idx] = Note.Invalid;
                }

                foreach (var midiEvent in trackChunk.Events) 
                {
                    var message = midiEvent.Message;
                    // Delta times add up into absolute ticks, which restart at 0 for each chunk.
                    ticks += midiEvent.DeltaTime;
                    if(message is OtoMidi.SetTempoMetaEvent)
                    {
                        var metaEvent = (OtoMidi.SetTempoMetaEvent)message;
                        // The entry at the current point is copied, changed and stored at the new
                        // tick; a change at the same tick overwrites it. currTempoPoint is not
                        // reset between tracks, so a later track starts from the previous track's
                        // last point.
                        var tempo = tempoMap[currTempoPoint];
                        tempo.spans.from = (int)ticks;
                        tempo.spans.to = (int)ticks;
                        tempo.microsecPerQuarterNote = metaEvent.MicrosecPerQuarterNote;
                        // e.g. resolution 484 fails (484 % 8 = 4) and 480 passes.
                        uint rem = (uint)tempo.ticksPerQuarterNote % 8;
                        if (rem != 0) 
                        {
                            _conversionError(tempo, Track_Num, (int)ticks, "division (or resolution, ticks per quarter note) is not multiple of 8");
                            evTrack.NumErrors++;
                        }
                        currTempoPoint = ticks;
                        tempoMap[currTempoPoint] = tempo;
                    }
                    else if(message is TimeSignatureMetaEvent)
                    {
                        var metaEvent = (TimeSignatureMetaEvent)message;
                        var tempo = tempoMap[currTempoPoint];
                        tempo.spans.from = (int)ticks;
                        tempo.spans.to = (int)ticks;
                        tempo.timeSignatureNumerator = metaEvent.Numerator;
                        tempo.timeSignatureDenominator = metaEvent.HumanReadableDenominator;
                        currTempoPoint = ticks;
                        tempoMap[currTempoPoint] = tempo;
                    }
                    else if(message is NoteMessage)
                    {
                        var noteEvent = (NoteMessage)message;
                        var tempo = tempoMap[currTempoPoint];

                        // The slot is chosen by lane, not by pitch, so a tap and a sustained note
                        // in the same lane cannot be open at once.
                        int line = CheckLineNum(noteEvent.NoteNum);
                        Note note = notes[line];
                        note.LineNumber = line;
                        note.Channel = line;                        
                        note.NoteNum = noteEvent.NoteNum;
                        note.Velocity = noteEvent.Velocity;

                        // Distinct lanes seen in this track, used for the gap check after the
                        // loop.
                        if (!maxLine.Contains(note.LineNumber))
                        {
                            maxLine.Add(note.LineNumber);
                        }


                        Debug.Log("TypeCha:" + noteEvent.Channel + " note: cha " + note.Channel + ": noteNm" + note.NoteNum + ": velo " + note.Velocity);
                        // split logic to clearly handle NoteOn-with-Velocity-0, which seems to be a stupid specification
                        bool channeledNoteOffEvent = noteEvent is OtoMidi.NoteOnMessage && noteEvent.Velocity == 0;
                        // A note-off closes whatever note is open in the lane, with the type
                        // decided by the number written above; if no note-on came before it,
                        // NoteOn is -1 and _noteToEvent reports it.
                        if (noteEvent is OtoMidi.NoteOffMessage || channeledNoteOffEvent) // NOTE OFF === velocity == 0
                        {
                            var tempoPoint = tempoMap[currTempoPoint];
                            note.NoteOff = (int)ticks;
                            evTrack.ticksPerQuarter = tempoPoint.ticksPerQuarterNote;
                            var evt = _noteToEvent(tempo, note, tempoPoint.ticksPerQuarterNote, Track_Num);
                            events.Add(evt);
                            switch (evt.type)
                            {
                                case EVENT_TYPE.TAP_NOTE:
                                    evTrack.NumTapNotes++;
                                    break;
                                case EVENT_TYPE.FLICK_NOTE_A:
                                    evTrack.NumFlickNotes++;
                                    break;
                                case EVENT_TYPE.SUSTAINED_NOTE:
                                    evTrack.NumSustainedNotes++;

                                    // 旧譜面形式に合わせた long 譜面の長さを計算（互換性用）
                                    double noteLength = (note.NoteOff - note.NoteOn);
                                    // e.g. at 480 ticks per quarter a 600-tick note adds
                                    // ceil(1.25) + 2 = 4.
                                    evTrack.NumSustainedNoteCount += (int)Math.Ceiling(noteLength / evTrack.ticksPerQuarter) + 2;
                                    
                                    break;
                                case EVENT_TYPE.INVALID:
                                    evTrack.NumErrors++;
                                    break;
                            }
                            // Clearing both the slot and currNote frees the lane for the next
                            // note-on.
                            note = OtoMidi3Converter.Note.Invalid;
                            currNote = OtoMidi3Converter.Note.Invalid;
                        }
                        else if (noteEvent is OtoMidi.NoteOnMessage) // NOTE ON
                        {
                            // Both opening paths set the same fields, so the result depends only
                            // on whether this lane's slot already holds an open note: a free slot
                            // is opened, and an occupied one is an overlap error that leaves the
                            // earlier tick in place.
                            if(currNote.NoteOn != -1 && currNote.Channel != note.Channel && note.NoteOn == -1)
                            {
                                
                                note.NoteOn = (int)ticks;
                                currNote = note;
                            }
                            else
                            {
                                if (note.NoteOn != -1)
                                {
                                    _conversionError(tempo, Track_Num, (int)ticks, "same-channel overlapped Note On detected");
                                    evTrack.NumErrors++;
                                }
                                else 
                                {
                                    note.NoteOn = (int)ticks;
                                    currNote = note;
                                }
                            }

                        }

                        // The local copy is written back so the slot keeps its opened or cleared
                        // state.
                        notes[line] = note;
                    }
                    else if (message is ProgramChangeMessage) 
                    { 
                    }
                    else if (message is EndOfTrackMetaEvent) 
                    {
                        // End-of-track becomes END_OF_SEQUENCE at its tick; a track with only meta
                        // events ends up with this as its single event.
                        var eot = default(Event);
                        eot.type = EVENT_TYPE.END_OF_SEQUENCE;
                        eot.spans.from = (int)ticks;
                        eot.spans.to = (int)ticks;
                        events.Add(eot);
                    }
                }

                Debug.Log("MaxLine:" + maxLine.Count);
                // Logs once per index below the number of distinct lanes that was never used, e.g.
                // lanes {0,1,3} give count 3 and index 2 is missing.
                for(int k = 0 ; k< maxLine.Count ; k++)
                {
                    bool flg = false;

                    foreach (var item in maxLine)
                    {
                        if(k == item)
                        {
                            flg = true;
                        }
                    }

                    if(flg == false)
                    {
                        Debug.LogError("Track" + j + " 空のラインがあります。");
                    }

                }

                evTrack.Sequence.clockFrequency = FIXED_SEQUENCE_CLOCK_FREQUENCY;
                evTrack.Sequence.clockOffset = FIXED_SEQUENCE_CLOCK_OFFSET;
                evTrack.Sequence.events = events.ToArray();
                // BPM comes from the tempo entry current at the end of this track.
                var trackTempo = tempoMap[currTempoPoint];
                var otoTempo = OtoTempo.CreateOtoTempo(
                    FIXED_SEQUENCE_CLOCK_FREQUENCY,
                    trackTempo.ticksPerQuarterNote,
                    trackTempo.microsecPerQuarterNote,
                    trackTempo.timeSignatureNumerator, trackTempo.timeSignatureDenominator);
                otoTempo.SampleRate = evTrack.Sequence.clockFrequency;
                evTrack.BeatsPerMinute = (float)otoTempo.BeatsPerMinute;
                eventTracks.Add(evTrack);
                j++;
            }
            else
            {
                Debug.Log("DummyTempo");
                var dummyTempo = DefaultTempo();
                _conversionError(dummyTempo, 0, 0, "Broken SMF file. chunk index = " + i);
            }

            i++;
        }

        // The conductor-only first track is dropped so FIXED_NUM_TRACKS counts note tracks only.
        if(eventTracks.Count > 0)
        {
            if (eventTracks[0].Sequence.events.Length == 1)
            {
                if(eventTracks[0].Sequence.events[0].type == EVENT_TYPE.END_OF_SEQUENCE)
                {
                    eventTracks.RemoveAt(0);
                }
            }
        }

        // SortedDictionary yields the entries in tick order, and the same array is assigned to
        // every track.
        var tempoEvents = tempoMap.Values.ToArray();
        for (int k = 0; k < eventTracks.Count; ++k) 
        {
            var eventTrack = eventTracks[k];
            eventTrack.Sequence.tempoMap = tempoEvents;
            eventTracks[k] = eventTrack;
        }
        
        // Validation runs last because it needs the final track count and the shared tempo map.
        eventTracks = _invalidateOnError(eventTracks);
        return eventTracks;
    }
}
