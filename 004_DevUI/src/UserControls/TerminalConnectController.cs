/*
 * Connects to collars through a terminal device. It keeps three binding sources in step with the
 * device lists and the current selection: the terminals, the selected terminal's collars with the
 * terminal itself, and its stored devices. Selecting a terminal rebuilds both collar sources, and
 * selecting a collar whose ID differs from the selected device notifies it as the new device.
 * AddCollar asks the terminal to add a new collar, then registers it. connectCollar registers a
 * stored device that is not a DRANOVEXDevice before selecting it.
 */
using DevUI.Bindings;
using DevUI.Controllers;
using DallaDex.Communication;
using DallaDex.Configuration.DeviceBuilders;
using DallaDex.Configuration.DeviceLists;
using static DallaDex.Devices.DeviceRegistrationExtensions;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Processing;
using NorleRo.Reactive;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;

using static DallaDex.FileIO.Services;
using static LanmeDex.TerminalDeviceExtensions;
using static NorleRo.Types.DeviceNamingExtensions;

namespace DevUI.UserControls;

public class TerminalConnectController : ConnectController {
    public override CommType CommType { get => CommType.Terminal; }

    public IBindingProvider<TerminalDevice>
        Terminals { get => terminals; }
    private BindingProviderSource<TerminalDevice>
        terminals;

    public IBindingProvider<IDeviceIdentifier>
        ConnectedTerminalCollars { get => collars; }
    private BindingProviderSource<IDeviceIdentifier>
        collars;

    public IBindingProvider<IDeviceIdentifier> StoredTerminalCollars { get => terminalStored; }
    private BindingProviderSource<IDeviceIdentifier>
        terminalStored;

    private readonly ITerminalComm
        comm;

    /// <summary>
    /// The selected terminal; while it is empty AddCollar, ConnectCollar and connectCollar return
    /// without doing anything.
    /// </summary>
    private Optional<TerminalDevice>
        maybeTerminal = new();

    /// <summary>
    /// Set around the call to connectCollar in ConnectCollar; while it is set, further
    /// ConnectCollar calls return at once.
    /// </summary>
    private bool
        connecting = false;

    public TerminalConnectController() {
        comm = new TerminalComm();
        IDeviceList<TerminalDevice>
         terminalList = DeviceLists.Select<TerminalDevice>();
        // Each source is created from a placeholder: a config entry holding a null terminal, and
        // DeviceIdentifier.UNDEFINED for both collar sources.
        this.terminals = new(DeviceConfigEntry.Empty.AddValue<TerminalDevice>(null));
        this.collars = new(DeviceIdentifier.UNDEFINED);
        this.terminalStored = new(DeviceIdentifier.UNDEFINED);
        // With callOnCreation set, the handler also gets the current list; an empty list also
        // notifies DeviceIdentifier.UNDEFINED.
        terminalList.Subscribe(items => {
            this.terminals.UpdateSource(items);
            if (items.Count() == 0)
                this.Notify(DeviceIdentifier.UNDEFINED);
        }, callOnCreation: true);
        // Selects the terminal from DeviceLists.Recent whenever it has a value; an empty value
        // leaves the selection as it is.
        DeviceLists.Recent<TerminalDevice>().Subscribe(t => {
            if (t.HasValue) this.terminals.SetID(t.Value);
        }, callOnCreation: true);

        // Stores the selection even when it is empty, but rebuilds the collar and stored-device
        // sources only when a terminal is present, so an empty selection keeps the previous lists.
        Terminals.Selected.Subscribe(t => {
            maybeTerminal = t.Value;
            maybeTerminal.OnValue(setTerminalBindings);
        }, callOnCreation: true);

        ConnectedTerminalCollars.Selected.Subscribe(item => {
            // Notifies only when the ID differs from the selected device's, so choosing the
            // current device again sends nothing.
            if (SelectedDevice.Value.ID != item.Value.ID) {
                this.Notify(item.Value);
            }
        }, callOnCreation: true);
    }

    /// <summary>
    /// Lists the terminal itself first, captioned "Terminal", then each registered collar captioned
    /// by its friendly name.
    /// </summary>
    private IEnumerable<IEntry<IDeviceIdentifier>>
       terminalCollarsPlusSelf(TerminalDevice terminal) {
        var items = new List<IEntry<IDeviceIdentifier>>() { terminal.AsEntry("Terminal").AddValue<IDeviceIdentifier>(terminal) };
        items.AddRange(terminal.RegistratedCollars().AsEntries<IDeviceIdentifier>(t => t.FriendlyName()));
        return items;
    }

    public void RemoveCollar(IDeviceIdentifier value) {

    }


    /// <summary>
    /// Builds a new collar record from id and sends it to the selected terminal; only if the
    /// terminal accepts it is the collar registered through the terminal's proxy identifier.
    /// </summary>
    public async void AddCollar(int id) {
        if (maybeTerminal.HasValue) {
            var terminal = maybeTerminal.Value;
            var info = TerminalDeviceBuilder.CreateNewCollar(id);
            var collar = await comm.AddDevice(terminal, info);
            if (!collar.Failed) {
                var proxyHardware = terminal.GetProxyIdentifier(info);
                var connection = await DeviceRegistration.RegisterDevice(proxyHardware);                
                // The device is added to the terminal on either result of registration; only a
                // successful one is connected as well. A failed one is added as the collar the
                // terminal accepted, which connectCollar registers again later.
                if (connection.IsSuccess(out var device)) {
                    terminal.AddDevice(device);
                    DeviceRegistration.Connect(device);
                } else {
                    terminal.AddDevice(info);
                }
            }
        }
    }

    private void setTerminalBindings(TerminalDevice terminal) {
        terminalStored.UpdateSource(terminal.StoredDevices.AsEntries(t => t.FriendlyName()));
        collars.UpdateSource(terminalCollarsPlusSelf(terminal));
    }

    public void ConnectCollar(IDeviceIdentifier id) {
        // Returns early while a connection is marked in progress or no terminal is selected.
        if (connecting || !maybeTerminal.HasValue) return;
        // A DRANOVEXDevice that is already the selected collar needs no new connection.
        if (id is DRANOVEXDevice && ConnectedTerminalCollars.Selected.Value.ID == id.ID) return;
        connecting = true;
        connectCollar(id);
        connecting = false;
    }

    /// <summary>
    /// Does nothing unless id matches one of the terminal's stored devices by ID; the matched
    /// stored device, not id, is what gets registered and selected.
    /// </summary>
    public async void connectCollar(IDeviceIdentifier id) {
        if (maybeTerminal.HasValue) {
            var terminal = maybeTerminal.Value;
            if (terminal.StoredDevices.ContainsID(id, out var device)) {
                switch (device) {
                // A stored DRANOVEXDevice is only selected; any other stored device is first registered
                // through the terminal's proxy identifier.
                case DRANOVEXDevice vasDevice:
                    break;
                default: {
                    var proxyHardware = terminal.GetProxyIdentifier(device);
                    var newDevice = await DeviceRegistration.RegisterDevice(proxyHardware);                    
                    if (newDevice.IsSuccess(out var vasDevice)) {
                        terminal.Replace(device, vasDevice);
                        DeviceRegistration.Connect(vasDevice);
                        // Rebuilds both sources after the replacement so they list the registered
                        // device, then selects it in the stored list.
                        setTerminalBindings(terminal);
                        terminalStored.SetID(vasDevice);
                    } else {
                        // A failed registration returns before collars.SetID, so the collar
                        // selection does not change.
                        return;
                    }
                    break;
                }
                }
                // Reached for a stored DRANOVEXDevice and after a successful registration; selects
                // the matched stored device in the collar source.
                collars.SetID(device);
            }
        }
    }
}
