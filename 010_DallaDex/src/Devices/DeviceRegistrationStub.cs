/*
 * Shared subject whose events every DeviceRegistration instance republishes on its own
 * ConnectionEvents.
 */
#nullable enable
using NorleRo.Reactive;
using System.Reactive.Subjects;

namespace DallaDex.Devices
{
    public static class DeviceRegistrationStub
    {
        public static ISubject<DRANOVEXDeviceConnectionStatus> ConnectionEventStub { get; } = new
            TaskSubject<DRANOVEXDeviceConnectionStatus>();
    }
}
