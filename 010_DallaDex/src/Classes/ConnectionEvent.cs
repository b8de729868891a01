/*
 * Publishes device connection status changes through one static replay subject shared by all
 * instances of the nested source class; subscribers to Events get the latest event first, then
 * each later one.
 */
using System.Reactive.Subjects;
using IxdaVel.Types;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.Classes;

public record ConnectionEvent(IDeviceIdentifier Device, DeviceStatus Status) : IHasID
{
    private static ReplaySubject<ConnectionEvent> eventSource { get; } = new(1);
    
    public int ID => Device.ID;

    public static ISubject<ConnectionEvent> Events => eventSource;

    public class source
    {
        public void Broadcast(ConnectionEvent Event)
        {
            eventSource.OnNext(Event);
        }

        public void Broadcast(IDeviceIdentifier device, DeviceStatus status)
        {
            Broadcast(new ConnectionEvent(device, status));
        }
    }
}
