using NorleRo.Classes;
using LanmeDex.Data;

namespace LanmeDex.Schedules;

/// <summary>
/// Converts schedule data between DRANOVEXData and its byte form.
/// </summary>
public interface IScheduleSerializer
{
    /// <summary>
    /// Convert given byte array to a DRANOVEX data instance.
    /// </summary>
    /// <param name="data">Given byte array.</param>
    /// <returns>Deserialized data, status as a validation.</returns>
    Validation<DRANOVEXData> DeserializeData(ByteArray data);

    /// <summary>
    /// Convert given data to a serialized byte array.
    /// </summary>
    /// <param name="data">Data to serialize.</param>
    /// <returns>Serialized byte array.</returns>
    ByteArray SerializeData(DRANOVEXData data);
}
