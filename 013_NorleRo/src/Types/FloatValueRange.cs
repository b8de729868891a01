namespace NorleRo.Types;

/// <summary>
/// A range of decimal values; both bounds are inside the range.
/// </summary>
public class FloatValueRange : ValRange<double>
{
    public FloatValueRange(double min, double max) : base(min, max) { }
}
