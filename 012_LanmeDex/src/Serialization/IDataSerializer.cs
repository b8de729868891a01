using NorleRo.Classes;

namespace LanmeDex.Serialization;

/// <summary>
/// Reads a T from bytes and writes it back to bytes; DataLength is the byte length of one item.
/// </summary>
public interface IDataSerializer<T>
{
    int DataLength { get; }

    T Deserialize(ByteArray input);

    ByteArray Serialize(T input);
}
