/*
 * Holds small enums for device states and settings. It also holds an interface that addresses a
 * device parameter by a subsystem byte and a parameter byte.
 */
using NorleRo.Interfaces;
namespace LanmeDex.Types;
public enum MITState
{
    dead = 0b00000100,
    /// <summary>
    /// alive is dead with bit 0x80 set: 0b10000100 is 132 and 0b00000100 is 4.
    /// </summary>
    alive = 0b10000100,
}

public enum AccRecordSampleRate
{
    /// <summary>
    /// Each step doubles the rate, so code n gives 2^(n+1) Hz. For example, 0x03 gives 16 Hz.
    /// </summary>
    Acc_2Hz = 0x00,
    Acc_4Hz = 0x01,
    Acc_8Hz = 0x02,
    Acc_16Hz = 0x03,
    Acc_32Hz = 0x04,
}

public enum MortalityState
{
    alive = 0,
    /// <summary>
    /// Here dead is the value with bit 0x80 set, 128, and alive is 0.
    /// </summary>
    dead = 128
}

public interface IDeviceParameter : IHasID
{
    public byte Subsystem { get; }
    public byte Parameter { get;  }
}

public enum GPSFixType
{
    noFix = 232,
    Fix2D = 235,
    Fix3D = 236,
    Fix3Dvalid = 252
}
