/*
 * Models a program change on a channel: one data byte holds the program number, which is printed
 * after the channel taken from the status byte.
 */
namespace OtoMidi
{
    public class
    ProgramChangeMessage
    :
        ChannelVoiceMessage
    {
        public
        ProgramChangeMessage()
        {
        }

        public override TYPE
        Type
        {
            get
            {
                return TYPE.PROGRAM_CHANGE;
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
        ProgramNum
        {
            get
            {
                // Raw byte as stored; no offset is added, unlike the channel's human-readable
                // form.
                return Data[0];
            }
        }

        protected override string
        _dataAsString
        {
            get
            {
                return _channelAsString + " programNum=" + ProgramNum;
            }
        }
    }
}
