/*
 * Describes a control change message with two data bytes, the controller number and its value. It
 * derives straight from MidiMessage, so its text form shows only these two numbers.
 */
namespace OtoMidi
{
    public class
    ControlChangeMessage
    :
        MidiMessage
    {
        public
        ControlChangeMessage()
        {
        }

        public override TYPE
        Type
        {
            get
            {
                return TYPE.CONTROL_CHANGE;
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

        public int
        CCNum
        {
            get
            {
                // Both bytes are read raw from Data, which must hold at least two.
                return Data[0];
            }
        }

        public int
        CCVal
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
                return " ccNum=" + CCNum + " ccVal=" + CCVal;
            }
        }
    }
}
