/*
 * Turns objects with an ID into named entries and derives typed or nullable entries from them.
 * Each AddValue or AsNullable call builds a new entry that copies ID and Name rather than changing
 * the source. DeviceConfigEntry supplies the plain form, with only an ID and a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorleRo.Interfaces;

public static class IEntryExtensions
{
    public static IEnumerable<IEntry<TEntry>> AsEntries<TEntry>(this IEnumerable<TEntry> self, Func<TEntry,string> nameGetter) where TEntry : IHasID
    {
        // Lazy projection: each enumeration creates new entries, each carrying the item itself as
        // its value.
        return self.Select((t) => t.AsEntry(nameGetter(t)).AddValue(t));
    }
    public static IEnumerable<IEntry<TEntry>> AsEntries<TEntry>(this IEnumerable<TEntry> self) where TEntry : IHasID, IHasName
    {
        return self.Select((t) => t.AsEntry(t.Name).AddValue(t));
    }
    public static IEntry AsEntry(this IHasID self, string name)
    {
        return new DeviceConfigEntry(self.ID, name);
    }
    public static bool NameIncludes(this IEntry self, string keyword)
    {
        // Case-insensitive substring test, so an empty keyword matches every name.
        return self.Name.Contains(keyword, StringComparison.OrdinalIgnoreCase);
    } 

    public static INullableEntry<TValue> AsNullable<TValue>(this IEntry<TValue> self)
    {
        return new NullableEntry<TValue>(self,self.Value);
    }
    public static INullableEntry<TValue> AsNullable<TValue>(this IEntry self)
    {
        return new NullableEntry<TValue>(self);
    }
    public static INullableEntry<TValue> AsNullable<TValue>(this IEntry self, TValue value)
    {
        return self.AsNullable<TValue>().AddValue(value);
    }
    public static INullableEntry<TValue> AddValue<TValue>(this INullableEntry<TValue> self, TValue value)
    {
        return new NullableEntry<TValue>(self.ID, self.Name, value);
    }

    public static bool TryCastToValue<TSource>(this IEntry self,out IEntry<TSource> valueBinding)
    {
        // Returns false with a null out value when the entry is not an IEntry<TSource>.
        return (valueBinding = self as IEntry<TSource>) != null;
    }
    public static IEntry<TValue> AddValue<TValue>(this IEntry self, TValue value)
    {
        return new Entry<TValue>(self.ID, self.Name, value);
    }
}

public class DeviceConfigEntry : IEntry
{
    /// <summary>
    /// Shared by Empty and NullValue; it stays 0 unless assigned elsewhere.
    /// </summary>
    public static int NULL_ID;
    /// <summary>
    /// Builds a new instance on each access.
    /// </summary>
    public static IEntry Empty => new DeviceConfigEntry(NULL_ID,"");
    public static IEntry<TValue> NullValue<TValue>(TValue value) => new Entry<TValue>(NULL_ID, "",value);
    public DeviceConfigEntry(IEntry other)
    {
        ID = other.ID; Name = other.Name;
    }
    public DeviceConfigEntry(int iD, string name)
    {
        Name = name;
        ID = iD;
    }
    public string Name { get; set; }
    public int ID { get; set; }

    public override string ToString()
    {
        return Name;
    }
}
