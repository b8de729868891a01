using IxdaVel.Driver;
using IxdaVel.Driver.Classes;
using IxdaVel.Driver.Externals;
using static IxdaVel.IHardwareServices;
using IxdaVel.HelperTypes;
using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;


namespace FrontEnd.Modules.Classes;

/// <summary>
/// Provides and connects all hardware to the Frontend via the
/// <see cref="In"/> interface.
/// </summary>
public class HardwareProvider : In
{
    /// <summary>
    /// Static, so every HardwareProvider instance shares one change signal.
    /// </summary>
    public static Signal deviceChanged = new();
    public ISignal HardwareChanged  => deviceChanged;

    private SerialPortAdapter? serialPort;

    /// <summary>
    /// Driver instances are shared by all providers; each one contributes its own scan results.
    /// </summary>
    static ICommDriver[] drivers = 
    [
        new IxdaVel.Driver.LibUSBDotNetAdapter(),
        new IxdaVel.Driver.FTDIAdapter()
    ];

    private readonly SystemManagementEventFixer<CommIdentifier> savePortReader = new(
        () => new SerialPortAdapter().Scan(), port => port.GetHashCode(), () => deviceChanged.Notify());

    private DispatcherConnect dispatchers = new(); // callback connect
    private List<CommIdentifier> devices = new(); // connected devices

    public Task<Failable<ICommHandle>> Connect(HardwareIdentifier deviceIdentifier, ICancelRequest cancel)
        => dispatchers.Connect(deviceIdentifier, cancel);

    /// <summary> 
    /// NotifyChanged can be called when a USB device is connected or disconnected.
    /// </summary>
    public async Task InvokeNotifyChanged()
    {
        // The list is rebuilt from scratch, so unplugged devices drop out.
        devices.Clear();

        // compile all connected device of all drivers
        foreach (var driver in drivers)
            devices.AddRange(driver.Scan());

        // Serial ports are read asynchronously after the USB drivers have been scanned.
        var activeCom =
            await savePortReader.FetchAsync();

        devices.AddRange(activeCom);
        // Subscribers are notified only after the full list is built.
        deviceChanged.Notify();
    }

    /// <summary>
    /// fetch is task called please invoke during a FormEvent after a user has interacted.
    /// </summary>
    public Task<List<CommIdentifier>> GetConnectedCommIdentifiers()
    {
        // A fresh local list, so the shared device list is left unchanged.
        var devices = new List<CommIdentifier>();

        foreach (var driver in drivers)
            devices.AddRange(driver.Scan());

        devices.AddRange(savePortReader.Fetch());

        return Task.FromResult(devices);
    }
}
