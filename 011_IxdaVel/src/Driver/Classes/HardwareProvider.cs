/*
 * Gathers the communication identifiers found by the LibUSB and FTDI drivers and turns USB plug
 * and unplug notifications into its own signal. The drivers, the USB watcher and the subscription
 * holder are static, so all instances share them.
 */
using IxdaVel.Communication;
using IxdaVel.Driver.Externals;
using NorleRo.CleanUp;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;

namespace IxdaVel.Driver.Classes;

internal sealed class HardwareProvider
{
    private static ICommDriver[] drivers = [new LibUSBDotNetAdapter(), new FTDIAdapter()];
    private static ICanChange usbWatcher = Win32USBWatcher.Instance;

    public ISignal CommDevicesChanged => deviceChanged;

    private Signal deviceChanged = new();
    /// <summary>
    /// Static, so each constructed instance assigns its subscription to the same holder.
    /// </summary>
    private static UniqueDisposable changedEvent = new();

    public HardwareProvider()
    {
        // Notify runs through Task.Run on the thread pool, not on the watcher's callback thread.
        changedEvent.Value = usbWatcher.Changed.Subscribe(
           () => Task.Run(() => deviceChanged.Notify())
        );
    }

    /// <summary>
    /// Results are concatenated in driver order, LibUSB first, then FTDI. Serial ports are not
    /// scanned here.
    /// </summary>
    public async Task<List<CommIdentifier>> GetConnectedCommIdentifiers()
    {
        var available = new List<CommIdentifier>();

        foreach (var driver in drivers)
        {
            available.AddRange(driver.Scan());
        }

        return available;
    }
}
