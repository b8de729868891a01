/*
 * Publishes device status changes as HardwareEvent log items on one static Rx subject. The
 * extension methods build an event from an event source, a device and a status, and push it with
 * OnNext. An event's ID is taken from the source that raised it. The ICancelRequest overload
 * broadcasts only when the request is also an IEventSource; otherwise nothing is sent.
 */
using System.Diagnostics;
using System.Reactive.Subjects;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Logging;
using IxdaVel.Types;
using NorleRo.Threading;
using NorleRo.Tracing;
using NorleRo.Types;

namespace IxdaVel.API
{
    [DebuggerDisplay("{Device} : {Status}")]
    public class HardwareEvent : LogItem, IHasID
    {
        /// <summary>
        /// One subject is shared by every event. A plain Subject keeps no history, so subscribers
        /// that join late miss earlier statuses.
        /// </summary>
        internal static Subject<HardwareEvent> subject = new Subject<HardwareEvent>();

        private readonly IEventSource source;
        public int ID => source.ID;
        public IDeviceIdentifier Device { get; }
        public DeviceStatus Status { get; }

        public HardwareEvent(IEventSource id, IDeviceIdentifier device, DeviceStatus status) 
            : base($"{device} : {status}")
        {
            this.source = id;
            this.Device = device;
            this.Status = status;
        }
    }

    public static class HardwareEventBroadcast
    {
        internal static void BroadCastStatus(this IEventSource self, IDeviceIdentifier identifier, DeviceStatus status)
        {
            HardwareEvent.subject.OnNext(new HardwareEvent(self, identifier, status));
        }

        internal static void BroadCastStatus(this ICancelRequest self, IDeviceIdentifier identifier, DeviceStatus status)
        {
            if(self is IEventSource source)
                BroadCastStatus(source, identifier, status);
        }
    }
}
