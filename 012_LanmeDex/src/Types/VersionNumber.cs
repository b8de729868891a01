/*
 * Holds a major.minor.bug version with an optional date, orders versions field by field, and fills
 * the numbers from a byte array through a ParamType.Version serializer. The date takes no part in
 * ordering, equality or hashing.
 */
using System;

using NorleRo.Classes;
using NorleRo.Generics;

namespace LanmeDex.Types
{
    public class VersionNumber : IComparable<VersionNumber>, IEquatable<VersionNumber>
    {
        public int Major { get; set; } = 0;
        public int Minor { get; set; } = 0;
        public int Bug   { get; set; } = 0;

        public Optional<DateTime> Date { get; } = new Optional<DateTime>();

        private ParamType.Version serializer = new ParamType.Version();

        public VersionNumber() { }

        public void SetDate(DateTime time) => Date.Value = time;


        public override string ToString()
        {
            string rt = $"V{Major}.{Minor}";
            // A zero bug number is omitted: 1,2,0 prints V1.2 and 1,2,3 prints V1.2.3.
            if (Bug > 0) rt += $".{Bug}";
            if (Date.HasValue) rt += " (" + Date.Value.ToShortDateString() + ")";
            return rt;
        }

        public VersionNumber(int major, int minor, int bug)
        {
            this.Major = major;
            this.Minor = minor;
            this.Bug = bug;
        }

        public int CompareTo(VersionNumber? other)
        {
            // Any instance sorts after null.
            if (other is null) return 1;
            int rt = Major.CompareTo(other.Major);
            if (rt == 0) rt = Minor.CompareTo(other.Minor);
            if (rt == 0) rt = Bug.CompareTo(other.Bug);
            return rt;
        }

        public void initFromArray(ByteArray value)
        {
            // Only the three numbers are replaced; a date already set stays.
            var version = serializer.Intermediate.ToTarget(value);
            Major = version.Major;
            Minor = version.Minor;
            Bug = version.Bug;
        }

        public bool Equals(VersionNumber? other) => (CompareTo(other) == 0);

        public override int GetHashCode()
        {
            // Hashes the same three fields that CompareTo uses, so equal versions hash alike.
            return HashCode.Combine(Major, Minor, Bug);
        }
    }
}
