/*
 * Wraps a system exclusive payload of any size; DataLength mirrors the Data array and reports 0
 * when Data is null, and the text form comes from the base class.
 */
namespace OtoMidi
{
    public class
    SystemExclusiveMessage
    :
        MidiMessage
    {
        public
        SystemExclusiveMessage()
        {
        }

        public override TYPE
        Type
        {
            get
            {
                return TYPE.SYSTEM_EXCLUSIVE;
            }
        }

        public override int
        DataLength
        {
            get
            {
                return Data != null ? Data.Length : 0;
            }
        }
    }
}
