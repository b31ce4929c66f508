using System;

namespace Unity.IO.Compression
{
    /// <summary>
    /// Writes bits and bytes into the byte array it is given. Bits go in least-significant first,
    /// the order deflate uses.
    /// </summary>
    internal class OutputBuffer
    {
        private readonly byte[] byteBuffer;
        private int pos;            // bytes written so far
        private uint bitBuf;        // bits not yet written, the first in the lowest place
        private int bitCount;

        public OutputBuffer(byte[] output)
        {
            byteBuffer = output;
        }

        public int BytesWritten { get { return pos; } }

        public int FreeBytes { get { return byteBuffer.Length - pos; } }

        // Whole bytes that the buffered bits will take once written.
        public int BitsInBuffer { get { return (bitCount + 7) / 8; } }

        public void WriteBits(int n, uint bits)
        {
            bitBuf |= bits << bitCount;
            bitCount += n;
            while (bitCount >= 8)
            {
                byteBuffer[pos++] = (byte)bitBuf;
                bitBuf >>= 8;
                bitCount -= 8;
            }
        }

        // Pads the buffered bits with zeros to a byte boundary and writes them.
        public void FlushBits()
        {
            if (bitCount > 0)
                WriteBits(8 - bitCount, 0);
        }

        // Little-endian, as deflate stores LEN and NLEN.
        public void WriteUInt16(UInt16 value)
        {
            WriteBits(16, value);
        }

        // Copies raw bytes; the buffer must be on a byte boundary (after FlushBits).
        public void WriteBytes(byte[] array, int offset, int count)
        {
            Array.Copy(array, offset, byteBuffer, pos, count);
            pos += count;
        }
    }
}
