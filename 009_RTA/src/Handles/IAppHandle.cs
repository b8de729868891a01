/*
 * Exposes app-wide handles: a bus channel of release transmitters, a bus of device display
 * contexts, and the key-file handle.
 */
using LanmeDex;
using NorleRo.Reactive;

namespace RTA.Handles;
public interface IAppHandle {
    public IBusChannel<ReleaseTransmitter> TransmitterBus { get; }
    public IBus<DeviceDisplayContext> DisplayBus { get; }

    public IKeyFileHandle Keyfiles { get; }

}
