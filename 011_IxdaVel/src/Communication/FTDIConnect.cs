/*
 * A static entry point to the shared connect algorithm. Bootloader replies are accepted only when
 * the identifier implements IHasBootloader and reports IsInBootloader.
 */
using IxdaVel.Communication.Protocols;
using IxdaVel.Communication.Protocols.USB;
using IxdaVel.Driver;
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;
using NorleRo.Threading;
using NorleRo.Types;

namespace IxdaVel.Communication
{
    public static class FTDIConnect
    {
        static UHFConnectAlgorithm algorithm = new UHFConnectAlgorithm();

        public static async Task<Failable<HardwareIdentifier>> ConnectToDevice(ICommHandle handle, HardwareIdentifier hardwareIdentifier,
            ICancelRequest cancellation)
        {
            var id = await algorithm.ConnectToDevice(handle, hardwareIdentifier, cancellation, (hardwareIdentifier as IHasBootloader)?.IsInBootloader ?? false);
            // On success it returns a new identifier built from the adjusted one plus the original
            // CommIdentifier; a failure is passed back unchanged.
            return id.Success? new HardwareIdentifier(id.Value,hardwareIdentifier.CommIdentifier) :id;
        }
    }
}
