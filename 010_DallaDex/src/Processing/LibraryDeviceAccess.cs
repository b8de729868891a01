/*
 * Extension methods on HardwareIdentifier that produce a Failable<IDeviceAccess>. Connect is the
 * public entry: it forwards to the internal ConnectUnidentified and passes the caller member name
 * through, so the original caller is named rather than Connect.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using IxdaVel.API;
using IxdaVel.Types;

using LanmeDex;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Types;
using NorleRo.Tracing;

namespace DallaDex.Processing;


public static class LibraryDeviceAccess
{

    internal static async Task<Failable<IDeviceAccess>> ConnectUnidentified(this HardwareIdentifier self, [CallerMemberName] string caller = "")
    {
        return new Exception("Haha");
    }

    public static async Task<Failable<IDeviceAccess>> Connect(this HardwareIdentifier self, [CallerMemberName] string caller = "")
    {
        return await self.ConnectUnidentified(caller);
    }
}
