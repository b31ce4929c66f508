/*
 * Writes one stored, uncompressed deflate block. It writes three header bits (the final flag plus
 * block type 00), pads to a byte boundary, writes the length and its one's complement, then copies
 * that many raw bytes from the input and advances the input by the same amount.
 */
using System;

namespace Unity.IO.Compression
{
    internal class CopyEncoder
    {
        private const int PaddingSize = 5;
        private const int MaxUncompressedBlockSize = 65536;        //place a constraint on the size of individual uncompressed blocks

        public CopyEncoder()
        {
        }

        public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
        {
            int count = 0;
            if (input != null)
            {
                // Reserves PaddingSize bytes for the header and length fields and also subtracts
                // the pending bit count as extra margin.
                int freeSpace = output.FreeBytes - PaddingSize - output.BitsInBuffer;
                count = Math.Min(input.Count, freeSpace);

                //when copying take into consideration the maximum uncompressed block size
                if (count > MaxUncompressedBlockSize - PaddingSize)
                    count = MaxUncompressedBlockSize - PaddingSize;
            }

            if (isFinal)
                output.WriteBits(3, 1);
            else
                output.WriteBits(3, 0);

            output.FlushBits();        // Pad to byte boundary

            // A null input or zero count still yields a valid empty block, with LEN 0 and NLEN
            // 0xFFFF.
            WriteLenNLen((UInt16)count, output);
            
            if (input != null && count > 0)
            {
                output.WriteBytes(input.Buffer, input.StartIndex, count);
                input.ConsumeBytes(count);
            }
        }

        private void WriteLenNLen(UInt16 len, OutputBuffer output)
        {
            output.WriteUInt16(len);
            // NLEN is the bitwise complement of LEN, for example LEN 0x0005 gives NLEN 0xFFFA.
            UInt16 negLen = (UInt16)(~len);
            output.WriteUInt16(negLen);
        }
    }
}
