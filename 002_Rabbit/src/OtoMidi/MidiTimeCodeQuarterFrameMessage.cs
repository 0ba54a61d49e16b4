/*
 * Splits the single data byte of a time code quarter frame into a three-bit message type and a
 * four-bit value.
 */
namespace OtoMidi
{
    public class
    MidiTimeCodeQuarterFrameMessage
    :
        MidiMessage
    {
        public
        MidiTimeCodeQuarterFrameMessage()
        {
        }

        public override TYPE
        Type
        {
            get
            {
                return TYPE.MIDI_TIME_CODE_QUARTER_FRAME;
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
        MessageType
        {
            get
            {
                // Takes bits 4 to 6 of the byte, so 0x35 gives message type 3 and values 5; the
                // top bit is masked off.
                return (Data[0] & 0x70) >> 4;
            }
        }

        public int
        Values
        {
            get
            {
                return Data[0] & 0x0f;
            }
        }

        protected override string
        _dataAsString
        {
            get
            {
                return " messageType=" + MessageType + " values=" + Values;
            }
        }
    }
}
