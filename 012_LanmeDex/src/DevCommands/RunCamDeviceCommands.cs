/*
 * Groups RunCam device commands into three nested factories, one per device subsystem, reachable
 * through the System, Radio and Camera properties. Each factory overrides subsystem with its
 * subsystem byte and builds each command by passing an operation code to a base helper, then
 * naming it.
 */
using LanmeDex.DeviceCommands;
using LanmeDex.Types;
using NorleRo.Helpers;
using NorleRo.Interfaces;

namespace LanmeDex.DevCommands;

/// <summary>
/// Entry point for discovery of device commands specific to RunCam
/// developed devices.
/// </summary>
public sealed class RunCamDeviceCommands : IHasName
{
    public string Name => "RunCam Device Commands";

    /// <summary>
    /// Get-only initializers create each factory once per RunCamDeviceCommands instance and return
    /// that same factory on every read.
    /// </summary>
    public UHF_System System { get; } = new ();

    public UHF_Radio Radio { get; } = new ();

    public UHF_Camera Camera { get; } = new ();

    public sealed class UHF_System : DeviceCommandFactoryBase
    {
        /// <summary>
        /// The subsystem byte goes through withTimeout here and in UHF_Camera, but not in
        /// UHF_Radio.
        /// </summary>
        protected override byte subsystem => withTimeout((byte)DeviceSubsystem.SYSTEM);
        /// <summary>
        /// Expression-bodied, so each read calls setSecond again; the System codes use setSecond,
        /// while the Radio and Camera codes use setFirst.
        /// </summary>
        public DeviceCommand ClearResetCounters => setSecond(0x03).Named("Clear Reset Counters");
        public DeviceCommand EreaseUserConfig => setSecond(0x04).Named("Erease User Config");
        public DeviceCommand EreaseLogFile => setSecond(0x05).Named("Erease Log File");
    }

    public sealed class UHF_Radio : DeviceCommandFactoryBase
    {
        protected override byte subsystem => (byte)DeviceSubsystem.UHF_COMMUNICATION;

        public DeviceCommand SensibilityTest => setFirst(0x04).Named("Sensibility Test");
    }

    public sealed class UHF_Camera : DeviceCommandFactoryBase
    {
        protected override byte subsystem => withTimeout((byte)DeviceSubsystem.CAMERA_CONTROL);
        /// <summary>
        /// The Camera operation codes run from 0x00 to 0x04 in declaration order.
        /// </summary>
        public DeviceCommand StateCheck => setFirst(0x00).Named("State Check");
        public DeviceCommand TakePhoto => setFirst(0x01).Named("Take Photo");
        public DeviceCommand Record10Seconds => setFirst(0x02).Named("Record 10 second Video");
        public DeviceCommand FunctionalityTest => setFirst(0x03).Named("Functionality Test");
        public DeviceCommand CameraUpdate => setFirst(0x04).Named("Camera Firmware Update");
    }
}
