/*
 * Turns a raw info packet read from a collar into a table of stored counts per data type plus a
 * firmware version. Deserialize parses the bytes with a shared TerminalCollarInfoPacket
 * constructor and collects every int field tagged with a DataTypeAttribute into a dictionary keyed
 * by that type. It then fixes Advertise at 8 and converts the GPS byte count into fixes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IxdaVel.Types;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Reflexion;
using NorleRo.Types;
using PCBType = LanmeDex.Types.PCBType;

namespace DallaDex.Configuration.DeviceBuilders;

public class StoredCollarData
{
    /// <summary>
    /// Created on first access of Value and then reused by every call; it reads the packet's byte
    /// layout from its attributes.
    /// </summary>
    private static System.Lazy<ByteFieldCtor> serializer = new System.Lazy<ByteFieldCtor>(ByteField.CreateConstructor<TerminalCollarInfoPacket>().Value);

    public static Validation<StoredCollarData> Deserialize(uint CollarID, ByteArray data)
    { // Special funciton, because currently, only the Infopacket is supported here.
        Validation<TerminalCollarInfoPacket> result = serializer.Value.DeserializeByteField<TerminalCollarInfoPacket>(data, out _);
        // A parse failure returns its message, which becomes a failed Validation.
        if (result.Failed(out string fail))
            return fail;

        TerminalCollarInfoPacket field = result.Value;
        // Picks the seven tagged int fields; CollarFlag, SWVersion and the mode bytes carry no
        // DataTypeAttribute and are left out.
        var values = typeof(TerminalCollarInfoPacket).GetFields()
            .Where(f => f.TryGetAttribute(out DataTypeAttribute _) && f.FieldType == typeof(int))
            .AsDictionary(f => f.GetCustomAttribute<DataTypeAttribute>().Type, f => (int)f.GetValue(field));
        // Advertise is not a packet field, so it is added with the fixed value 8, replacing any
        // existing entry.
        values.AddOrUpdate(VASDataType.Advertise, 8);
        if (values.TryGetValue(VASDataType.GPSDelta, out int gps))
        {
            // Like StoredPageInfo, 36 bytes a fix, rounded up: 100 / 36 gives 3.
            int gpsFix = 36;
            values[VASDataType.GPSDelta] = gps / gpsFix + (gps % gpsFix != 0 ? 1 : 0);
        }
        // The version is read from the six SWVersion bytes at offsets 29 to 34.
        VersionNumber version = VersionNumber.Deserialize(field.SWVersion);
        var pageData = new StoredCollarData()
        {
            FirmwareVersion = version,
            StoredData = values,
            InfoPacket = result.Value
        };

        return pageData;
    }

    public VersionNumber FirmwareVersion { get; private set; } = new VersionNumber();
    public Dictionary<VASDataType, int> StoredData { get; private set; } = new Dictionary<VASDataType, int>();
    public TerminalCollarInfoPacket InfoPacket { get; private set; } = new TerminalCollarInfoPacket();
}
