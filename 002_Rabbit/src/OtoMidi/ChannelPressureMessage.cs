/*
 * Models a channel-wide pressure message that carries one data byte; the channel comes from the
 * status byte through ChannelVoiceMessage, and the single byte is exposed as Pressure.
 */
namespace OtoMidi
{
    public class
    ChannelPressureMessage
    :
        ChannelVoiceMessage
    {
        public
        ChannelPressureMessage()
        {
        }

        public override TYPE
        Type
        {
            get
            {
                return TYPE.CHANNEL_PRESSURE;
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
        Pressure
        {
            get
            {
                // Raw first data byte; Data must hold at least one byte or this throws.
                return Data[0];
            }
        }

        protected override string
        _dataAsString
        {
            get
            {
                return _channelAsString + " pressure=" + Pressure;
            }
        }
    }
}
