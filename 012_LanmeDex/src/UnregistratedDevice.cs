/*
 * Wraps a device known only by its hardware identity, or copies a device's identities and reports
 * that device as in bootloader.
 */
using NorleRo.Formatters;
using NorleRo.Types;

namespace LanmeDex;

public class UnregistratedDevice : DRANOVEXDevice
{
    public UnregistratedDevice(HardwareIdentifier device) : base(device)
    {
    }
}

public class BootloaderDevice : DRANOVEXDevice, IHasBootloader
{
    public BootloaderDevice(DRANOVEXDevice device) : base(device, device.SoftwareIdentifier)
    {
    }

    public bool IsInBootloader => true;
}
