/*
 * Describes how fixed-length byte slices of a collar list are turned into device identifiers.
 */
using NorleRo.Classes;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders
{
    public interface ICollarListBuilder
    {
        int CollarElementLength { get; }
        IDeviceIdentifier ConvertToIdentifier(ByteArray part);
    }
}
