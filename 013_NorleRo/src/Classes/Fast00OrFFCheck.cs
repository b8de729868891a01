/*
 * Tests whether a buffer is entirely 0x00 or entirely 0xFF. It compares the buffer chunk by chunk
 * against one of two filled sample buffers made once per instance, so each call allocates no
 * buffer of the target's size.
 */
using NorleRo.Types.Integer;

namespace NorleRo.Classes;

public sealed class Fast00OrFFCheck(int SampleCount = 512)
{
    private readonly int sampleCount = SampleCount;
    private ByteArray _ff = new(SampleCount.AsRange(0).Select(_=>(byte)0xFF).ToArray());
    private ByteArray _00 = new(SampleCount.AsRange(0).Select(_=>(byte)0).ToArray());

    public bool All00(ByteArray arr)
    {
        return CompareByParts(_00.Span, arr.Span);
    }

    public bool AllFF(ByteArray arr)
    {
        return CompareByParts(_ff.Span, arr.Span);
    }

    /// <summary>
    /// Checks the tail that is not a whole block against the start of the sample, then each full
    /// block, so the sample must be exactly sampleCount bytes. Example: with 512 and a 1100-byte
    /// target, the last 76 bytes are checked first, then bytes 0 to 1023 as two blocks. An empty
    /// target returns true.
    /// </summary>
    private bool CompareByParts(ReadOnlySpan<byte> sampleSpan, ReadOnlySpan<byte> target)
    {
        if (target.Length <= sampleCount)
            return sampleSpan[..target.Length].SequenceEqual(target.Slice(0, target.Length));

        var remainder = target.Length % sampleCount;
        if (remainder > 0)
        {
            if (!sampleSpan[..remainder].SequenceEqual(target[^remainder..]))
                return false;
        }

        var blocks = target.Length / sampleCount;
        for (int i = 0; i < blocks; i++)
            if (!sampleSpan.SequenceEqual(target.Slice(i * sampleCount, sampleCount)))
                return false;

        return true;
    }
}
