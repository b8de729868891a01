/*
 * Declares a static abstract method that decodes a byte array into a sequence of values, so
 * implementing types supply it and generic code calls it through the type parameter.
 */
using ByteArray = NorleRo.Classes.ByteArray;

namespace LanmeDex.DRANOVEXDeviceData;

public interface IDataSerializerB<TValue>
{
    public abstract static IEnumerable<TValue> Serialize(ByteArray input);
}
