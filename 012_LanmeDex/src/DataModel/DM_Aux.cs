using System.Collections.Generic;
using System.Linq;
using LanmeDex.Data;
using LanmeDex.DataSerializers;
using LanmeDex.Types;
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.DataModel;

/// <summary>
/// Shared header of auxiliary records: byte 0 is the sensor type and byte 1 is the payload length
/// after these two bytes.
/// </summary>
public abstract class AuxSensorPage : ByteField
{
    [BytePosition(0)]
    public int ext_sensor_type;

    [BytePosition(1)]
    public int ext_sensor_length;
}

public class DM_AuxCameraCommand : AuxSensorPage
{
    [BytePosition(2, 5)]
    public int camera_log_time;

    [BytePosition(6, 7)]
    public int collar_id;

    [BytePosition(8)]
    public int record_mode;

    [BytePosition(9)]
    public int config_number;

    [BytePosition(10, 11)]
    public int original_length;

    [BytePosition(12, 13)]
    public int camera_device_id;
}

public class AuxDosimiterPage : AuxSensorPage
{
    [BytePosition(2, 5)]
    public int log_time;

    [BytePosition(6, 8)]
    public int counter_value;

    [BytePosition(9)]
    public byte status;
}

public class DosimeterData : DRANOVEXData<AuxDosimiterPage>
{
    public System.DateTime DebugLogTime => Date.FromSeconds(Page.log_time);

    public int Counter => Page.counter_value;

    public byte Status => Page.status;

    public const byte AUX_TYPE = 1;
}

internal class AuxDataBatcher
{
    public IEnumerable<ByteArray> Batch(ByteArray array)
    {
        foreach (var x in array.BatchArray(512))
        {
            var peek = new ByteArrayEnumerator(x);
            byte length = 0;
            // Each record is 2 + length bytes. For example, length 8 gives a 10-byte record, which
            // matches ItemLength. A truncated tail, or a block that runs out, ends the scan of
            // that 512-byte block.
            while (peek.TryPeek(1, out length) && peek.CanTake(2 + length))
            {
                yield return peek.Take(2 + length);
            }
        }
    }
}

public class DosimeterDeserializer : IDataDeserializer
{
    private static AuxDataBatcher auxBatcher = new();

    private static ByteFieldCtor fieldSetter = (ByteFieldCtor)ByteField.CreateConstructor<AuxDosimiterPage>();

    public required IPageAlignment PageAlignment { get; init; } = null!;

    public DataBatcher? DataBatcher { get; set; }

    public System.Type ModelType { get; } = typeof(DosimeterData);

    public int ItemLength { get; } = 10;

    public IEnumerable<DRANOVEXData> Deserialize(ByteArray array, DataBatcher batcher)
    {
        foreach (var x in batcher(array))
        {
            // Auxiliary records of other sensor types are skipped without producing output.
            if (x[0] == DosimeterData.AUX_TYPE)
            {
                var obj = new DosimeterData();
                obj.SetPage(fieldSetter.Set(x));
                yield return obj;
            }
        }
    }

    /// <summary>
    /// This always uses the length-prefixed auxiliary batcher and ignores the DataBatcher property.
    /// </summary>
    public IEnumerable<DosimeterData> DeserializeDosimeter(ByteArray array)
    {
        foreach (var x in Deserialize(array, auxBatcher.Batch))
        {
            // Deserialize yields only DosimeterData, so this cast never produces null.
            yield return (x as DosimeterData)!;
        }
    }
}
