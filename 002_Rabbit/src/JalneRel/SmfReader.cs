/*
 * Reads a whole Standard MIDI File from one sequential stream into a list. The header chunk comes
 * first at index 0. Then come as many track chunks as the header's NumTracks, each given its
 * position, so tracks are numbered from 1.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using OtoMidi;

namespace JalneRel {
public class SmfReader {
  public SmfReader() {
  }

  protected static void AssertValidFormat(bool condition, string detail) {
  }

  public static List<Chunk> Read(byte[] smfData) {
    var memStream = new MemoryStream(smfData);
    var chunks = Read(memStream);
    // The memory stream is closed once all chunks are read; the returned chunks hold their own
    // data.
    memStream.Close();
    return chunks;
  }

  public static List<Chunk> Read(Stream stream) {
    var chunks = new List<Chunk>();
    var reader = new MidiStreamReader(stream);

    var headerChunk = JalneRel.ChunkReader.Read(reader, 0) as HeaderChunk;
    AssertValidFormat(headerChunk != null, "first chunk is not a header chunk");
    chunks.Add(headerChunk);

    for (int i = 0; i < headerChunk.NumTracks; ++i) {
      // The index passed is i + 1, which MidiMessageReader turns back into a zero-based track
      // number.
      var trackChunk = JalneRel.ChunkReader.Read(reader, i + 1) as TrackChunk;
      AssertValidFormat(trackChunk != null, "a chunk other than track found");
      chunks.Add(trackChunk);
    }

    return chunks;
  }
}
}
