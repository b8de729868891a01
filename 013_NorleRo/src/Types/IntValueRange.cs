using NorleRo.Classes;

namespace NorleRo.Types;

/// <summary>
/// An int range, written as a (min, max) pair; both bounds are inside the range.
/// </summary>
public class IntValueRange : ValRange<int>
{
    public IntValueRange(int min, int max) : base(min, max) { }

    public static implicit operator IntValueRange((int min, int max) range) => new(range.min, range.max);

    public Validation Validate(int value)
        => value >= MinValue && value <= MaxValue ? true : $"{value} is not {this}";
}
