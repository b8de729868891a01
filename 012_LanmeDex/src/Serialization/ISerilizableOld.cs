namespace LanmeDex.Serialization;

/// <summary>
/// A data model that hands out the serializer for its own layout.
/// </summary>
public interface ISerilizableOld<T>
{
    IDataSerializer<T> DataSerializer { get; }
}
