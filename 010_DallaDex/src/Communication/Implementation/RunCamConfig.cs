/*
 * Declares an empty configuration type that implements IDeviceConfiguration without adding any
 * members.
 */
using LanmeDex;
using LanmeDex.Devices;

namespace DallaDex.Communication.Implementation
{
    public class RunCamConfig :IDeviceConfiguration
    {
    }
}
