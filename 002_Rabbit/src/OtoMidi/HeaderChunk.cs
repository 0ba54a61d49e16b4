namespace OtoMidi
{
    /// <summary>
    /// The "MThd" chunk: file format, number of track chunks and time division.
    /// </summary>
    public class
    HeaderChunk
    :
        Chunk
    {
        public static readonly byte[] ID = { (byte)'M', (byte)'T', (byte)'h', (byte)'d' };

        public int Format;
        public int NumTracks;
        /// <summary>
        /// Ticks per quarter note when positive; a negative value is SMPTE timing.
        /// </summary>
        public int Division;

        /// <summary>
        /// The header is always the first chunk (index 0) and its data portion is six bytes.
        /// </summary>
        public
        HeaderChunk()
        :
            base(0, ID, 6)
        {
        }

        public override string
        ToString()
        {
            return
                "<chunk" +
                " id=" + "\"" + IdString + "\"" +
                " length=" + Length +
                " format=" + Format +
                " numTracks=" + NumTracks +
                " division=" + Division +
                "/>";
        }
    }
}
