/*
 * Resolves the dispatcher for a device and asks it to open a comm handle, returning either the
 * handle or the error as a Failable.
 */
namespace IxdaVel.Driver;

using System.Threading.Tasks;
using NorleRo.Threading;
using NorleRo.Types;
using NorleRo.Classes;
using IxdaVel.Communication.ErrorHandling;

public sealed class DispatcherConnect
{
    /// <summary>
    /// Opens a connect handle to a given device.
    /// </summary>
    public async Task<Failable<ICommHandle>> Connect(HardwareIdentifier deviceIdentifier, ICancelRequest cancel)
    {
        var dispatcher = getDispatcher(deviceIdentifier);
        if (dispatcher.Failed) return dispatcher.Exception!;

        var commDispatcher = dispatcher.Value;
        if (commDispatcher == null)
            return Failable.Error<ICommHandle>(new CommInterfaceException(CommErrorCode.UnknownDevice));

        // An exception thrown by Dispatchers.GetDispatcher, such as NotSupportedException for an
        // unknown FTDI device type, is not caught and leaves Connect as a thrown exception.
        return await commDispatcher.CreateCommHandle(deviceIdentifier, cancel);
    }

    Failable<ICommDispatcher> getDispatcher(HardwareIdentifier deviceIdentifier)
    {
        return Failable.Ok(Dispatchers.GetDispatcher(deviceIdentifier));
    }
}
