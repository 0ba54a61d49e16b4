/*
 * Models a pitch wheel change on a channel: its two data bytes are combined into one Change value
 * through the base class's _dataAsUInt14LE reader and printed after the channel.
 */
namespace OtoMidi
{
    public class
    PitchWheelChangeMessage
    :
        ChannelVoiceMessage
    {
        public
        PitchWheelChangeMessage()
        {
        }

        public override TYPE
        Type
        {
            get
            {
                return TYPE.PITCH_WHEEL_CHANGE;
            }
        }

        public override int
        DataLength
        {
            get
            {
                // Both bytes feed Change, so Data must hold at least two.
                return 2;
            }
        }

        public int
        Change
        {
            get
            {
                return _dataAsUInt14LE;
            }
        }

        protected override string
        _dataAsString
        {
            get
            {
                return _channelAsString + " change=" + Change;
            }
        }
    }
}
