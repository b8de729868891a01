/*
 * Extension methods turn a CommErrorCode into a readable message and into the DeviceStatus shown
 * for a device. Both are plain switches: toString gives an empty string for any code it does not
 * list. asDeviceConnectionStatus treats lost, offline, timed-out and faulty links as Disconnected,
 * while UnknownDevice and each unlisted code become ConnectionFailure.
 */
using System.Security.AccessControl;
using IxdaVel.Types;
using NorleRo.EnumHelpers;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace IxdaVel.Communication.ErrorHandling
{
    public static class CommErrorExtensions
    {
        public static string toString(this CommErrorCode code)
        {
            return code switch
            {
                CommErrorCode.DeviceNotFound => "Connection to device has been lost or device is unavailable.",
                CommErrorCode.Timeout => "A Timeout occured during Transmission.",
                CommErrorCode.UnknownDevice => "Unknown device",
                CommErrorCode.DeviceOffline => "Device is offline",
                CommErrorCode.TransmissionFault => "IO Error. Device is transmitting unexpected data.",
                _ => ""
            };
        }

        public static DeviceStatus asDeviceConnectionStatus(this CommErrorCode code)
        {
            return code switch
            {
                CommErrorCode.UnknownDevice => DeviceStatus.ConnectionFailure,
                CommErrorCode.DeviceNotFound => DeviceStatus.Disconnected,
                CommErrorCode.DeviceOffline => DeviceStatus.Disconnected,

                CommErrorCode.TransmissionFault => DeviceStatus.Disconnected,
                CommErrorCode.Timeout => DeviceStatus.Disconnected,

                _ => DeviceStatus.ConnectionFailure,
            };
        }
    }
}
