using NorleRo.Attributes;

namespace NorleRo.Interfaces;

/// <summary>
/// A displayed object that carries a value.
/// </summary>
public interface IValueDisplayObject<TValue> : IHasValue<TValue>
{
}
