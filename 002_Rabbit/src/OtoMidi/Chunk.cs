/*
 * Holds a chunk header (a numeric index, the raw ID bytes and the declared length) and gives it a
 * text form for display.
 */
using System.Linq;

namespace OtoMidi
{
    public abstract class
    Chunk
    {
        public int Index;
        public readonly byte[] Id;
        public uint Length;

        protected
        Chunk(int index, byte[] id, uint length)
        {
            Index = index;
            Id = id;
            Length = length;
        }

        public string
        IdString
        {
            get
            {
                // Maps each byte to the char with the same code, so bytes 0x41 0x42 give "AB"; an
                // empty Id gives an empty string.
                return
                    Id.Aggregate(
                        string.Empty,
                        (str, b) => str + (char)b);
            }
        }

        public override string
        ToString()
        {
            return
                "<chunk" +
                " id=" + "\"" + IdString + "\"" +
                " length=" + Length +
                ">";
        }
    }
}
