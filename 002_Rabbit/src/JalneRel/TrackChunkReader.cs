using UnityEngine;
using System;
using System.Collections.Generic;
using OtoMidi;

namespace JalneRel {
public class TrackChunkReader : ChunkReader {
  public TrackChunkReader() {
  }

  protected override void FillInDataPortion(Chunk chunk, MidiStreamReader reader) {
    TrackChunk ch = (TrackChunk)chunk;

    // Event data size is the size of the remaining part of the chunk data,
    // because there is no counter to mark the end of this event data.
    reader.BytesRead = 0;

    MidiMessageReader messageReader = new MidiMessageReader(reader, ch.Length);
    MidiEventReader eventReader = new MidiEventReader(messageReader);

    var events = new List<MidiEvent>();

    // Reads until the whole chunk length is used; an event that overruns it still finishes, so the
    // loop can end past ch.Length.
    while (reader.BytesRead < ch.Length) {
      MidiEvent ev = eventReader.Read(chunk.Index);
      events.Add(ev);
    }

    ch.Events = events;
  }
}
}
