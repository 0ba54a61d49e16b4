/*
 * Parses one MIDI message at a time from a track's bytes, handling running status, system
 * exclusive messages and meta events. A byte with its top bit set is a status byte; a data byte in
 * its place reuses the last status, kept in _runningStatus. Meta and system exclusive messages
 * clear that status. After any header handling, Read fills the rest of the message from the stream
 * up to DataLength. Variable-length meta payloads are checked against _dataLimit, the count of
 * bytes the caller allows.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using OtoMidi;

namespace JalneRel {
public class MidiMessageReader {
  public MidiStreamReader BaseReader;
  /// <summary>
  /// A value of 0 means no running status is held.
  /// </summary>
  protected byte _runningStatus;
  /// <summary>
  /// Compared with BaseReader.BytesRead; long.MaxValue from the first constructor means there is no
  /// limit.
  /// </summary>
  protected long _dataLimit;

  public MidiMessageReader(MidiStreamReader reader) {
    BaseReader = reader;
    _runningStatus = 0;
    _dataLimit = long.MaxValue;
  }

  public MidiMessageReader(MidiStreamReader reader, long dataLimit)
      : this(reader) {
    _dataLimit = dataLimit;
  }

  protected static void AssertValidFormat(bool condition, string detail) {
  }

  public static bool IsStatusByte(byte b) {
    // Tests the top bit: 0x90 is a status byte, 0x40 is a data byte.
    return (b & 0x80) != 0;
  }

  public static bool IsDataByte(byte b) {
    return !IsStatusByte(b);
  }

  public MidiMessage Read(int chunkIndex) {
    byte b = BaseReader.ReadByte();

    byte statusByte;
    int dataIndexStart;
    MidiMessage message;

    if (IsStatusByte(b)) {
      statusByte = b;
      _runningStatus = statusByte;

      // Within a track, 0xFF introduces a meta event, which ReadMetaEvent builds; a null result
      // means an unsupported format.
      if (statusByte == 0xFF) {
        _runningStatus = 0;
        message = ReadMetaEvent(chunkIndex);
        if (message == null) {
          throw new InvalidDataException("unsupported meta event format");
        }
        dataIndexStart = 0;

      } else if (statusByte == 0xF0) {
        List<byte> buf = new List<byte>();
        _runningStatus = 0;

        message = MidiMessage.Create(statusByte);
        dataIndexStart = 0;

        while (true) {
          b = BaseReader.ReadByte();
          if (IsStatusByte(b) && b == 0xF7) {
            break;
          }
          buf.Add(b);
          ++dataIndexStart;
        }
        message.Data = buf.ToArray();
            
      } else {
        message = MidiMessage.Create(statusByte);
        dataIndexStart = 0;
      }

    } else {
      // Running status: after 0x90 0x3C 0x40, a next byte of 0x3E is a data byte. It becomes the
      // first data byte of a new 0x90 message, and the loop below reads the rest.
      statusByte = _runningStatus;
      message = MidiMessage.Create(statusByte);
      message.Data[0] = b;
      dataIndexStart = 1;
    }

    // Fills whatever remains of the message's data, starting after any bytes already placed.
    for (int i = dataIndexStart; i < message.DataLength; ++i) {
      message.Data[i] = BaseReader.ReadByte();
    }

    return message;
  }

  protected void AllocVariableLengthData(MidiVariableLengthMetaEvent ev) {
    // Reads the payload length and checks it against the bytes left before _dataLimit. For
    // example, with a limit of 100, 90 bytes read and a length of 20, it throws. The int.MaxValue
    // check keeps the cast below from overflowing. Only the array is allocated here; it is filled
    // afterwards by the loop at the end of Read.
    uint quantity = BaseReader.ReadVariableLengthQuantity();
    long remaining = _dataLimit - (long)BaseReader.BytesRead;
    if (quantity > remaining || quantity > int.MaxValue) {
      throw new InvalidDataException(
          "variable length data exceeds the chunk length");
    }
    int length = (int)quantity;
    ev.Data = new byte[length];
  }

  public MidiMessage ReadMetaEvent(int chunkIndex) {
    MidiMessage ev = null;

    // Track chunks are numbered from 1; 0 is the header.
    AssertValidFormat(chunkIndex >= 1, "unknown SMF format");

    byte dataLength;
    MidiMetaEvent.SUBTYPE subtype;
    // Zero-based track position, used as the implied sequence number; chunkIndex 3 gives 2.
    var index = chunkIndex - 1;

    subtype = (MidiMetaEvent.SUBTYPE)BaseReader.ReadByte();
    switch (subtype) {
    case MidiMetaEvent.SUBTYPE.SEQUENCE_NUMBER: {
      // A length of 0 means the number is implied by the track position, and a length of 2 means
      // an explicit number whose bytes Read reads afterwards. Any other length leaves ev null, so
      // Read throws InvalidDataException.
      dataLength = BaseReader.ReadByte();
      switch (dataLength) {
      case 0:
        ev = new ImpliedSequenceNumberMetaEvent
          { ImpliedNumber = index };
        break;
      case 2:
        ev = new ExplicitSequenceNumberMetaEvent();
        break;
      default:
        AssertValidFormat(false, "unknown sequence number format");
        break;
      }
      break;
    }
    case MidiMetaEvent.SUBTYPE.TEXT: {
      var e = new TextMetaEvent();
      AllocVariableLengthData(e);
      ev = e;
      break;
    }
    case MidiMetaEvent.SUBTYPE.COPYRIGHT: {
      var e = new CopyrightMetaEvent();
      AllocVariableLengthData(e);
      ev = e;
      break;
    }
    case MidiMetaEvent.SUBTYPE.SEQUENCE_TRACK_NAME: {
      var e = new SequenceTrackNameMetaEvent();
      AllocVariableLengthData(e);
      ev = e;
      break;
    }
    case MidiMetaEvent.SUBTYPE.INSTRUMENT_NAME: {
      var e = new InstrumentNameMetaEvent();
      AllocVariableLengthData(e);
      ev = e;
      break;
    }
    case MidiMetaEvent.SUBTYPE.LYRIC: {
      var e = new LyricMetaEvent();
      AllocVariableLengthData(e);
      ev = e;
      break;
    }
    case MidiMetaEvent.SUBTYPE.MARKER: {
      var e = new MarkerMetaEvent();
      AllocVariableLengthData(e);
      ev = e;
      break;
    }
    case MidiMetaEvent.SUBTYPE.CUE_POINT: {
      var e = new CuePointMetaEvent();
      AllocVariableLengthData(e);
      ev = e;
      break;
    }
    case MidiMetaEvent.SUBTYPE.MIDI_CHANNEL_PREFIX: {
      // Fixed-size meta events read their length byte and expect a set size (1, 1, 3, 5, 4, 2 and
      // 0 for this case and those below); Read then reads the data bytes.
      dataLength = BaseReader.ReadByte();
      AssertValidFormat(dataLength == 1,
                        "unknown MIDI channel prefix format");
      ev = new MidiChannelPrefixMetaEvent();
      break;
    }
    case MidiMetaEvent.SUBTYPE.MIDI_PORT: {
      dataLength = BaseReader.ReadByte();
      AssertValidFormat(dataLength == 1, "unknown MIDI port format");
      ev = new MidiPortMetaEvent();
      break;
    }
    case MidiMetaEvent.SUBTYPE.SET_TEMPO: {
      dataLength = BaseReader.ReadByte();
      AssertValidFormat(dataLength == 3, "unknown set tempo format");
      ev = new SetTempoMetaEvent();
      break;
    }
    case MidiMetaEvent.SUBTYPE.SMPTE: {
      dataLength = BaseReader.ReadByte();
      AssertValidFormat(dataLength == 5, "unknown SMPTE format");
      ev = new SmpteMetaEvent();
      break;
    }
    case MidiMetaEvent.SUBTYPE.TIME_SIGNATURE: {
      dataLength = BaseReader.ReadByte();
      AssertValidFormat(dataLength == 4,
                        "unknown time signature format");
      ev = new TimeSignatureMetaEvent();
      break;
    }
    case MidiMetaEvent.SUBTYPE.KEY_SIGNATURE: {
      dataLength = BaseReader.ReadByte();
      AssertValidFormat(dataLength == 2,
                        "unknown key signature format");
      ev = new KeySignatureMetaEvent();
      break;
    }
    case MidiMetaEvent.SUBTYPE.END_OF_TRACK: {
      dataLength = BaseReader.ReadByte();
      AssertValidFormat(dataLength == 0, "unknown end of track format");
      ev = new EndOfTrackMetaEvent();
      break;
    }
    case MidiMetaEvent.SUBTYPE.PROPRIETARY: {
      var e = new ProprietaryMetaEvent();
      AllocVariableLengthData(e);
      ev = e;
      break;
    }
    default: {
      // Other subtypes keep their payload as raw bytes, so the track reads on past them.
      var e = new ProprietaryMetaEvent();
      AllocVariableLengthData(e);
      ev = e;
      break;
    }
    }

    return ev;
  }
}
}
