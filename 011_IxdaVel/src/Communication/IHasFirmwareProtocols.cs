/*
 * Protocol set that erases firmware for a given device and writes firmware, reporting progress to
 * a sink.
 */
using NorleRo.Classes;
using NorleRo.Types;
using IxdaVel.ProtocolFramework;

namespace IxdaVel.Communication
{
    public interface IHasFirmwareProtocols : IHasProtocols
    {
        Protocol EreaseFirmware(IDeviceIdentifier device);
        Protocol WriteFirmware(DeviceFirmware data, ProgressSink progress);
    }
}
