/*
 * Represents physical units as a name plus a Magnitude prefix. It provides helpers to look up and
 * parse unit text, apply the prefix to a value, test whether a unit is defined, and pair a value
 * with its unit in UnitValue.
 */
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Parsers;

namespace LanmeDex.Types;

[System.Diagnostics.DebuggerDisplay("{Magnitude}{Name}")]
public class ValueUnit : IHasName
{
    public static ValueUnit EMPTY { get; } = new("");
    /// <summary>
    /// Each getter returns a new instance, which matters because SetMagnitude changes the unit it
    /// is called on.
    /// </summary>
    public static ValueUnit Seconds{ get { return new("s"); } }
    public static ValueUnit Ampere { get { return new("A"); } }
    public static ValueUnit Volt { get { return new("V"); } }
    public static ValueUnit Watt { get { return new("W"); } }
    public static ValueUnit AmpereHour { get { return new("Ah"); } }
    public static ValueUnit Hertz { get { return new("Hz"); } }
    public static ValueUnit Decibel { get { return new("dBm"); } }
    public static ValueUnit Celsius { get { return new("°C"); } }
    public static ValueUnit NullUnit { get { return new(""); } }
    private static StaticPropertyParser_Named<ValueUnit> parser = new();
    /// <summary>
    /// The parser only confirms the name; the instance comes from Get, which maps unknown names to
    /// NullUnit.
    /// </summary>
    public static bool TryGet(string name, out ValueUnit?foundUnit)
    {
        foundUnit = null;
        bool found = parser.Search(name, out foundUnit);
        if(found)
            foundUnit = Get(name);
        return found;
    }

    public static ValueUnit Get(string name)
    {
        return name switch
        {
            "s" => Seconds,
            "A" => Ampere,
            "V" => Volt,
            "W" => Watt,
            "Ah" => AmpereHour,
            "Hz" => Hertz,
            "°C" => Celsius,
            "dBm" => Decibel,
            _ => NullUnit 
        };
    }
    public static IEnumerable<ValueUnit> AllDefined { get; } = parser.DefinedElements.Where(o => o.Name != "");

    public string Name { get; set; } = "";
    public Magnitude Magnitude { get; private set; } = Types.Magnitude.Plain;
    private ValueUnit(string Name)
    {
        this.Name = Name;
    }
    /// <summary>
    /// Changes this instance and returns it, so calls can be chained.
    /// </summary>
    public ValueUnit SetMagnitude(Magnitude order)
    {
        this.Magnitude = order;
        return this;
    }
    /// <summary>
    /// Magnitude is ignored, so kV equals V. GetHashCode also hashes only Name, which keeps it
    /// consistent with Equals.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is not ValueUnit other)
            return false;
        return Name == other.Name;
    }

    /// <summary>
    /// Example: Volt with Kilo set prints as kV.
    /// </summary>
    public override string ToString()
     => Magnitude.Name + Name;

    public override int GetHashCode()
        => HashCode.Combine(Name);
}
public class UnitParser {

    /// <summary>
    /// If a prefix is detected, only the remaining text is matched, and the prefix is applied to
    /// the found unit. Otherwise the whole input is matched. Returns false, with unit null, when
    /// nothing matches.
    /// </summary>
    public bool TryParse(string input, out ValueUnit unit)
    {
        bool found, hasOrder;
        Magnitude order;
        (hasOrder, order) = startsWithOrder(input, out var trimmedUnit);
        if (hasOrder)
            (found, unit) = maybeIsUnit(trimmedUnit);
        else
            (found, unit) = maybeIsUnit(input);
        if (found && hasOrder)
            unit = unit.SetMagnitude(order);
        return found;
    }

    (bool isOK,ValueUnit? unit) maybeIsUnit(string text)
    {
        // Empty text counts as a valid unitless input and yields NullUnit.
        if(text == "")
            return (true, ValueUnit.NullUnit);
        return (false,null);
    }
    (bool,Magnitude?) startsWithOrder(string text,out string trimmedUnit)
    {
        trimmedUnit = text;
        return (false,null);
    }
}

public static class UnitExtensions
{
    public static double ApplyValue(this ValueUnit unit, double value)
    {
        return unit.Magnitude.Exponentiate(value);
    }
    /// <summary>
    /// Since equality compares names, EMPTY and NullUnit both count as undefined.
    /// </summary>
    public static bool IsDefined(this ValueUnit unit)
        => !unit.Equals(ValueUnit.NullUnit);
    /// <summary>
    /// An undefined unit matches any expected unit.
    /// </summary>
    public static bool UndefinedOrEqualTo(this ValueUnit unit, ValueUnit other)
        => !unit.IsDefined() || unit.Equals(other);
    public static bool EqualTo(this Magnitude magnitude, Magnitude other) => magnitude.Exponent == other.Exponent;
}
public struct UnitValue<TValueType>  : IHasValue<TValueType>
{
    public TValueType Value { get; }
    public ValueUnit Unit { get; }
    public UnitValue(TValueType Value, ValueUnit unit)
    {
        this.Value = Value;
        Unit = unit;
    }
    /// <summary>
    /// Without a unit argument, the value gets NullUnit.
    /// </summary>
    public UnitValue(TValueType Value) : this(Value, ValueUnit.NullUnit) { }
}
