/*
 * Adds channel decoding to MidiMessage and builds the two-data-byte note messages on top of it.
 * ChannelVoiceMessage takes the channel from the low four bits of Status and puts it ahead of each
 * subclass's text form. NoteMessage reads note number and velocity from the first two data bytes,
 * and the three concrete note classes differ only in the Type they report.
 */
namespace OtoMidi
{
    public abstract class
    ChannelVoiceMessage
    :
        MidiMessage
    {
        protected
        ChannelVoiceMessage()
        {
        }

        public int
        Channel
        {
            get
            {
                // Low nibble of the status byte, 0 to 15; for status 0x93 this gives 3.
                return Status & 0x0f;
            }
        }

        public int
        HumanReadableChannel
        {
            get
            {
                // Shifts to 1-based numbering for display, so channel 3 prints as 4.
                return Channel + 1;
            }
        }

        protected string
        _channelAsString
        {
            get
            {
                return " channel=" + HumanReadableChannel;
            }
        }

        protected override string
        _dataAsString
        {
            get
            {
                // Puts the channel ahead of whatever text the base class produces for the data.
                return _channelAsString + base._dataAsString;
            }
        }
    }

    public abstract class
    NoteMessage
    :
        ChannelVoiceMessage
    {
        protected
        NoteMessage()
        {
        }

        public override int
        DataLength
        {
            get
            {
                return 2;
            }
        }

        public int
        NoteNum
        {
            get
            {
                // NoteNum and Velocity index Data directly, so Data needs at least two bytes.
                return Data[0];
            }
        }

        public int
        Velocity
        {
            get
            {
                return Data[1];
            }
        }

        protected override string
        _dataAsString
        {
            get
            {
                return
                    _channelAsString +
                    " noteNum=" + NoteNum + " velocity=" + Velocity;
            }
        }
    }

    public class
    NoteOffMessage
    :
        NoteMessage
    {
        public
        NoteOffMessage()
        {
        }

        public override TYPE
        Type
        {
            get
            {
                return TYPE.NOTE_OFF;
            }
        }
    }

    public class
    NoteOnMessage
    :
        NoteMessage
    {
        public
        NoteOnMessage()
        {
        }

        public override TYPE
        Type
        {
            get
            {
                return TYPE.NOTE_ON;
            }
        }
    }

    public class
    PolyphonicKeyPressureMessage
    :
        NoteMessage
    {
        public
        PolyphonicKeyPressureMessage()
        {
        }

        public override TYPE
        Type
        {
            get
            {
                return TYPE.POLYPHONIC_KEY_PRESSURE;
            }
        }
    }
}
