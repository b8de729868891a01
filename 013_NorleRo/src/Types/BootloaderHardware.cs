/*
 * Copies identifiers into variants: two report a fixed bootloader state; a proxy keeps a device's
 * ID, type and comm type with a blank port.
 */
using NorleRo.Interfaces;

namespace NorleRo.Types;

public class BootloaderHardware : HardwareIdentifier, IHasBootloader
{
	/// <summary>
	/// Re-listing IHasBootloader maps interface calls to this hiding property.
	/// </summary>
	public new bool IsInBootloader { get { return true; } }
	public BootloaderHardware(HardwareIdentifier other) : base(other)
	{
	}
}

public class PendingBootloader : HardwareIdentifier, IHasBootloader
{
	public new bool IsInBootloader { get { return false; } }
	public PendingBootloader(HardwareIdentifier other) : base(other)
	{
	}
}

public class ProxyHardware : HardwareIdentifier
{
	static CommIdentifier Empty { get; } = new CommIdentifier();

	public ProxyHardware(IDeviceIdentifier device) : base(device.DeviceID, device.DeviceType, device.CommType, Empty)
	{
	}
}
