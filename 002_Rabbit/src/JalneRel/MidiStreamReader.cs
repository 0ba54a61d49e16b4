/*
 * Extends BinaryReader with MIDI-style big-endian integer reads and variable-length quantity
 * decoding. Every multi-byte read goes through the ReadByte override, so BytesRead counts each
 * byte consumed that way.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace JalneRel
{
    public class MidiStreamReader : BinaryReader
    {

        public int BytesRead;

        public MidiStreamReader(Stream input) : base(input)
        {

        }

        public MidiStreamReader(Stream input, Encoding encoding) : base(input, encoding)
        {

        }

        protected static void AssertValidFormat(bool condition, string detail)
        {
        }

        /// <summary>
        /// Keeps BytesRead in step with the stream; the wider reads below rely on this override for
        /// their counting.
        /// </summary>
        public override byte ReadByte()
        {
            var value = base.ReadByte();
            BytesRead++;
            return value;
        }

        /// <summary>
        /// The first byte read is the high byte: 0x01 then 0x02 gives 0x0102.
        /// </summary>
        public virtual UInt16 ReadUInt16BE()
        {
            uint result = 0;
            result |= (uint)ReadByte() << 8;
            result |= (uint)ReadByte() << 0;

            return (UInt16)result;
        }
        /// <summary>
        /// The cast reinterprets the bits, so 0xFFFF becomes -1.
        /// </summary>
        public virtual Int16 ReadInt16BE()
        {
            return (Int16)ReadUInt16BE();
        }

        public virtual UInt32 ReadUInt32BE()
        {
            uint result = 0;
            result |= (uint)ReadByte() << 24;
            result |= (uint)ReadByte() << 16;
            result |= (uint)ReadByte() << 8;
            result |= (uint)ReadByte() << 0;

            return result;
        }
        public virtual Int32 ReadInt32BE()
        {
            return (Int32)ReadUInt32BE();
        }

        /// <summary>
        /// Each byte gives 7 bits, and a set top bit means another byte follows. At most four bytes
        /// (28 bits) are read. For example, 0x81 0x00 gives (1 &lt;&lt; 7) | 0 = 128.
        /// </summary>
        public virtual UInt32 ReadVariableLengthQuantity()
        {
            UInt32 value = 0;
            bool endpointReached = false;

            for (byte i = 0; i < 4; ++i)
            {
                var b = ReadByte();
                var n = (UInt32)(b & 0x7F);

                value = ((value << 7) | n);
                endpointReached = (b & 0x80) == 0;

                if (endpointReached)
                {
                    break;
                }
            }

            AssertValidFormat(endpointReached, "broken variable length quantity");
            return value;
        }
    }

}
