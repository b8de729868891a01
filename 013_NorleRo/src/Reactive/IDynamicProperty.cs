using NorleRo.Classes;

namespace NorleRo.Reactive;

/// <summary>
/// A settable value that announces its changes.
/// </summary>
public interface IDynamicProperty<TValue> : ICanChange<TValue>, IProperty<TValue>
{
    void Set(TValue value);
}
