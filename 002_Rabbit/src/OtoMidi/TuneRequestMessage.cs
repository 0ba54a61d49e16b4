/*
 * Represents a tune request, which carries no data: Type is TUNE_REQUEST and DataLength is 0.
 */
namespace OtoMidi
{
    public class
    TuneRequestMessage
    :
        MidiMessage
    {
        public
        TuneRequestMessage()
        {
        }

        public override TYPE
        Type
        {
            get
            {
                return TYPE.TUNE_REQUEST;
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
