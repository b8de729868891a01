/*
 * Holds a device's factory and user parameter lists together with the owning hardware and a
 * creation timestamp.
 */
using NorleRo.Interfaces;
using NorleRo.Types;
using LanmeDex;
using LanmeDex.Data;

namespace DallaDex.Communication;

public class DeviceTelemetry : IHasTimestamp
{
    public HardwareIdentifier Owner { get; init; } = DRANOVEXDevice.UNDEFINED;
    public ParameterList FactoryParameter { get; set; } = new(false);
    public ParameterList UserParamter { get; set; } = new(false);
    /// <summary>
    /// Captured once when the object is constructed, in local time, and cannot be changed
    /// afterwards.
    /// </summary>
    public DateTime TimeStamp { get; } = DateTime.Now;

    public DeviceTelemetry() { }

    public DeviceTelemetry(ParameterList factoryParameter, ParameterList userParamter)
    {
        FactoryParameter = factoryParameter;
        UserParamter = userParamter;
    }

    /// <summary>
    /// A single shared instance, so any change to its settable lists is seen by every user of
    /// Empty.
    /// </summary>
    public static DeviceTelemetry Empty { get; } = new DeviceTelemetry();
}
