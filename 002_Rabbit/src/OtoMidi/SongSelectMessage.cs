/*
 * Models a song select message: a single data byte, exposed unchanged as SongNumber and printed as
 * songNumber=.
 */
namespace OtoMidi
{
    public class
    SongSelectMessage
    :
        MidiMessage
    {
        public
        SongSelectMessage()
        {
        }

        public override TYPE
        Type
        {
            get
            {
                return TYPE.SONG_SELECT;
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
        SongNumber
        {
            get
            {
                // Reads the first byte directly, so an empty or null Data throws.
                return Data[0];
            }
        }

        protected override string
        _dataAsString
        {
            get
            {
                return " songNumber=" + SongNumber;
            }
        }
    }
}
