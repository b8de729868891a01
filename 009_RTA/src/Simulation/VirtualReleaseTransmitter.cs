/*
 * Creates a release transmitter that exists only in memory. Its hardware identity uses the virtual
 * comm type. The shared sample telemetry, stamped with the device ID, supplies its software
 * identifier and a copy for its telemetry. Its system time is set to the current UTC time.
 */
using System;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Types;

namespace RTA.Simulation
{
    public class VirtualReleaseTransmitter : ReleaseTransmitter
    {
        static DeviceExampleTelemetry examples = new DeviceExampleTelemetry();
        public VirtualReleaseTransmitter(uint deviceID) : base(new HardwareIdentifier(deviceID, DRANOVEXDeviceType.Release_Transmitter, CommType.Virtual, new CommIdentifier()), new SoftwareIdentifier(deviceID))
        {
            ParameterList parameterList = examples.Transmitter((int)deviceID);
            SoftwareIdentifier = new SoftwareIdentifier(parameterList);
            Telemetry.Value = new ParameterList(parameterList);
            SystemTime.Value = DateTime.UtcNow;
        }
    }
}
