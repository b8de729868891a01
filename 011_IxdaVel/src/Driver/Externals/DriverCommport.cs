/*
 * Keeps an observable list of serial ports current. Refresh asks the hardware services for the
 * connected comm identifiers, maps them to CommPort entries through CommIdentification and
 * replaces the list's contents, which Connected exposes to observers.
 */
using System.IO.Ports;
using IxdaVel.Communication;
using IxdaVel.Communication.ErrorHandling;
using IxdaVel.Driver.Classes;
using IxdaVel.Driver.CommDispatcher;
using IxdaVel.Driver.CommHandles;
using NorleRo.CleanUp;
using NorleRo.Reactive;
using NorleRo.Types;

namespace IxdaVel.Driver.Externals;

public sealed class DriverCommport : DisposableObject
{
    private readonly IHardwareServices.In hardwareServices;
    public IObservableList<CommPort> Connected => commPorts;

    private ObservableList<CommPort> commPorts = new ObservableList<CommPort>();
    private readonly CommIdentification commIdentification = new CommIdentification();

    public DriverCommport(IHardwareServices.In hardwareServices)
    {
        this.hardwareServices = hardwareServices;
    }

    public DriverCommport(IHardwareServices.In hardwareServices, ISignal connectedChanged) : this(hardwareServices)
    {
        // Each connectedChanged signal triggers a Refresh; the subscription ends when this object
        // is disposed.
        connectedChanged.Subscribe(async () => await Refresh()).DisposeWith(this);
    }

    public async Task<IEnumerable<CommPort>> Refresh()
    {
        var serialPortNames = SerialPort.GetPortNames();
        var hardwareDevices = await hardwareServices.GetConnectedCommIdentifiers();

        commIdentification.IdentifyHardware(hardwareDevices, out List<CommPort> ports);

        // Observers of Connected see the new contents, and the same list instance is returned.
        commPorts.UpdateSource(ports);
        return commPorts;
    }

}
