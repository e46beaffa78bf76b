using System;
using System.IO;
using System.Linq;
using System.Text;

namespace selroRa.Core
{
    /// <summary>
    /// A BinaryWriter that writes numbers in the byte order it is given.
    /// </summary>
    public class EndianessAwareWriter : BinaryWriter
    {
        private readonly Endianess endianess;

        public EndianessAwareWriter(Stream output, Endianess endianess, bool leaveOpen) : base(output, Encoding.UTF8, leaveOpen)
        {
            this.endianess = endianess;
        }

        public void WriteUInt32(uint value)
        {
            WriteBytes(BitConverter.GetBytes(value), false);
        }

        public void WriteInt32(int value)
        {
            WriteBytes(BitConverter.GetBytes(value), false);
        }

        /// <summary>
        /// Raw bytes are written as they are; otherwise they are taken as a number in the
        /// machine's order and put in the writer's.
        /// </summary>
        public void WriteBytes(byte[] bytes, bool raw)
        {
            if (!raw && BitConverter.IsLittleEndian != (endianess == Endianess.LittleEndian))
            {
                bytes = bytes.Reverse().ToArray();
            }

            Write(bytes);
        }
    }
}
