/*
 * Compares two byte arrays at construction and stores four results: whether they match, whether
 * their lengths match, one result per position, and the positions that differ. Before positions
 * are paired, the shorter array is passed through Edit().Pad with the longer length and 0x00.
 */
using System.Diagnostics;
namespace NorleRo.Classes.DataArray
{
    [DebuggerDisplay("{_debuggerDisplay()}")]
    public sealed class ByteArrayEqualityResult
    {
        public bool IsEqual { get; set; } = true;
        public bool SameLength { get; set; } = true;
        public List<result> All { get; set; } = new List<result>();
        public List<result> Diff { get; set; } = new List<result>();
        public ByteArrayEqualityResult(ByteArray first, ByteArray other)
        {
            compare(first, other);
        }
        /// <summary>
        /// IsEqual is checked first and SameLength second, so a length mismatch is shown instead of
        /// a diff count.
        /// </summary>
        string _debuggerDisplay()
        {
            if (IsEqual) return "Is Equal";
            if (!SameLength) return "Lengths not matching";
            return $"Diff in {Diff.Count} positions";
        }
        void compare(ByteArray first, ByteArray other)
        {
            // Both flags are taken before padding, so they describe the original arrays, while All
            // and Diff are built from the padded ones.
            IsEqual = first.SequenceEqual(other);
            SameLength = first.Length == other.Length;
            if (first.Length < other.Length)
                first = first.Edit().Pad(other.Length, 0x00);
            else if (other.Length < first.Length)
                other = other.Edit().Pad(first.Length, 0x00);
            int n = 0;
            // After padding both lengths match, so Zip pairs every position.
            foreach ((byte First, byte Second) in first.ToArray().Zip(other.ToArray()))
            {
                All.Add(new result(n++, First, Second));
            }
            Diff = All.Where(r => r.IsEqual == false).ToList();
        }
        public record result(int Position, byte First, byte Second)
        {
            public bool IsEqual => First == Second;
            public string Text
            {
                get
                {
                    if (IsEqual == false) return "Not Equal";
                    return "";
                }
            }
            public override string ToString()
            {
                return $"[i: {Position}]   {First:x2} <-> {Second:x2} {Text}"!;
            }
        }
    }
}
