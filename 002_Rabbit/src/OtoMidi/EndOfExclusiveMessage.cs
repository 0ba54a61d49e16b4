/*
 * Marks the end of a system exclusive message; it reports END_OF_EXCLUSIVE as its type and
 * declares no data bytes, so DataLength is 0.
 */
namespace OtoMidi
{
    public class
    EndOfExclusiveMessage
    :
        MidiMessage
    {
        public
        EndOfExclusiveMessage()
        {
        }

        public override TYPE
        Type
        {
            get
            {
                return TYPE.END_OF_EXCLUSIVE;
            }
        }

        public override int
        DataLength
        {
            get
            {
                return 0;
            }
        }
    }
}
