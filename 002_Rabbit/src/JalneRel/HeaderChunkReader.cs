/*
 * Fills a header chunk from its data: format, track count and division, each a big-endian 16-bit
 * value, with division read as signed.
 */
using UnityEngine;
using OtoMidi;

namespace JalneRel {
public class HeaderChunkReader : ChunkReader {
  public HeaderChunkReader() {
  }

  protected override void FillInDataPortion(Chunk chunk, MidiStreamReader reader) {
    HeaderChunk ch = (HeaderChunk)chunk;

    ch.Format = reader.ReadUInt16BE();
    ch.NumTracks = reader.ReadUInt16BE();
    ch.Division = reader.ReadInt16BE();
  }
}
}
