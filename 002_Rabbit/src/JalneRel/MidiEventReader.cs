/*
 * Reads one track event: a variable-length delta time, followed by the message that
 * MidiMessageReader parses from the same stream.
 */
using UnityEngine;
using OtoMidi;

namespace JalneRel {
public class MidiEventReader {
  protected MidiMessageReader _reader;

  public MidiEventReader(MidiMessageReader reader) {
    _reader = reader;
  }

  public MidiEvent Read(int chunkIndex) {
    uint deltaTime = _reader.BaseReader.ReadVariableLengthQuantity();
    MidiMessage message = _reader.Read(chunkIndex);
    MidiEvent ev = new MidiEvent(deltaTime, message);

    return ev;
  }
}
}
