using System.Linq;

namespace OtoMidi
{
    /// <summary>
    /// One MIDI message: a status byte and the data bytes that follow it. Subclasses tell the
    /// kind (Type) and how many data bytes it carries (DataLength).
    /// </summary>
    public abstract class
    MidiMessage
    {
        /// <summary>
        /// Values are the status bytes (channel bits cleared) that start each kind of message;
        /// META_EVENT is the 0xFF status of a meta event in a file.
        /// </summary>
        public enum
        TYPE
        {
            NOTE_OFF                     = 0x80,
            NOTE_ON                      = 0x90,
            POLYPHONIC_KEY_PRESSURE      = 0xA0,
            CONTROL_CHANGE               = 0xB0,
            PROGRAM_CHANGE               = 0xC0,
            CHANNEL_PRESSURE             = 0xD0,
            PITCH_WHEEL_CHANGE           = 0xE0,
            SYSTEM_EXCLUSIVE             = 0xF0,
            MIDI_TIME_CODE_QUARTER_FRAME = 0xF1,
            SONG_POSITION_POINTER        = 0xF2,
            SONG_SELECT                  = 0xF3,
            TUNE_REQUEST                 = 0xF6,
            END_OF_EXCLUSIVE             = 0xF7,
            META_EVENT                   = 0xFF,
        }

        public byte Status;
        public byte[] Data;

        /// <summary>
        /// Data is allocated with DataLength bytes; a variable-length message starts with none
        /// and its reader allocates the buffer later.
        /// </summary>
        protected
        MidiMessage()
        {
            Data = new byte[DataLength];
        }

        public abstract TYPE
        Type
        {
            get;
        }

        public abstract int
        DataLength
        {
            get;
        }

        /// <summary>
        /// Builds the message a status byte starts; the channel bits of a channel message are
        /// kept in Status.
        /// </summary>
        public static MidiMessage
        Create(byte status)
        {
            MidiMessage message;
            // Channel messages are told apart by the high four bits, system messages by the whole
            // byte.
            switch (status < 0xF0 ? status & 0xF0 : status)
            {
            case (int)TYPE.NOTE_OFF:                     message = new NoteOffMessage(); break;
            case (int)TYPE.NOTE_ON:                      message = new NoteOnMessage(); break;
            case (int)TYPE.POLYPHONIC_KEY_PRESSURE:      message = new PolyphonicKeyPressureMessage(); break;
            case (int)TYPE.CONTROL_CHANGE:               message = new ControlChangeMessage(); break;
            case (int)TYPE.PROGRAM_CHANGE:               message = new ProgramChangeMessage(); break;
            case (int)TYPE.CHANNEL_PRESSURE:             message = new ChannelPressureMessage(); break;
            case (int)TYPE.PITCH_WHEEL_CHANGE:           message = new PitchWheelChangeMessage(); break;
            case (int)TYPE.SYSTEM_EXCLUSIVE:             message = new SystemExclusiveMessage(); break;
            case (int)TYPE.MIDI_TIME_CODE_QUARTER_FRAME: message = new MidiTimeCodeQuarterFrameMessage(); break;
            case (int)TYPE.SONG_POSITION_POINTER:        message = new SongPositionPointerMessage(); break;
            case (int)TYPE.SONG_SELECT:                  message = new SongSelectMessage(); break;
            case (int)TYPE.TUNE_REQUEST:                 message = new TuneRequestMessage(); break;
            case (int)TYPE.END_OF_EXCLUSIVE:             message = new EndOfExclusiveMessage(); break;
            default:
                throw new System.IO.InvalidDataException(
                    "unsupported status byte = 0x" + status.ToString("X2"));
            }
            message.Status = status;
            return message;
        }

        /// <summary>
        /// Two bytes, big-endian: Data[0] is the high byte.
        /// </summary>
        protected int
        _dataAsUInt16BE
        {
            get
            {
                return (Data[0] << 8) | Data[1];
            }
        }

        /// <summary>
        /// Three bytes, big-endian: Data[0] is the high byte.
        /// </summary>
        protected int
        _dataAsUInt24BE
        {
            get
            {
                return (Data[0] << 16) | (Data[1] << 8) | Data[2];
            }
        }

        /// <summary>
        /// Two 7-bit bytes, least significant first, e.g. 0x00 0x40 gives 8192.
        /// </summary>
        protected int
        _dataAsUInt14LE
        {
            get
            {
                return (Data[0] & 0x7f) | ((Data[1] & 0x7f) << 7);
            }
        }

        /// <summary>
        /// The data bytes in hex, e.g. " data=\"90 3C 40\""; empty when there are none.
        /// </summary>
        protected virtual string
        _dataAsString
        {
            get
            {
                if (Data == null || Data.Length == 0)
                {
                    return string.Empty;
                }
                return
                    " data=\"" +
                    string.Join(" ", Data.Select(b => b.ToString("X2")).ToArray()) +
                    "\"";
            }
        }

        public override string
        ToString()
        {
            // e.g. <NOTE_ON channel=1 noteNum=60 velocity=100/>
            return "<" + Type + _dataAsString + "/>";
        }
    }
}
