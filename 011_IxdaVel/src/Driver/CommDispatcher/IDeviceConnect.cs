using System.Threading.Tasks;
using IxdaVel.Driver.Classes;
using NorleRo.Classes;
using NorleRo.Threading;
using NorleRo.Types;

namespace IxdaVel.Driver.CommDispatcher
{
    /// <summary>
    /// Lets a parameterless async step that can fail be passed around and run later, so its failure
    /// is returned as a value rather than thrown.
    /// </summary>
    public delegate Task<Failable> FailableTask();
    public delegate Task<Failable<TValue>> FailableTask<TValue>();
}

namespace IxdaVel.Driver
{
    /// <summary>
    /// Kept internal, so only this library chooses whether a device is opened normally or in
    /// bootloader mode.
    /// </summary>
    internal interface IDeviceConnect
    {
        /// <summary>
        /// Connects to a device.
        /// </summary>
        Task<Failable<ICommHandle>> Connect(HardwareIdentifier hardwareIdentifier, ICancelRequest cancelation);
        /// <summary>
        /// Connects to a device in bootloader mode.
        /// </summary>
        Task<Failable<ICommHandle>> ConnectBootloader(HardwareIdentifier hardwareIdentifier, ICancelRequest cancelation);
    }
}
