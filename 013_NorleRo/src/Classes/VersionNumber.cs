/*
 * Three-part version numbers (major, minor, bug) with an optional date. Text such as "v1.2.3" is
 * split into bytes and read back through Deserialize, and Serialize writes the three parts as
 * bytes. As a result, each part survives a round trip only in the range 0 to 255. Comparison goes
 * part by part, and the relational and equality operators all build on CompareTo. The date never
 * affects ordering or equality.
 */
using System.Diagnostics.CodeAnalysis;

using NorleRo.Types;
using NorleRo.Generics;

namespace NorleRo.Classes;

public class VersionNumber : IComparable<VersionNumber>
{
    public static implicit operator VersionNumber(string s) => Parse(s);

    public Optional<DateTime> Date { get; private set; } = new();

    public ByteArray Serialize()
    {
        return (ByteArray)ByteList.Create([Major, Minor, Bug]);
    }
    /// <summary>
    /// Reads up to three leading bytes. Missing parts stay 0 and extra bytes are ignored, so the
    /// one-byte array [2] gives 2.0.0.
    /// </summary>
    public static VersionNumber Deserialize(ByteArray array)
    {
        VersionNumber result = new();
        if (array.Length >= 1)
            result.Major = array[0];
        if (array.Length >= 2)
            result.Minor = array[1];
        if (array.Length >= 3)
            result.Bug = array[2];
        return result;
    }
    /// <summary>
    /// An unparsable date leaves Date empty instead of failing the parse.
    /// </summary>
    public static VersionNumber Parse(string s, string date)
    {
        var version = Parse(s);
        if (DateTime.TryParse(date, out var dt)) version.Date = dt;
        return version;
    }
    /// <summary>
    /// Upper-cases the text, removes a leading V, splits on dots and turns each part into a byte.
    /// Parts that are not integers become 0, so "v1.2" gives 1.2.0 and "abc" gives 0.0.0.
    /// </summary>
    public static VersionNumber Parse(string s)
    {
        s = s.ToUpper().TrimStart("V");
        var values = s.Split(".").Select(v => (byte)(int.TryParse(v, out int r) ? r : 0));
        ByteList byteList = new(values);
        byteList.Pad(3, 0);
        return Deserialize(byteList.ToByteArray());
    }
    public int Major { get; set; }
    public int Minor { get; set; }
    public int Bug { get; set; }
    public bool IsValid => !ToByteArraySerializers.ToByteArray(ByteList.Create([Major, Minor, Bug])).ZeroOrFF();
    public void SetDate(DateTime time) => Date.Value = time;

    /// <summary>
    /// The date is appended only when requested and set, in the current culture's short date
    /// format.
    /// </summary>
    public string ToString(bool withDate)
    {
        var result = $"V{Major}.{Minor}.{Bug}";
        if (withDate && Date.HasValue)
            result += $" ({Date.Value.ToShortDateString()})";
        return result;
    }
    public override string ToString() => ToString(true);

    public VersionNumber()
    {
    }

    public VersionNumber(int major, int minor, int bug)
    {
        Major = major;
        Minor = minor;
        Bug = bug;
    }

    /// <summary>
    /// Compares Major, then Minor, then Bug, stopping at the first difference, so 1.10.0 is greater
    /// than 1.9.5.
    /// </summary>
    public int CompareTo([AllowNull] VersionNumber other)
    {
        int result = Major.CompareTo(other.Major);

        if (result == 0)
            result = Minor.CompareTo(other.Minor);

        if (result == 0)
            result = Bug.CompareTo(other.Bug);

        return result;
    }
    public bool Equals([AllowNull] VersionNumber other)
    {
        return CompareTo(other) == 0;
    }
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <summary>
    /// Each relational operator rejects a null operand with ArgumentNullException.
    /// </summary>
    public static bool operator <=(VersionNumber one, VersionNumber other)
    {
        if (one is null) throw new ArgumentNullException(nameof(one));
        if (other is null) throw new ArgumentNullException(nameof(other));
        return one.CompareTo(other) <= 0;
    }

    public static bool operator >=(VersionNumber one, VersionNumber other)
    {
        if (one is null) throw new ArgumentNullException(nameof(one));
        if (other is null) throw new ArgumentNullException(nameof(other));
        return one.CompareTo(other) >= 0;
    }

    public static bool operator <(VersionNumber one, VersionNumber other)
    {
        if (one is null) throw new ArgumentNullException(nameof(one));
        if (other is null) throw new ArgumentNullException(nameof(other));
        return one.CompareTo(other) < 0;
    }

    public static bool operator >(VersionNumber one, VersionNumber other)
    {
        if (one is null) throw new ArgumentNullException(nameof(one));
        if (other is null) throw new ArgumentNullException(nameof(other));
        return one.CompareTo(other) > 0;
    }

    /// <summary>
    /// Two nulls are equal and a single null is unequal. Otherwise the parts are compared through
    /// CompareTo, so versions with different dates still compare equal.
    /// </summary>
    public static bool operator ==(VersionNumber one, VersionNumber other)
    {
        if (ReferenceEquals(one, other)) return true;
        if (one is null || other is null) return false;
        return one.CompareTo(other) == 0;
    }

    public static bool operator !=(VersionNumber one, VersionNumber other)
    {
        return !(one == other);
    }
}
