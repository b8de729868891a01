/*
 * Finds serial-port devices whose caption contains "COM" and whose signature parses, and records
 * which COM port name belongs to each product string. OpenCommunication relies on that static
 * lookup, so a device can be opened only after a scan has enumerated it. The port is built at
 * 115200 baud with one stop bit and no parity, and the device is always treated as a handheld
 * terminal.
 */
using System.IO.Ports;
using System.Management;
using System.Text.RegularExpressions;
using IxdaVel.Communication;
using IxdaVel.Driver.Classes;
using IxdaVel.HelperTypes;
using static IxdaVel.HelperTypes.SystemManagement;
using NorleRo.Classes;

using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.Types;

namespace IxdaVel.Driver.Externals;

    public class SerialPortAdapter : ICommDriver
    {
        public CommType CommType => CommType.SerialPort;

        private readonly SynenexPortScanner portScanner = new();
        /// <summary>
        /// Static and keyed by product string. Two devices with the same product string overwrite
        /// each other, and the last one scanned wins.
        /// </summary>
        private static Dictionary<string, string> CommPortLookup = new();

        internal static HardwareIdentifier TranslateToHardwareDevice(CommIdentifier comm)
        {
            // uint.Parse throws on a non-numeric serial number. Inside OpenCommunication this is
            // caught and returned as the failure.
            var id = uint.Parse(comm.SerialNumber);
            var type = DRANOVEXDeviceType.Handheld_Terminal;

            return new HardwareIdentifier(id, type, CommType.SerialPort, comm);
        }

        public Failable<ICommHandle> OpenCommunication(CommIdentifier comm)
        {
            if (!CommPortLookup.TryGetValue(comm.ProductString, out var serialPort))
            {
                return new Exception($"Cannot find COM-Port for {comm}");
            }

            try
            {
                var identifier = TranslateToHardwareDevice(comm);

                // The SerialPort is only constructed with these settings here, not opened.
                var port = new SerialPort(serialPort)
                {
                    BaudRate = 115200,
                    StopBits = System.IO.Ports.StopBits.One,
                    Parity = System.IO.Ports.Parity.None
                };

                return new SerialPortHandle(identifier, port);
            }
            catch (Exception failed)
            {
                return failed;
            }
        }

        public List<CommIdentifier> Scan()
        {
            // ToList drives the lazy enumeration to its end, so every found device updates the
            // lookup.
            return FindSynenexDevices().ToList();
        }

        /// <summary>
        /// An iterator, so the lookup is filled only as the results are enumerated.
        /// </summary>
        internal IEnumerable<CommIdentifier> FindSynenexDevices()
        {
            var devices = portScanner.ScanDevices();

            foreach (var device in devices)
            {
                if (device.Caption != null && device.Caption.Contains("COM") &&
                    device.TryParseSignature(out var signature))
                {
                    var vcDevice = new CommIdentifier(signature) { CommType = CommType.SerialPort };
                    // Takes the first COM port name in the caption, so "Device (COM7)" records
                    // "COM7". A device is still yielded when no match is found, but no lookup
                    // entry is made for it.
                    var matched = Regex.Match(device.Caption, @"COM\d+");

                    if (matched.Success)
                    {
                        CommPortLookup.AddOrUpdate(vcDevice.ProductString, matched.Value);
                    }

                    yield return vcDevice;
                }
            }
        }
    }
