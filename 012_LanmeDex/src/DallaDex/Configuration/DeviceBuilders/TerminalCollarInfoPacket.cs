/*
 * Maps the 512-byte collar info packet onto public fields by byte position and links each
 * stored-count field to a VASDataType through DataTypeAttribute. The extension methods find fields
 * through that attribute by reflection. SetActualValue writes one count, and StoredPageInfo reads
 * all of them back as (type, count) pairs with the same Advertise and GPS handling as
 * StoredCollarData.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IxdaVel.Types;
using LanmeDex.Types.Attributes;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Reflexion;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders;

/// <summary>
/// Tags a packet field with the data type it counts, so code can find the field by type instead of
/// by name.
/// </summary>
public class DataTypeAttribute : Attribute
{
    public VASDataType Type { get; }
    public DataTypeAttribute(VASDataType type)
    {
        Type = type;
    }
}

/// <summary>
/// Seven 4-byte counts fill bytes 0 to 27, followed by a flag byte at 28, version bytes 29 to 34
/// and mode bytes 35 to 39; the rest of the 512 bytes has no field.
/// </summary>
[FieldSizeAttribute(512)]
public sealed class TerminalCollarInfoPacket : ByteField
{
    [BytePositionAttribute(0, sizeof(int) - 1),DataType(VASDataType.GPSDelta)]
    public int GPSFixes;

    [BytePositionAttribute(sizeof(int), sizeof(int) * 2 - 1),DataType(VASDataType.ActDelta)]
    public int ACTSectors;

    [BytePositionAttribute(sizeof(int) * 2, sizeof(int) * 3 - 1),DataType(VASDataType.Proximity)]
    public int PRXSectors;

    [BytePositionAttribute(sizeof(int) * 3, sizeof(int) * 4 - 1),DataType(VASDataType.VitalsDelta)]
    public int VITSectors;

    [BytePositionAttribute(sizeof(int) * 4, sizeof(int) * 5 - 1),DataType(VASDataType.MitalsDelta)]
    public int MITSectors;

    [BytePositionAttribute(sizeof(int) * 5, sizeof(int) * 6 - 1),DataType(VASDataType.SepDelta)]
    public int SEPSectors;

    [BytePositionAttribute(sizeof(int) * 6, sizeof(int) * 7 - 1),DataType(VASDataType.CSqDelta)]
    public int CSQSectors;

    [BytePositionAttribute(sizeof(int) * 7)]
    public byte CollarFlag;

    [BytePositionAttribute(29, 29 + 5)]
    public byte[] SWVersion;

    [BytePositionAttribute(35)]
    public byte GPSMode;

    [BytePositionAttribute(36)]
    public byte TiltXMode;

    [BytePositionAttribute(37)]
    public byte TiltYMode;

    [BytePositionAttribute(38)]
    public byte TemperatureMode;

    [BytePositionAttribute(39)]
    public byte MortalityMode;
}

public static class TerminalCollarInfoPacketExtension
{
    /// <summary>
    /// Writes the first int field tagged with the given type; a type with no tagged field leaves
    /// the packet unchanged.
    /// </summary>
    public static void SetActualValue(this TerminalCollarInfoPacket self, VASDataType type, int value)
    {
        foreach (FieldInfo f in typeof(TerminalCollarInfoPacket).GetFields<int>(BindingFlagsSlim.Public))
            if (f.TryGetAttribute<DataTypeAttribute>(out DataTypeAttribute attr) && attr.Type == type)
            {
                f.SetValue(self, value);
                break;
            }
    }
    
    public static IEnumerable<(VASDataType type, int items)> StoredPageInfo(this TerminalCollarInfoPacket self)
    {
        Dictionary<VASDataType, int> values = typeof(TerminalCollarInfoPacket).GetFields()
            .Where(f => f.TryGetAttribute(out DataTypeAttribute _) && f.FieldType == typeof(int))
            .AsDictionary(f => f.GetCustomAttribute<DataTypeAttribute>().Type, f => (int)f.GetValue(self));
        values.AddOrUpdate(VASDataType.Advertise, 8);
        if (values.TryGetValue(VASDataType.GPSDelta, out int gps))
        {
            int gpsFix = 36;
            // Ceiling division by 36: 72 bytes give 2 fixes, 73 give 3.
            int fixes = gps / gpsFix + (gps % gpsFix != 0 ? 1 : 0);
            values[VASDataType.GPSDelta] = fixes;
        }
        return values.KeyValues().Select(kv => (kv.Key, kv.Value));
    }
}
