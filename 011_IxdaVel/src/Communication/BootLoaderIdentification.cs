/*
 * Decides from a port's vendor and product identity, and from its serial number, whether a
 * connected device is running its bootloader; it also strips the bootloader marker from serial
 * numbers.
 */
using IxdaVel.Configuration.Devices;

using NorleRo.Linq;
using NorleRo.Types;

namespace IxdaVel.Communication;

public static class BootloaderIdentification
{
    static bool bootloaderDetectionKnown(DRANOVEXProduct product)
        => product is DRANOVEXProduct.ReleaseTransmitterDevice or DRANOVEXProduct.HandheldTerminalDevice or DRANOVEXProduct.VertexCollar or DRANOVEXProduct.HandheldTerminal2013_Bootloader;

    /// <summary>
    /// Unrecognized ports and products outside the known list count as not in bootloader. The
    /// bootloader product is recognized by its identity alone; the other listed products count as
    /// in bootloader when their serial ends in b or B.
    /// </summary>
    static bool isInBootloader(PortIdentifier portIdentifier)
    {
        if (!portIdentifier.IsSynenexProduct(out var product))
        {
            return false;
        }

        if (!bootloaderDetectionKnown(product))
        {
            return false;
        }

        if (product == DRANOVEXProduct.HandheldTerminal2013_Bootloader)
        {
            return true;
        }

        return portIdentifier.SerialNumber.EndsWith("b", StringComparison.OrdinalIgnoreCase);
    }

    public static string TrimBootloaderSuffix(string serial) {
        // Example: a serial of 0123b followed by a NUL character loses the NUL, then the b, then
        // the leading zero, giving 123.
        return (serial.TrimEnd('\0').TrimEnd("b").TrimEnd("B")).TrimStart("0").Trim();
    }

    /// <summary>
    /// have a unigue way of indentifying whether a connection will be device in bootloader
    /// </summary>
    public static bool IsInBootloader(this CommIdentifier self)
        => isInBootloader(self);

    /// <summary>
    /// Goes through the comm identifier, so both overloads apply the same rule.
    /// </summary>
    public static bool IsInBootloader(this HardwareIdentifier self)
        => IsInBootloader(self.CommIdentifier);
}
