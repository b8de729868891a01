/*
 * Decodes 6-byte BLE collar records into device identifiers: the first four bytes are the
 * little-endian ID, the bytes after them the type code passed to findType.
 */
using NorleRo.Classes;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders
{
    public class BLECollarBuilder : CollarListBuilderBase
    {
        public override int ElementLength => 6;

        protected override IDeviceIdentifier deserializeItem(ByteArray data)
        {

            int id = FromByteArrayDeserializers.ToInt(data.Take(4), Endian.Little);
            int type = FromByteArrayDeserializers.ToInt(data.Skip(4), Endian.Little);

            return new DeviceIdentifier((uint)id, findType(type), CommType.BLE);
        }
    }
}
