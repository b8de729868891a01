/*
 * Connects the shared display-context bus to the transmitter bus so the main display follows the
 * available transmitters. The constructor starts four subscriptions, and all of them are disposed
 * with this object. The first calls the display's screen methods when the context changes. The
 * second keeps the selected transmitter in step with the displayed device, and fills in a device
 * when none is defined. The third picks the first screen and opens a terminal for each newly seen
 * transmitter. The fourth moves the display away when every transmitter is lost and brings it back
 * when they return. Both transmitterLost subscriptions read currentContext, which is kept up to
 * date by a display subscription.
 */
using System;
using System.Linq;

using static RTA.Panels.IMainPanel;
using static DallaDex.Configuration.DeviceLists.DeviceLists;
using LanmeDex;
using DallaDex.Configuration.DeviceLists;
using RTA.Handles;
using NorleRo.CleanUp;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Logging;
using NorleRo.Types;
using NorleRo.Interfaces;
using NorleRo.Generics;
using NorleRo.Linq;

namespace RTA.Behaviour;

public class ContextDisplayFlow : DisposableObject, IOwner
{
    public ContextDisplayFlow(display display, AppHandle handle)
    {
        Disposables.Collect
        (
            switchDisplay(display, handle),
            synchronizeBus(handle.DisplayBus, handle.TransmitterBus),
            determineFirstScreen(handle),
            transmitterLost(handle)
        )
        .DisposeWith(this);

        IDisposable switchDisplay(display display, AppHandle handle)
        {
            var displayBus = handle.DisplayBus
                .Participate((this, "Switch Display Context"));

            // This holds the last context that was handled, so a repeated post of the same context
            // does not switch the screen again.
            DisplayContext currentContext = DisplayContext.NULL;

            return displayBus.Subscribe(context =>
            {
                var transmitterContext = context.Context;

                // The screen switches when the bus holds no value or the context differs from the
                // last one handled.
                if (!displayBus.HasValue || currentContext != transmitterContext)
                {
                    if (transmitterContext == DisplayContext.Keyfiles)
                        display.OnKeyfiles();

                    else if (transmitterContext == DisplayContext.Transfer)
                        display.OnTransfer();

                    else if (transmitterContext == DisplayContext.Terminal)
                        display.OnTerminal();

                    else if (transmitterContext == DisplayContext.Config)
                        display.OnConfig();

                    // currentContext is updated for every context, including ones that match no
                    // branch such as NULL.
                    currentContext = transmitterContext;
                }
            });
        }

        IDisposable synchronizeBus(IBus<DeviceDisplayContext> displayBus, IBusChannel<ReleaseTransmitter> transmitterBus)
        {
            BusParticipantHandle<DeviceDisplayContext> display = displayBus.SubParticipant((this, "Synchronize Bus"));
            BusParticipantHandle<ReleaseTransmitter> transmitter = transmitterBus.Bus.SubParticipant((this, "Synchronize Bus"));

            // When the displayed device is a transmitter that the transmitter bus does not already
            // hold, it is posted there, so that transmitter becomes the selected one.
            var trackToTransmitting = display.Subscribe(context =>
            {
                if (context.Device is ReleaseTransmitter tm && !transmitter.HasValue(tm))
                    transmitter.Post(tm);
            });

            // An undefined device is replaced only in the NULL or Transfer context. The selected
            // transmitter is used first, and the first bound transmitter is used if none is
            // selected. Other contexts keep the undefined device.
            var repairUndefinedDevice = display.Subscribe(context =>
            {
                if (!context.Device.IsUndefinedDevice())
                    return;

                bool canRestoreTransmit =
                    context.Context == DisplayContext.NULL ||
                    context.Context == DisplayContext.Transfer;

                if (!canRestoreTransmit)
                    return;

                if (transmitter.HasValue)
                {
                    display.Post(new(context.Context, transmitter.Value));
                    return;
                }

                if (transmitterBus.Binding.HasValue && transmitterBus.Binding.Value.Any())
                {
                    display.Post(new(context.Context, transmitterBus.Binding.Value.First()));
                }
            });

            return (trackToTransmitting, repairUndefinedDevice).Collect();
        }

        IDisposable determineFirstScreen(AppHandle handle)
        {
            var view = handle.DisplayBus.Sign(this, "Initialize App Display");

            var transmitters = handle.TransmitterBus.Binding;

            // The transmitters that are already bound count as seen, so only transmitters that
            // appear later get their own terminal screen from the tracker.
            Selection seen = transmitters.HasValue
                ? transmitters.Value.AsSelection()
                : new();

            var track = Recent<ReleaseTransmitter>().SubscribeNotNull(tm =>
            {
                if (!seen.Includes(tm))
                {
                    seen.Add(tm);
                    view(new(DisplayContext.Terminal, tm));
                }
            }, fireFirst: true);

            // First screen: Keyfiles when no transmitter is bound, otherwise the terminal of the
            // first bound transmitter.
            if (!transmitters.HasValue || transmitters.Value.Count == 0)
                view(new(DisplayContext.Keyfiles));

            else
            {
                ReleaseTransmitter? tm = transmitters.Value.FirstOrDefault();

                if (tm is not null)
                    view(new(DisplayContext.Terminal, tm));
            }

            return track;
        }

        IDisposable transmitterLost(AppHandle handle)
        {
            LogSigniature sig = (this, "Reload Lost Transmitter");

            var display = handle.DisplayBus.SubParticipant(sig);

            var sbusTrack = handle.TransmitterBus.Binding.Sign(sig);
            var transmitterBus = handle.TransmitterBus.Bus.SubParticipant(sig);

            DeviceDisplayContext currentContext = DeviceDisplayContext.Empty;
            // canReload is true only when a transmitter is selected and the given device is among
            // that transmitter's stored devices. An id that is neither a DRANOVEXDevice nor an
            // IDeviceIdentifier is checked as UNDEFINED.
            Predicate<IHasDeviceID> canReload = id =>
            {
                if (transmitterBus.Channel.HasValue(out var tm))
                {
                    var child = id as DRANOVEXDevice ?? id as IDeviceIdentifier ?? DeviceIdentifier.UNDEFINED;
                    return tm.StoredDevices.ContainsID(child, out _);
                }
                else
                    return false;
            };
            
            // This records whether the list started empty, so trackFromEmpty can detect the first
            // change from none to some transmitters.
            bool noTms = handle.TransmitterBus.Binding.GetValue().Count == 0;
            (var didRestore, DeviceDisplayContext restoreContext) = (false, DeviceDisplayContext.Empty);

            var trackTransmitterLoss = sbusTrack.Subscribe(transmitters =>
            {
                bool hasTms = transmitters.Any();

                // Example: the terminal shows transmitter A and the list goes from [A] to []. The
                // terminal context is remembered and the display goes to Keyfiles. When the list
                // becomes [A] again, the current Keyfiles context does not match, but the
                // remembered one does, so the terminal for A is posted back.
                if (!hasTms && currentContext.Context is DisplayContext.Terminal)
                {
                    (didRestore, restoreContext) = (true, currentContext);
                    display.Post(new(DisplayContext.Keyfiles, DeviceIdentifier.UNDEFINED));
                }
                else
                {
                    bool restoreMissing = didRestore;
                    Predicate<DeviceDisplayContext> matched = context =>
                        transmitters.Any(t => t.DeviceID == context.Device.DeviceID);

                    // The order of the checks matters: keep the current device if it is still
                    // listed, then restore a remembered context that matches, and only then fall
                    // back to the first transmitter.
                    if (matched(currentContext))
                    {
                        // do nothing, it is the current
                    }
                    else if (restoreMissing && matched(restoreContext))
                    {
                        display.Post(restoreContext);
                    }
                    else if (hasTms)
                    {
                        display.Post(new(DisplayContext.Terminal, transmitters.First()));
                    }

                    (didRestore, restoreContext) = (false, currentContext);
                }
            });

            var trackFromEmpty = sbusTrack.Subscribe(transmitters =>
            {
                bool hasTms = transmitters.Count > 0;
                bool wasEmpty = noTms;
                noTms = transmitters.Count == 0;

                if (hasTms && wasEmpty)
                {
                    // When the list fills from empty and nothing is selected, the first
                    // transmitter is selected.
                    if (!handle.TransmitterBus.Bus.Channel.HasValue)
                    {
                        transmitterBus.Post(transmitters.First());
                    }

                    if (currentContext.Context is not DisplayContext.Config)
                        return;

                    // This applies only in Config. The current context is reposted if its device
                    // belongs to the selected transmitter. Otherwise, if that transmitter has
                    // stored devices, Config opens on the first one. Otherwise nothing happens.
                    // The chosen action runs after a 20 ms delay.
                    Action reloadData = () => display.Post(currentContext);
                    Action goToConfig = () => display.Post(new(DisplayContext.Config, transmitterBus.Value.StoredDevices.First()));
                    Action next = () => { };

                    if (canReload(currentContext.Device))
                        next = reloadData;
                    else if (transmitterBus.Value.StoredDevices.Any())
                        next = goToConfig;

                    Timers.Run(TimeSpan.FromMilliseconds(20), next);
                }
            });

            return Disposables.Collect
            (
                trackTransmitterLoss,
                trackFromEmpty,
                display.Subscribe(context => currentContext = context)
            );
        }
    }
}
