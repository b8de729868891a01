/*
 * Attribute recording a bit width for a field or property, read-only after construction; Inherited
 * = false keeps it from passing to overriding members.
 */
namespace LanmeDex.Types.Attributes;

[System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Property, Inherited = false)]
public sealed class BitCountAttribute : Attribute
{
    public int BitCount { get; }

    // This is a positional argument
    public BitCountAttribute(int bitCount)
    {
        BitCount = bitCount;
    }
}
