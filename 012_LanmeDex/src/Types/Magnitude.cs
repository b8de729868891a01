/*
 * Models unit prefixes as a name plus a power-of-ten exponent and converts values between them.
 * Magnitude exposes its prefixes as static properties, which a static-property parser can find by
 * name. Exponentiate scales a value by 10^Exponent. The extension methods forward to one shared
 * MagnitudeNormalization, which rescales a value from one prefix to another; for int and float it
 * reports failure instead of overflowing.
 */
using NorleRo.Interfaces;
using NorleRo.Parsers;

namespace LanmeDex.Types;

[System.Diagnostics.DebuggerDisplay("{Name}")]
public class Magnitude : IHasName
{
    /// <summary>
    /// Each of these getters builds a new instance on every access, so reference equality fails.
    /// EqualTo compares exponents only, which means Micro and MicroGreek count as equal.
    /// </summary>
    public static Magnitude Mega{get {  return new("M", 6); } }
    public static Magnitude Kilo { get { return new("k",3); } }
    public static  Magnitude Milli { get { return new("m",-3); } }
    public static Magnitude Micro { get { return new ("u", -6); } }
    public static Magnitude MicroGreek { get { return new("µ", -6); } }
    public static Magnitude Plain {  get; } = new("", 0);

    private static StaticPropertyParser_Named<Magnitude> parser = new();
    /// <summary>
    /// The parser only confirms that the name exists; the returned instance comes from Get.
    /// </summary>
    public static bool TryGet(string name, out Magnitude? foundUnit)
    {
        foundUnit = null;
        bool found = parser.Search(name, out foundUnit);
        if (found)
            foundUnit = Get(name);
        return found;
    }

    public static Magnitude Get(string name)
    {
        // Unknown names fall back to Plain, with exponent 0.
        return name switch { "M" => Mega, "k" => Kilo, "m" => Milli, "u" => Micro, "µ" => MicroGreek, _ => Plain };
    }

    /// <summary>
    /// Plain is left out by its empty name.
    /// </summary>
    public static IEnumerable<Magnitude> AllDefined { get;} = parser.DefinedElements.Where(o => o.Name != "");
    public int Exponent { get; }

    public string Name { get; } = "";

    private Magnitude(string name, int exponent)
    {
        Exponent = exponent;
        Name = name;
    }
    /// <summary>
    /// Example: Kilo.Exponentiate(2.5) gives 2.5 * 10^3 = 2500.
    /// </summary>
    public double Exponentiate(double value)
        =>
          value * Math.Pow(10,Exponent);
}

public static class MagnitudeNormalizationExtensions
{
    static MagnitudeNormalization normalizator = new();
    public static bool TryNormalize(this Magnitude mIs, int value, Magnitude mShould, out int result)
      => normalizator.TryNormalize(value, mIs, mShould, out result);
    public static bool TryNormalize(this Magnitude mIs, float value, Magnitude mShould, out float result)
      => normalizator.TryNormalize(value, mIs, mShould, out result);
    public static double Normalize(this Magnitude mIs, double value, Magnitude mShould)
        => normalizator.Normalize(value, mIs, mShould);
    public static bool TryNormalize(this UnitValue<int> self ,Magnitude mShould, out int result)
       => normalizator.TryNormalize(self.Value, self.Unit.Magnitude, mShould, out result);
    public static bool TryNormalize(this UnitValue<float> self, Magnitude mShould, out float result)
       => normalizator.TryNormalize(self.Value, self.Unit.Magnitude, mShould, out result);
    /// <summary>
    /// No range check is needed for double, so this overload returns true every time.
    /// </summary>
    public static bool TryNormalize(this UnitValue<double> self, Magnitude mShould, out double result)
    {
        result = self.Unit.Magnitude.Normalize(self.Value, mShould);
        return true;
    }
}

public class MagnitudeNormalization
{
    public bool TryNormalize(int value, Magnitude mIs, Magnitude mShould, out int result)
    {
        var normalized = Normalize(value, mIs, mShould);
        result = 0;
        // The double result is range-checked before the cast. For example, 5000 from Mega to Plain
        // gives 5e9, which exceeds int.MaxValue, so the method returns false with result 0.
        if(normalized > int.MaxValue || normalized < int.MinValue)
            return false;
        result = (int)normalized;
        return true;
    }
    public bool TryNormalize(float value, Magnitude mIs, Magnitude mShould, out float result)
    {
        var normalized = Normalize(value, mIs, mShould);
        result = 0f;
        if (normalized > float.MaxValue || normalized < float.MinValue)
            return false;
        result = (float)normalized;
        return true;
    }

    /// <summary>
    /// Example: 5000 from Plain (0) to Kilo (3) has the lower source exponent, so it becomes 5000 /
    /// 10^3 = 5. From Milli (-3) to Micro (-6), the value is multiplied by 10^3.
    /// </summary>
    public double Normalize(double value, Magnitude mIs, Magnitude mShould)
    {
        if (mIs.EqualTo(mShould))
            return value;
        if (mIs.Exponent < mShould.Exponent)
        {
            var exp = mShould.Exponent - mIs.Exponent;
            return value / Math.Pow(10, exp);
        }
        if (mIs.Exponent > mShould.Exponent)
        {
            var exp = mIs.Exponent - mShould.Exponent;
            return value *  Math.Pow(10, exp);
        }
        return value;
    }
}
