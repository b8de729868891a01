/*
 * Claims any hardware on the Terminal comm type and keeps the base identification without extra
 * configuration.
 */
using LanmeDex.Types;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders
{
	public class TerminalStoredDeviceBuilder
		: TelemetryDeviceBuilder
	{
		public override bool CanBuild(HardwareIdentifier driverID) =>
			driverID.CommType == CommType.Terminal ;
		

	}
}
