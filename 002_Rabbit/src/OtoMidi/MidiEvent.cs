/*
 * Pairs a MIDI message with the delta time that comes before it, and prints both as an event tag
 * that wraps the message's own text.
 */
namespace OtoMidi
{
    public class
    MidiEvent
    {
        public uint DeltaTime;
        public MidiMessage Message;

        public
        MidiEvent(uint deltaTime, MidiMessage message)
        {
            DeltaTime = deltaTime;
            Message = message;
        }

        public override string
        ToString()
        {
            return
                "<event" +
                " deltaTime=" + DeltaTime +
                ">" +
                    Message +
                "</event>";
        }
    }
}
