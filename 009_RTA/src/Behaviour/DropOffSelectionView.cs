/*
 * Drives two linked combo boxes, one picking a release transmitter and one picking a drop-off
 * stored on it, and publishes the resolved pair through the observable returned from the
 * constructor. The transmitter combo is bound to the transmitter bus list, and the drop-off list
 * is refilled from the selected transmitter's stored devices. A finder built over the transmitter
 * list resolves a device identifier to its owning transmitter. It prefers the currently selected
 * transmitter and substitutes the configured drop-off with the same ID. Config contexts arriving
 * on the display bus push selections into both combos, and drop-off picks made in config context
 * are posted back to the display bus.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using DevUI.GUI_Elements;
using DevUI.UserControls;
using DevUI.WinForms;
using RTA.Handles;
using RTA.Panels;
using DallaDex.Configuration.Devices;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Types;

namespace RTA.Behaviour
{
    public class DropOffSelectionView : BaseView, NorleRo.Logging.IOwner
    {
        public DropOffSelectionView(IDropOffSelectPanel panel, DropOffViewHandle handle, out IObservable<TransmitterDevice> selected)
        {
            // The caller gets the subject itself as an observable, and nothing is emitted until a
            // device resolves to a transmitter.
            selected = _selectedDevice;
            // Order matters here: the transmitter handle set by this call is read by
            // bindDropOffCombobox and createDeviceFinder, and the drop-off handle is read by
            // hideOnNoTransmitters, so these calls must stay ahead of their users.
            var transmitterBinding = bindTransmitterCombobox(panel.Transmitter, handle.TransmitterBus.Binding, out _transmitterHandle);
            var dropOffBinding = bindDropOffCombobox(panel.DropOff, out _dropOffHandle);
            var finderSubscription = createDeviceFinder(handle, out var getBestMatch);
            var displayhandle = handle.DisplayBus.Participate<DeviceDisplayContext>((this, "Select Drop Off"));
            var displaySubscription = displayhandle.Subscribe(delegate (DeviceDisplayContext context)
            {
                // Transmitters themselves are excluded, so only drop-off devices drive the
                // selection. A context with no match leaves both combos untouched.
                if (context.Context == DisplayContext.Config && context.Device is IDeviceIdentifier && context.Device is not ReleaseTransmitter)
                {
                    var transmitterDevice = getBestMatch((IDeviceIdentifier)context.Device);
                    if (transmitterDevice.HasValue)
                    {
                        // The transmitter is posted before the drop-off because the drop-off list
                        // is filled from the selected transmitter's stored devices.
                        _transmitterHandle.PostWhenChanged(transmitterDevice.Transmitter);
                        _dropOffHandle.PostWhenChanged(transmitterDevice.Device);
                        _selectedDevice.OnNext(transmitterDevice);
                    }
                }
            });
            // Records whether the latest display context was Config. Drop-off picks made outside
            // that context are ignored, so the post below only happens in config mode.
            var isActive = false;
            var activeSubscriptions = Disposables.Collect(displayhandle.Subscribe(delegate (DeviceDisplayContext context)
            {
                isActive = context.Context == DisplayContext.Config;
            }), _dropOffHandle.Subscribe(delegate (IDeviceIdentifier id)
            {
                var transmitterDevice = getBestMatch(id);
                if (transmitterDevice.HasValue && isActive)
                {
                    _selectedDevice.OnNext(transmitterDevice);
                    // Posts the resolved drop-off, which may have been replaced by its configured
                    // version, to the display bus as a Config context. The display subscription
                    // above receives this post as well.
                    displayhandle.Post(new DeviceDisplayContext(DisplayContext.Config, transmitterDevice.Device));
                }
            }));
            Disposables.Collect(transmitterBinding, dropOffBinding, finderSubscription, displaySubscription, activeSubscriptions, hideOnNoTransmitters(panel, handle.TransmitterBus.Binding));
        }

        private IDisposable createDeviceFinder(DropOffViewHandle handle, out findDeviceDelegate finder)
        {
            // This is a getter rather than a snapshot, so each lookup reads the handle's current
            // configured drop-offs.
            Getter<IReadOnlyList<DRANOVEXDropOff>> configuredDropOffs = () => handle.ConfiguredDropOffs;
            // The transmitter combo handle is read at lookup time to get the current selection.
            IOptional<ReleaseTransmitter> current = _transmitterHandle;
            configuredDelegate maybeConfigure = createConfiguredDelegate(configuredDropOffs);
            var transmitters = new IDLookup<ReleaseTransmitter>();
            var transmitterContent = new IDLookup<Selection>();
            // Both lookups are rebuilt on every transmitter list update: one maps ID to
            // transmitter, the other maps ID to that transmitter's stored devices as a selection.
            var lookupSubscription = handle.TransmitterBus.Binding.Sign((this, "Transmitter Lookup")).Subscribe(delegate (IReadOnlyList<ReleaseTransmitter> mitters)
            {
                transmitters.UpdateSource(mitters.AsDictionary());
                transmitterContent.UpdateSource(mitters.AsDictionary((ReleaseTransmitter m) => m.ID, (ReleaseTransmitter m) => m.StoredDevices.AsSelection()));
            });
            finder = (IDeviceIdentifier device) => findDevice(device, maybeConfigure, current, transmitterContent, transmitters);
            return lookupSubscription;

            // Example: if transmitter A is selected and stores the device's ID, A wins even when
            // transmitter B also stores it. Otherwise the first transmitter in lookup order whose
            // selection includes the device is used, and TransmitterDevice.Empty is returned when
            // none does.
            static TransmitterDevice findDevice(IDeviceIdentifier device, configuredDelegate maybeConfigure, IOptional<ReleaseTransmitter> current, IDLookup<Selection> transmitterContent, IDLookup<ReleaseTransmitter> transmitters)
            {
                if (current.HasValue && current.Value.StoredDevices.TryGetID(device, out var dropOff))
                {
                    // In this branch the stored entry matched by ID is configured, not the
                    // incoming identifier.
                    device = maybeConfigure(dropOff);
                    return new TransmitterDevice(device, current.Value);
                }
                foreach (var (id, selection) in transmitterContent)
                {
                    if (selection.Includes(device) && transmitters.TryGetValue(id, out var transmitter))
                    {
                        device = maybeConfigure(device);
                        return new TransmitterDevice(device, transmitter);
                    }
                }
                return TransmitterDevice.Empty;
            }
        }

        private configuredDelegate createConfiguredDelegate(Getter<IReadOnlyList<DRANOVEXDropOff>> configuredDropOffs)
        {
            // Falls back to the given device when no configured drop-off shares its ID.
            return device => configuredDropOffs().TryGetID(device, out DRANOVEXDropOff configured) ? configured : device;
        }

        private IDisposable bindDropOffCombobox(IBusComboBox combobox, out BusParticipantHandle<IDeviceIdentifier> handle)
        {
            var dropoffList = new ListChannelSource<IDeviceIdentifier>();
            var comboBinding = dropoffList.Sign((this, "Bind DropOff Combobox")).BindCombobox(combobox, (IDeviceIdentifier dropOff) => $"{dropOff.DeviceID}", out var channel);
            var transmitterSubscription = _transmitterHandle.Subscribe(delegate (ReleaseTransmitter transmitter)
            {
                // Skips the refill when the stored devices already match, so posting the same
                // transmitter again does not reset the drop-off list.
                if (!dropoffList.IsEqualSelection(transmitter.StoredDevices))
                {
                    dropoffList.UpdateSource(transmitter.StoredDevices);
                }
            });
            handle = channel.Participate((this, "Select Drop Off"));
            return (comboBinding, transmitterSubscription).Collect();
        }

        private IDisposable bindTransmitterCombobox(IBusComboBox combobox, IListChannel<ReleaseTransmitter> binding, out BusParticipantHandle<ReleaseTransmitter> handle)
        {
            var comboBinding = binding.Sign((this, "Transmitter Combobox")).BindCombobox(combobox, (ReleaseTransmitter tm) => $"{tm.DeviceID}", out var channel);
            handle = channel.Participate((this, "Select Transmittes"));
            return comboBinding;
        }

        private IDisposable hideOnNoTransmitters(IDropOffSelectPanel panel, IListChannel<ReleaseTransmitter> tranmitters)
        {
            // Visibility is recomputed only when a value passes through the drop-off handle,
            // reading the transmitter list at that moment. Both combos hide together when the list
            // is missing or empty.
            return _dropOffHandle.Subscribe(delegate (IDeviceIdentifier id)
            {
                var hasTransmitters = tranmitters.HasValue && tranmitters.Value.Any();
                panel.Transmitter.IsVisible = hasTransmitters;
                panel.DropOff.IsVisible = hasTransmitters;
            });
        }

        private readonly BusParticipantHandle<ReleaseTransmitter> _transmitterHandle;

        private readonly BusParticipantHandle<IDeviceIdentifier> _dropOffHandle;

        /// <summary>
        /// Backs the observable returned from the constructor. It emits on config-context matches
        /// and on drop-off picks made while in config context.
        /// </summary>
        private readonly Subject<TransmitterDevice> _selectedDevice = new();

        private delegate TransmitterDevice findDeviceDelegate(IDeviceIdentifier device);

        private delegate IDeviceIdentifier configuredDelegate(IDeviceIdentifier device);
    }
}
