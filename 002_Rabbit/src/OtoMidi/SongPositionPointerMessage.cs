/*
 * Models a song position pointer; the base class's _dataAsUInt14LE reader combines its two data
 * bytes into PositionInBeats, and no channel is involved.
 */
namespace OtoMidi
{
    public class
    SongPositionPointerMessage
    :
        MidiMessage
    {
        public
        SongPositionPointerMessage()
        {
        }

        public override TYPE
        Type
        {
            get
            {
                return TYPE.SONG_POSITION_POINTER;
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
        PositionInBeats
        {
            get
            {
                // Uses the same two-byte reader as PitchWheelChangeMessage.Change; Data must hold
                // at least two bytes.
                return _dataAsUInt14LE;
            }
        }

        protected override string
        _dataAsString
        {
            get
            {
                return " positionInBeats=" + PositionInBeats;
            }
        }
    }
}
