/*
 * Static driver library and controller shared by protocol classes; assign both before use.
 */
using IxdaVel.Communication.ErrorHandling;
using NorleRo.Interfaces;

namespace IxdaVel.Communication.Protocols.USB;

using NorleRo.Classes;

public class DriverLibraryRuntime
{
	internal static IDriverLibrary Runtime { get; set; } = null!;
	internal static IHardwareServices.In Controller { get; set; } = null!;
}
