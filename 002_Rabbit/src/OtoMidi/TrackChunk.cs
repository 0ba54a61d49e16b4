/*
 * Holds one MIDI track chunk: ID is the four ASCII bytes "MTrk" passed to the Chunk base, and
 * Events starts empty and is appended to in file order.
 */
using System.Collections.Generic;

namespace OtoMidi
{
    /// <summary>
    /// An "MTrk" chunk: the events of one track, in file order.
    /// </summary>
    public class
    TrackChunk
    :
        Chunk
    {
        public static readonly byte[] ID = { (byte)'M', (byte)'T', (byte)'r', (byte)'k' };

        public List<MidiEvent> Events;

        public
        TrackChunk(int index, uint length)
        :
            base(index, ID, length)
        {
            Events = new List<MidiEvent>();
        }

        public override string
        ToString()
        {
            var str = base.ToString();
            foreach (var ev in Events)
            {
                // Appends each event's string form after the base header, then closes with
                // </chunk>.
                str += ev;
            }
            return str + "</chunk>";
        }
    }
}
