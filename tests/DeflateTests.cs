using System.IO;
using System.IO.Compression;
using System.Linq;
using Unity.IO.Compression;
using Xunit;

// L1: stored deflate blocks through CopyEncoder with the game's DeflateInput and OutputBuffer.
public class DeflateTests
{
    static byte[] Inflate(byte[] data, int count)
    {
        var result = new MemoryStream();
        new DeflateStream(new MemoryStream(data, 0, count), CompressionMode.Decompress).CopyTo(result);
        return result.ToArray();
    }

    [Fact]
    public void FinalStoredBlockInflatesBackToTheInput()
    {
        var bytes = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
        var buffer = new byte[400];
        var output = new OutputBuffer(buffer);
        var input = new DeflateInput { Buffer = bytes, Count = bytes.Length };
        new CopyEncoder().GetBlock(input, output, true);
        Assert.Equal(305, output.BytesWritten);
        Assert.Equal(0, input.Count);
        Assert.Equal(bytes, Inflate(buffer, output.BytesWritten));
    }

    [Fact]
    public void NonFinalBlockThenFinalBlockInflateToBothParts()
    {
        var buffer = new byte[64];
        var output = new OutputBuffer(buffer);
        new CopyEncoder().GetBlock(new DeflateInput { Buffer = new byte[] { 1, 2, 3 }, Count = 3 }, output, false);
        new CopyEncoder().GetBlock(new DeflateInput { Buffer = new byte[] { 9, 8, 7, 6 }, StartIndex = 1, Count = 3 }, output, true);
        Assert.Equal(new byte[] { 1, 2, 3, 8, 7, 6 }, Inflate(buffer, output.BytesWritten));
    }

    [Fact]
    public void BlockIsCappedByTheOutputsFreeSpace()
    {
        var buffer = new byte[20];
        var output = new OutputBuffer(buffer);
        var input = new DeflateInput { Buffer = new byte[100], Count = 100 };
        new CopyEncoder().GetBlock(input, output, true);
        Assert.Equal(20, output.BytesWritten);
        Assert.Equal(85, input.Count);
        Assert.Equal(new byte[] { 1, 15, 0, 240, 255 }, buffer.Take(5));
    }

    [Fact]
    public void NullInputWritesAnEmptyBlock()
    {
        var buffer = new byte[8];
        var output = new OutputBuffer(buffer);
        new CopyEncoder().GetBlock(null, output, true);
        Assert.Equal(new byte[] { 1, 0, 0, 255, 255 }, buffer.Take(output.BytesWritten));
        Assert.Empty(Inflate(buffer, output.BytesWritten));
    }
}
