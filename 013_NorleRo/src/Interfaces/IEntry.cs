/*
 * Defines entry types that pair a name with an integer ID, some also carrying a value. IDRecord,
 * WeakID and WeakEntry draw default IDs from one static generator kept on WeakID. EntryFactory
 * numbers its entries from its own generator and names them with a function the caller supplies.
 */
using System.Diagnostics;
using NorleRo.Classes;
using NorleRo.Generics;


namespace NorleRo.Interfaces;

[DebuggerDisplay("{Name}")]
public class Entry : IEntry {
    public required string Name { get; init; }
    public required int ID { get; init; }
}

/// <summary>
/// A value paired with the ID it is known by.
/// </summary>
public record IDValue<TValue>(int ID, TValue Value) : IHasID, IHasValue<TValue>;

public record IDRecord : IHasID {
    public int ID { get; set; }
    /// <summary>
    /// Each new record draws the next ID from the shared static generator.
    /// </summary>
    public IDRecord() => ID = WeakID.classIDs.Next;

    /// <summary>
    /// The copy constructor is what with-expressions use, so a copy keeps the original's ID instead
    /// of drawing a fresh one.
    /// </summary>
    protected IDRecord(IDRecord original) => ID = original.ID;
}
public record EntryRecord(string Name) : IDRecord, IEntry {
    /// <summary>
    /// Takes both the name and the ID from the other entry, overwriting the ID the base constructor
    /// drew.
    /// </summary>
    public EntryRecord(IEntry other) : this(other.Name) => ID = other.ID;

    protected EntryRecord(EntryRecord original) : base(original) => Name = original.Name;
}

public class WeakID : IWeakID {
    public int ID { get; set; } = classIDs.Next;
    internal static IDGenerator classIDs = new();
}

[DebuggerDisplay("{Name}")]
public class WeakEntry : Named, IEntry, IMayHaveName {
    public int ID { get; set; } = WeakID.classIDs.Next;

}

public class Entry<TValue> : DeviceConfigEntry, IEntry<TValue> {
    /// <summary>
    /// Builds a new instance on every access, wrapping DeviceConfigEntry.Empty with the default
    /// value of TValue.
    /// </summary>
    public static IEntry<TValue> Empty => new Entry<TValue>(DeviceConfigEntry.Empty, default!);
    public TValue Value { get; protected set; }
    public Entry(int id, string name, TValue value) : base(id, name) => Value = value;
    public Entry(IEntry other, TValue value) : base(other) => Value = value;
}

[DebuggerDisplay("{Name}")]
public class ValueEntry<TValue>(TValue value) : IEntry<TValue>
    where TValue : IHasID, IHasName {
    public string Name => Value.Name;
    public int ID => Value.ID;
    public TValue Value { get; } = value;
}
public class NullableEntry<TValue> : Entry<TValue>, INullableEntry<TValue> {
    public bool HasValue { get; } = true;

    /// <summary>
    /// Constructors given no value store default and set HasValue false, while those given a value
    /// leave it true.
    /// </summary>
    public NullableEntry(int id, string name) : base(id, name, default!) => HasValue = false;

    public NullableEntry(int id, string name, TValue value) : base(id, name, value) { }

    public NullableEntry(IEntry other, TValue value) : base(other, value) { }

    public NullableEntry(IEntry other) : base(other, default!) => HasValue = false;


}
public interface IEntry : IHasName, IHasID {
    /// <summary>
    /// Each call creates a new factory, so each returned delegate numbers its entries from its own
    /// generator.
    /// </summary>
    public static Func<TValue, IEntry<TValue>> GetFactory<TValue>(Func<TValue, string> toString)
        => new EntryFactory<TValue>(toString).Generate;
}

public class EntryFactory<TValue>(Func<TValue, string> name) {
    private IDGenerator idGen = new();
    public virtual Entry<TValue> Generate(TValue value) => new(idGen.Next, name(value), value);
}

/// <summary>
/// An entry that carries a value.
/// </summary>
public interface IEntry<TValue> : IEntry, IHasValue<TValue> {
}
