/*
 * Opens a CommPort through a new FTDIAdapter set to the requested baud rate, 115200 by default,
 * returning its handle or failure.
 */
using NorleRo.Classes;
using NorleRo.Types;
using IxdaVel.EnumTypes;
using IxdaVel.Driver.Externals;

namespace IxdaVel.Driver;

internal static class CommPortExtensions
{
    public static Failable<ICommHandle> Open(this CommPort self, BaudRate baudrate = BaudRate.Baud_115200)
    {
        CommIdentifier id = self.CommIdentifier;
        FTDIAdapter adapter = new FTDIAdapter() { BAUDRATE = (uint)baudrate };
        return adapter.OpenCommunication(id);
    }
}
