/*
 * Declares attributes that place fields within a byte array. A position attribute turns a pair of
 * byte indices into a start byte, a byte count and an endianness, while a count attribute records
 * only size and endianness and can later be pinned to an absolute start. Other attributes carry a
 * total size or a reserved mark, and an extension reads a type's byte count.
 */
using NorleRo.Classes;
using NorleRo.Reflexion;

namespace LanmeDex.Types.Attributes;

public class FieldSizeAttribute : Attribute
{
    public FieldSizeAttribute(int totalSize)
    {
        TotalSize = totalSize;
    }

    public int TotalSize { get; set; }
}

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class ReservedAttribute : Attribute
{
    public ReservedAttribute()
    {
    }
}

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class BytePositionAttribute : Attribute
{
    /// <summary>
    /// A single index delegates with equal bounds, giving one little-endian byte.
    /// </summary>
    public BytePositionAttribute(int SingleBytePosition) : this(SingleBytePosition, SingleBytePosition)
    {
    }

    public Endian Endian { get; set; } = Endian.Little;
    /// <summary>
    /// Null when only a size is known, as ByteCountAttribute leaves it; the internal setters keep
    /// positions coming from constructors or AbsolutePosition.
    /// </summary>
    public int? StartByte { get; internal set; }
    public int ByteCount { get; internal set; }

    /// <summary>
    /// The order of the indices chooses endianness: (2, 5) gives little-endian, start 2, count 4;
    /// (5, 2) gives big-endian, start 2, count (5 - 2) + 1 = 4; equal indices give one
    /// little-endian byte.
    /// </summary>
    public BytePositionAttribute(int LSByte, int MSByte)
    {
        if (LSByte == MSByte)
        {
            Endian = Endian.Little;
            StartByte = LSByte;
            ByteCount = 1;
            return;
        }

        if (LSByte <= MSByte)
        {
            Endian = Endian.Little;
            StartByte = LSByte;
            ByteCount = (MSByte - LSByte) + 1;
            return;
        }

        Endian = Endian.Big;
        StartByte = MSByte;
        ByteCount = (LSByte - MSByte) + 1;
    }

    /// <summary>
    /// Leaves StartByte null, ByteCount 0 and little-endian, for object initializers such as
    /// AbsolutePosition's and for ByteStructAttribute.
    /// </summary>
    internal BytePositionAttribute()
    {
    }
}

[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
public class ByteStructAttribute : BytePositionAttribute
{
    public ByteStructAttribute()
    {
    }
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
public class ByteCountAttribute : BytePositionAttribute
{
    /// <summary>
    /// The base call fixes a position only to be overwritten: count and endianness are replaced and
    /// StartByte is cleared to null.
    /// </summary>
    public ByteCountAttribute(int Count, Endian endian = Endian.Little) : base(0, 0)
    {
        this.ByteCount = Count;
        this.Endian = endian;
        this.StartByte = null;
    }

    /// <summary>
    /// Copies size and endianness into a new attribute with a fixed start; a count of 4 pinned at 8
    /// covers bytes 8 to 11.
    /// </summary>
    public BytePositionAttribute AbsolutePosition(int startbyte)
    {
        return new BytePositionAttribute
        {
            StartByte = startbyte,
            ByteCount = this.ByteCount,
            Endian = this.Endian
        };
    }
}

public class BigEndianCountAttribute : ByteCountAttribute
{
    public BigEndianCountAttribute(int Count) : base(Count, Endian.Big)
    {
    }
}

public static class BytePositionAttributeExtensions
{
    /// <summary>
    /// Returns the ByteCount of the type's ByteCountAttribute, or 0 when TryGetAttribute finds
    /// none.
    /// </summary>
    public static int GetByteCount(this Type self)
    {
        if (self.TryGetAttribute<ByteCountAttribute>(out var a))
        {
            return a.ByteCount;
        }

        return 0;
    }
}
