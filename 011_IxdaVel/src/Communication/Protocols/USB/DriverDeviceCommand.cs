using NorleRo.Types;

namespace IxdaVel.Communication.Protocols.USB;

/// <summary>
/// Structure for commands that will be sent to the device
/// </summary>
public class DriverDeviceCommand
{
	/// <summary>
	/// Every command defaults to a seven byte frame unless a different length is passed.
	/// </summary>
	public Command Subsystem(byte subsystem, byte commandLength = 7) => new Command(subsystem)
	{
		CommandLength = commandLength
	};

	public class Command
	{
		readonly byte subsystem;
		byte[]? arguments;
		internal int CommandLength { get; set; } = 7;

		internal Command(byte Subsystem)
		{
			subsystem = Subsystem;
		}

		/// <summary>
		/// Replaces any earlier arguments rather than appending, and returns the same instance so
		/// calls can be chained.
		/// </summary>
		public Command Params(params byte[] arguments)
		{
			this.arguments = arguments;
			return this;
		}
	}
}
