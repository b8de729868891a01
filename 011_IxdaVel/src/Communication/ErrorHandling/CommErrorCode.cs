/*
 * Categories of communication failure: device lookup, offline device, transmission, timeout, or
 * other.
 */
namespace IxdaVel.Communication.ErrorHandling
{
    public enum CommErrorCode
    {
        DeviceNotFound,
        UnknownDevice,
        DeviceOffline,
        TransmissionFault,
        Timeout,
        UnknownError
    }
}
