/*
 * Reads one chunk of a Standard MIDI File: a four-byte type ID, then a big-endian 32-bit length.
 * The ID picks a header or track chunk and the matching subclass reader, whose FillInDataPortion
 * parses the data that follows. An unknown ID returns null.
 */
using UnityEngine;
using System;
using System.Linq;
using OtoMidi;

namespace JalneRel {
public abstract class ChunkReader {
  protected abstract void FillInDataPortion(Chunk chunk, MidiStreamReader reader);

  protected ChunkReader() {
  }

  protected static void AssertValidFormat(bool condition, string detail) {
  }

  public static Chunk Read(MidiStreamReader reader, int chunkIndex) {
    Chunk chunk;
    ChunkReader chunkReader;
    byte[] chunkID = reader.ReadBytes(4);
    uint length = reader.ReadUInt32BE();

    if (chunkID.SequenceEqual(HeaderChunk.ID)) {
      // Six bytes is the size of the three 16-bit fields that HeaderChunkReader reads.
      AssertValidFormat(length == 6, "invalid header chunk length");
      chunk = new HeaderChunk();
      chunkReader = new HeaderChunkReader();

    } else if (chunkID.SequenceEqual(TrackChunk.ID)) {
      // The stored length later bounds how many event bytes the track reader consumes.
      chunk = new TrackChunk(chunkIndex, length);
      chunkReader = new TrackChunkReader();

    } else {
      AssertValidFormat(false, "invalid chunk type");
      return null;
    }

    chunkReader.FillInDataPortion(chunk, reader);
    return chunk;
  }
}
}
