/*
 * Defines the meta event hierarchy: every class here reports META_EVENT as Type and names its kind
 * through the SUBTYPE enum, and each concrete class fixes DataLength and reads its fields from
 * Data. Variable-length events take their length from the Data array itself, and text events
 * decode that array as UTF-8 through one shared encoder. Fixed-size events read raw bytes by index
 * or through the base class's multi-byte readers. Most of them override _dataAsString, so ToString
 * yields a single tag such as <META_SET_TEMPO microsecPerQuarterNote=500000/>.
 */
namespace OtoMidi
{
    public abstract class
    MidiMetaEvent
    :
        MidiMessage
    {
        /// <summary>
        /// Numeric values of the subtypes; ToString prints the enum member name, not the number, so
        /// renaming a member changes the printed tag.
        /// </summary>
        public enum
        SUBTYPE
        {
            SEQUENCE_NUMBER      = 0x00,
            TEXT                 = 0x01,
            COPYRIGHT            = 0x02,
            SEQUENCE_TRACK_NAME  = 0x03,
            INSTRUMENT_NAME      = 0x04,
            LYRIC                = 0x05,
            MARKER               = 0x06,
            CUE_POINT            = 0x07,
            MIDI_CHANNEL_PREFIX  = 0x20,
            MIDI_PORT            = 0x21,
            END_OF_TRACK         = 0x2f,
            SET_TEMPO            = 0x51,
            SMPTE                = 0x54,
            TIME_SIGNATURE       = 0x58,
            KEY_SIGNATURE        = 0x59,
            PROPRIETARY          = 0x7f,
        }

        /// <summary>
        /// Each class below returns a constant member, independent of Data.
        /// </summary>
        public abstract MidiMetaEvent.SUBTYPE
        Subtype
        {
            get;
        }

        protected
        MidiMetaEvent()
        {
        }

        /// <summary>
        /// Fixed for the whole hierarchy; the subclasses tell kinds apart only through Subtype.
        /// </summary>
        public override TYPE
        Type
        {
            get
            {
                return TYPE.META_EVENT;
            }
        }


        public override string
        ToString()
        {
            // The member name follows META_ directly, then the subclass text, which in the
            // overrides here starts with a space; classes without their own _dataAsString fall
            // back to the base text form.
            return
                "<META_" + Subtype + _dataAsString + "/>";
        }
    }

    public abstract class
    MidiVariableLengthMetaEvent
    :
        MidiMetaEvent
    {
        protected
        MidiVariableLengthMetaEvent()
        {
        }

        public override int
        DataLength
        {
            get
            {
                // Length follows whatever array was assigned to Data, and a null Data counts as
                // zero bytes instead of throwing.
                return Data != null ? Data.Length : 0;
            }
        }
    }

    public abstract class
    MidiVariableLengthTextMetaEvent
    :
        MidiVariableLengthMetaEvent
    {
        /// <summary>
        /// Backing field for _encoding; because it is static, every text meta event class shares
        /// it.
        /// </summary>
        protected static System.Text.Encoding
        __encoding;

        protected static System.Text.Encoding
        _encoding
        {
            get
            {
                // Built on first use and then reused. With throwOnInvalidBytes set, a byte
                // sequence that is not valid UTF-8 makes GetString throw instead of inserting
                // replacement characters.
                if (__encoding == null)
                {
                    var
                    throwOnInvalidBytes = true;
                    __encoding =
                        new System.Text.UTF8Encoding(throwOnInvalidBytes);
                }
                return __encoding;
            }
        }

        protected
        MidiVariableLengthTextMetaEvent()
        {
        }

        public virtual string
        Text
        {
            get
            {
                // Decodes all of Data as UTF-8, so bytes 0x48 0x69 give "Hi"; unlike DataLength
                // this needs a non-null Data, and it throws on malformed UTF-8.
                return _encoding.GetString(Data, 0, Data.Length);
            }
        }

        protected override string
        _dataAsString
        {
            get
            {
                // Wraps the decoded text in double quotes; quotes inside the text are not escaped.
                return " text=\"" + Text + "\"";
            }
        }
    }

    public abstract class
    SequenceNumberMetaEvent
    :
        MidiMetaEvent
    {
        protected
        SequenceNumberMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.SEQUENCE_NUMBER;
            }
        }

        /// <summary>
        /// Abstract so that the explicit form can read the number from Data while the implied form,
        /// which has no data bytes, takes it from a stored value.
        /// </summary>
        public abstract int
        Number
        {
            get;
        }

        protected override string
        _dataAsString
        {
            get
            {
                return " number=" + Number;
            }
        }
    }

    public class
    ExplicitSequenceNumberMetaEvent
    :
        SequenceNumberMetaEvent
    {
        public
        ExplicitSequenceNumberMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.SEQUENCE_NUMBER;
            }
        }

        public override int
        DataLength
        {
            get
            {
                return 2;
            }
        }

        public override int
        Number
        {
            get
            {
                // Combines the two data bytes through the base class's _dataAsUInt16BE reader;
                // Data must hold the two bytes that DataLength declares.
                return _dataAsUInt16BE;
            }
        }
    }

    public class
    ImpliedSequenceNumberMetaEvent
    :
        SequenceNumberMetaEvent
    {
        public
        ImpliedSequenceNumberMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.SEQUENCE_NUMBER;
            }
        }

        public override int
        DataLength
        {
            get
            {
                // Carries no data bytes; the number lives in ImpliedNumber instead.
                return 0;
            }
        }

        public override int
        Number
        {
            get
            {
                // Stays 0 until code in the assembly sets ImpliedNumber, since its setter is
                // internal.
                return ImpliedNumber;
            }
        }

        public int
        ImpliedNumber
        {
            // Only code in the same assembly can assign it; outside callers can only read it.
            get;
            internal set;
        }
    }

    /// <summary>
    /// TextMetaEvent through CuePointMetaEvent add nothing but their Subtype; decoding, length and
    /// text form all come from MidiVariableLengthTextMetaEvent.
    /// </summary>
    public class
    TextMetaEvent
    :
        MidiVariableLengthTextMetaEvent
    {
        public
        TextMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.TEXT;
            }
        }
    }

    public class
    CopyrightMetaEvent
    :
        MidiVariableLengthTextMetaEvent
    {
        public
        CopyrightMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.COPYRIGHT;
            }
        }
    }

    public class
    SequenceTrackNameMetaEvent
    :
        MidiVariableLengthTextMetaEvent
    {
        public
        SequenceTrackNameMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.SEQUENCE_TRACK_NAME;
            }
        }
    }

    public class
    InstrumentNameMetaEvent
    :
        MidiVariableLengthTextMetaEvent
    {
        public
        InstrumentNameMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.INSTRUMENT_NAME;
            }
        }
    }

    public class
    LyricMetaEvent
    :
        MidiVariableLengthTextMetaEvent
    {
        public
        LyricMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.LYRIC;
            }
        }
    }

    public class
    MarkerMetaEvent
    :
        MidiVariableLengthTextMetaEvent
    {
        public
        MarkerMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.MARKER;
            }
        }
    }

    public class
    CuePointMetaEvent
    :
        MidiVariableLengthTextMetaEvent
    {
        public
        CuePointMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.CUE_POINT;
            }
        }
    }

    public class
    MidiChannelPrefixMetaEvent
    :
        MidiMetaEvent
    {
        public
        MidiChannelPrefixMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.MIDI_CHANNEL_PREFIX;
            }
        }

        public override int
        DataLength
        {
            get
            {
                return 1;
            }
        }

        public int
        Channel
        {
            get
            {
                // Returned as stored, without the +1 that ChannelVoiceMessage.HumanReadableChannel
                // adds, so byte 0 prints as channel=0.
                return Data[0];
            }
        }

        protected override string
        _dataAsString
        {
            get
            {
                return " channel=" + Channel;
            }
        }
    }

    public class
    MidiPortMetaEvent
    :
        MidiMetaEvent
    {
        public
        MidiPortMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.MIDI_PORT;
            }
        }

        public override int
        DataLength
        {
            get
            {
                return 1;
            }
        }

        public int
        Port
        {
            get
            {
                // Port is the raw first data byte, printed unchanged.
                return Data[0];
            }
        }

        protected override string
        _dataAsString
        {
            get
            {
                return " port=" + Port;
            }
        }
    }

    public class
    EndOfTrackMetaEvent
    :
        MidiMetaEvent
    {
        public
        EndOfTrackMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.END_OF_TRACK;
            }
        }

        public override int
        DataLength
        {
            get
            {
                // Has no payload, so DataLength is 0 and the text form comes from the base class.
                return 0;
            }
        }
    }

    public class
    SetTempoMetaEvent
    :
        MidiMetaEvent
    {
        public
        SetTempoMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.SET_TEMPO;
            }
        }

        public override int
        DataLength
        {
            get
            {
                return 3;
            }
        }

        public int
        MicrosecPerQuarterNote
        {
            get
            {
                // Decoded from the three data bytes by the base class's _dataAsUInt24BE reader; a
                // decoded value of 500000 prints as microsecPerQuarterNote=500000.
                return _dataAsUInt24BE;
            }
        }

        protected override string
        _dataAsString
        {
            get
            {
                return " microsecPerQuarterNote=" + MicrosecPerQuarterNote;
            }
        }
    }

    public class
    SmpteMetaEvent
    :
        MidiMetaEvent
    {
        public
        SmpteMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.SMPTE;
            }
        }

        public override int
        DataLength
        {
            get
            {
                // Five bytes, read in order as hour, minute, second, frame and subframe.
                return 5;
            }
        }

        public int
        Hour
        {
            get
            {
                // Each SMPTE field is the raw byte at its index, with no bits masked off.
                return Data[0];
            }
        }

        public int
        Minute
        {
            get
            {
                return Data[1];
            }
        }

        public int
        Second
        {
            get
            {
                return Data[2];
            }
        }

        public int
        Frame
        {
            get
            {
                return Data[3];
            }
        }

        public int
        Subframe
        {
            get
            {
                return Data[4];
            }
        }

        public string
        Timecode
        {
            get
            {
                var h = Hour;
                var m = Minute;
                var s = Second;
                var f = Frame;
                var sf = Subframe;
                // Each field is zero-padded to at least two digits, so bytes 1, 2, 3, 4, 5 give
                // "01:02:03:04:05"; a byte of 100 or more prints with three digits.
                return
                    h.ToString("d2") + ":" +
                    m.ToString("d2") + ":" +
                    s.ToString("d2") + ":" +
                    f.ToString("d2") + ":" +
                    sf.ToString("d2");
            }
        }

        protected override string
        _dataAsString
        {
            get
            {
                return " timecode=" + Timecode;
            }
        }
    }

    public class
    TimeSignatureMetaEvent
    :
        MidiMetaEvent
    {
        public
        TimeSignatureMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.TIME_SIGNATURE;
            }
        }

        public override int
        DataLength
        {
            get
            {
                // Four bytes, in order: numerator, denominator exponent, clocks per click and 32nd
                // notes per quarter note.
                return 4;
            }
        }

        public int
        Numerator
        {
            get
            {
                return Data[0];
            }
        }

        public int
        DenominatorInPowerOfTwo
        {
            get
            {
                return Data[1];
            }
        }

        public int
        MidiClocksPerMetronomeClick
        {
            get
            {
                return Data[2];
            }
        }

        public int
        Num32ndNotesPerQuarterNote
        {
            get
            {
                return Data[3];
            }
        }

        public int
        HumanReadableDenominator
        {
            get
            {
                // The denominator is stored as a power of two, so a stored 3 gives 1 << 3 = 8, and
                // numerator 6 then reads as 6/8. C# masks an int shift count to five bits, so a
                // stored 32 gives 1.
                return 1 << DenominatorInPowerOfTwo;
            }
        }

        public string
        HumanReadableSignature
        {
            get
            {
                return string.Empty +
                    Numerator + "/" +
                    HumanReadableDenominator;
            }
        }

        protected override string
        _dataAsString
        {
            get
            {
                // Prints the signature and then the base class's text form of the data.
                return
                    " signature=\"" + HumanReadableSignature + "\"" +
                    base._dataAsString;
            }
        }
    }

    public class
    KeySignatureMetaEvent
    :
        MidiMetaEvent
    {
        public
        KeySignatureMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.KEY_SIGNATURE;
            }
        }

        public override int
        DataLength
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// A stored byte of 0xFD reads as -3 and 0x02 as 2.
        /// </summary>
        public int
        NumAccidentals
        {
            get
            {
                // Read as a signed byte, so a negative count stored in two's complement shows as
                // the negative flat count.
                return (sbyte)Data[0];
            }
        }

        public int
        KeyMode
        {
            get
            {
                // Returned unsigned, as stored.
                return Data[1];
            }
        }

        protected override string
        _dataAsString
        {
            get
            {
                return
                    " numAccidentals=" + NumAccidentals +
                    " keyMode=" + KeyMode;
            }
        }
    }

    /// <summary>
    /// Keeps a payload of any length that follows Data; it adds no field accessors and no
    /// _dataAsString override, so ToString prints the base class's text form of the bytes.
    /// </summary>
    public class
    ProprietaryMetaEvent
    :
        MidiVariableLengthMetaEvent
    {
        public
        ProprietaryMetaEvent()
        {
        }

        public override MidiMetaEvent.SUBTYPE
        Subtype
        {
            get
            {
                return MidiMetaEvent.SUBTYPE.PROPRIETARY;
            }
        }
    }
}
