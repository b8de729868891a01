using NorleRo.Generics;

namespace NorleRo.Classes;

/// <summary>
/// merges the interface expereinces of List and Subject.
/// </summary>
public interface IListToken<TType>
{
    /// <summary>
    /// The only members are for adding. There is no removal or read access.
    /// </summary>
    void AddRange(IEnumerable<TType> type);
    void Add(TType type);

}
