/*
 * Finds WMI device and driver entries whose identifier contains one of two vendor IDs, then parses
 * identifiers of the form USB\VID_xxxx&PID_yyyy\serial into PortIdentifier values. The scanner
 * passes its filter as a predicate to SystemManagement; the extension methods pick HardWareID or
 * DeviceID and share one parser.
 */
using System.Collections.Generic;
using System;
using System.Management;

namespace IxdaVel.HelperTypes;

using NorleRo.Types;
using NorleRo.Parsers;


public sealed class SynenexPortScanner
{
    internal readonly SystemManagement systemManagement = new SystemManagement();

    /// <summary>
    /// Load device signatures from all registered Synenex Drivers
    /// </summary>
    public IEnumerable<SystemManagement.Driver> ScanDrivers() => systemManagement.SearchDrivers(signatureFilter("HardwareID"));

    /// <summary>
    /// Load device signatures from all registered Synenex Devices
    /// </summary>
    public IEnumerable<SystemManagement.Device> ScanDevices() => systemManagement.SearchDevices(signatureFilter("DeviceID"));

    /// <summary>
    /// Apply a VID filter to the given wmi search incasees
    /// </summary>
    /// <param name="key">The identifier field of the device / driver query</param>
    static Predicate<ManagementBaseObject> signatureFilter(string key) => port => {
        // USB\VID_XXXX&PID_YYYY\IDENTIFIER
        if (port.HasKey(key, out string ID))
        {
            // Entries lacking the key, or containing neither vendor string, are excluded.
            if (ID.Contains("VID_0403")) return true;
            if (ID.Contains("VID_274E")) return true;
        }

        return false;
    };
}

public static class PortSignatureParser
{
    public static bool TryParseSignature(this SystemManagement.Driver self, out PortIdentifier identifier)
    {
        return tryParseSignature(self.HardWareID, out identifier);
    }

    public static bool TryParseSignature(this SystemManagement.Device self, out PortIdentifier identifier)
    {
        return tryParseSignature(self.DeviceID, out identifier);
    }

    static bool tryParseSignature(string signature, out PortIdentifier identifier)
    {
        identifier = null;
        string[] parts = signature.Split(@"\", StringSplitOptions.RemoveEmptyEntries);
        // Exactly three backslash-separated parts are required; empty parts are dropped first, so
        // doubled backslashes add none.
        if (parts.Length != 3)
            return false;

        try {
            string[] source = parts[1].Split('&');

            // For "USB\VID_1234&PID_5678\X1" this gives VendorID 0x1234, ProductID 0x5678, serial
            // "X1" and the whole string as ProductString. A missing PID part or non-hex digits
            // throws, and the catch returns false with identifier left null.
            identifier = new PortIdentifier {
                VendorID = Convert.ToUInt32(source[0].TrimStart("VID_"), 16),
                ProductID = Convert.ToUInt32(source[1].TrimStart("PID_"), 16),
                SerialNumber = parts[2],
                ProductString = signature
            };

            return true;
        } catch { return false; }
    }
}
