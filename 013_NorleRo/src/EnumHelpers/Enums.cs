/*
 * Helpers that convert between enum members, their int values and their names, and list members
 * together with their attributes. Lookups by value or by name walk the members while counting a
 * position, and GetIndex then fetches the member at that position. This lines up because GetNames
 * and GetValues list members in the same value-sorted order. Members are cast to int throughout,
 * so the enum's underlying type is expected to be int.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using NorleRo.Interfaces;
using NorleRo.Reflexion;
using NorleRo.Types.Integer;

namespace NorleRo.EnumHelpers;

public static class Enums
{
    public static int GetValue<TEnum>(TEnum member) where TEnum : Enum
        => Convert.ToInt32(member);
    public static bool TryGetValue<TEnum>(int Value, out TEnum value)
        where TEnum : Enum
    {
        int Index = 0;
        foreach (var item in Enum.GetValues(typeof(TEnum)))
        {
            // Unboxing with (int) only succeeds for int-backed enums; any other underlying type
            // throws InvalidCastException.
            if ((int)item == Value)
            {
                value = GetIndex<TEnum>(Index);
                return true;
            }
            Index++;
        }
        value = default;
        return false;
    }
    public static TEnum FromName<TEnum>(string name)
        where TEnum : Enum
    {
        if (TryGetValue(name, out TEnum result))
            return result;
        // An unknown name yields default, which is the zero value, so callers can't tell it apart
        // from a real member whose value is zero.
        return default;
    }

    public static bool TryGetValue<TEnum>(string name, out TEnum value)
        where TEnum : Enum
    {
        int Index = 0;
        foreach (var item in Enum.GetNames(typeof(TEnum)))
        {
            // Case and culture are ignored, so "red" matches a member named Red.
            if (item.Equals(name, StringComparison.InvariantCultureIgnoreCase))
            {
                value = GetIndex<TEnum>(Index);
                return true;
            }
            Index++;
        }
        value = default;
        return false;
    }
    /// <summary>
    /// Builds the whole member array on each call; an index past the last member throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static TEnum GetIndex<TEnum>(int index)
        where TEnum : Enum => Enum.GetValues(typeof(TEnum)).Cast<TEnum>().ToArray()[index];

    public static bool IsDefined<TEnum>(int value) where TEnum : Enum
        => Enum.IsDefined(typeof(TEnum), value);
    public static bool IsDefined<TEnum>(int? number, out TEnum value)
        where TEnum : Enum
    {
        value = default;
        // A null number returns false, with value left at default.
        if (number.HasValue && number.HasValue && IsDefined(number.Value, out value))
            return true;
        return false;
    }
    public static bool IsDefined<TEnum>(int number, out TEnum value)
        where TEnum : Enum
    {
        value = default;
        if (Enum.IsDefined(typeof(TEnum), number))
        {
            value = GetEmumValue<TEnum>(number);
            return true;
        }
        return false;
    }
    public static bool IsDefined(Type enumType, int value)
            => Enum.IsDefined(enumType, value);

    public static TEnum GetEmumValue<TEnum>(int value) where TEnum : Enum
    {
        foreach (var item in GetValues<TEnum>())
        {
            if (value == (int)(object)item)
            {
                return item;
            }
        }
        return default;
    }
    public static List<string> GetNames(Type enumType)
    {
        var output = new List<string>();
        foreach (var item in Enum.GetValues(enumType))
        {
            output.Add(item.ToString()!);
        }
        return output;
    }
    public static List<int> GetValues(Type enumType)
    {
        var output = new List<int>();
        foreach (var item in Enum.GetValues(enumType))
        {
            output.Add((int)item);
        }
        return output;
    }
    public static Dictionary<int, string> GetDictionary(Type enumType)
    {
        var names = GetNames(enumType);
        var values = GetValues(enumType);
        // Pairs the i-th value with the i-th name, both in GetValues order. Two members sharing
        // one value would give a duplicate key, which ToDictionary rejects with ArgumentException.
        return names.Count.AsRange()
            .ToDictionary(i => values[i], i => names[i]);
    }
    public static IEnumerable<(TEnum item, TAttribute attr)> SelectWithAttribute<TEnum, TAttribute>()
        where TEnum : Enum
        where TAttribute : Attribute
    {
        // A member passes the filter only if it carries the attribute, which is then read a second
        // time to build the pair.
        return GetValues<TEnum>()
            .Where(p => p.TryGetAttribute<TAttribute, TEnum>(out _))
            .Select(p => (p, p.GetEnumAttr<TAttribute, TEnum>()));
    }
    public static TEnum[] GetValues<TEnum>() where TEnum : Enum
    {
        var output = new List<TEnum>();
        foreach (var item in Enum.GetValues(typeof(TEnum)))
        {
            output.Add((TEnum)item);
        }
        return output.ToArray();
    }
    public static List<string> GetNames<TEnum>() where TEnum : Enum
        => [.. Enum.GetNames(typeof(TEnum))];

    public static string? GetName<TEnum>(TEnum value) where TEnum : Enum
        => Enum.GetName(typeof(TEnum), value);
    public static List<Entry<TEnum>> MapEntry<TEnum>() where TEnum : Enum
    {
        // A new generator is made per call, so entry IDs restart with every MapEntry call and
        // follow member order.
        IDGenerator idGen = new();
        Func<TEnum, string, Entry<TEnum>> _entry = (value, name) => new Entry<TEnum>(idGen.Next, name, value);
        return GetValues<TEnum>().Select(e =>
        {
            // Members with a DisplayAttribute are labelled with its Name, the others with their
            // own name.
            if (!e.TryGetAttribute<DisplayAttribute, TEnum>(out var attr))
                return _entry(e, $"{e}");
            return _entry(e, attr.Name!);
        }).ToList();
    }
}
