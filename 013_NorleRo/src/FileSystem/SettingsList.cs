/*
 * A settings object whose value is a list, enumerable directly and implicitly convertible from
 * arrays and lists.
 */
using NorleRo.Interfaces;

namespace NorleRo.FileSystem;

public class SettingsList<TValues> : SettingsFile, IEnumerable<TValues>, IHasValue<List<TValues>>
{
    public List<TValues> Value { get; set; } = new();


    /// <summary>
    /// Both conversions copy the items into a new list, so later changes to the source collection
    /// don't reach the settings.
    /// </summary>
    public static implicit operator SettingsList<TValues>(TValues[] items) => new() { Value = items.ToList() };
    public static implicit operator SettingsList<TValues>(List<TValues> items) => new() { Value = items.ToList() };


    public IEnumerator<TValues> GetEnumerator()
    {
        return this.Value.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this.Value.GetEnumerator();
    }
}
