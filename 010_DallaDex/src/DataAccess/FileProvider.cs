/*
 * Maps a data type and a device to a file path.
 */
using IxdaVel.Types;
using NorleRo.FileSystem;
using NorleRo.Types;

namespace DallaDex.DataAccess
{
    public delegate FilePath FileProvider(VASDataType Type, IDeviceIdentifier Device);
}
