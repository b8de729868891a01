/*
 * Turns scanned communication identifiers into hardware identifiers for recognized products only,
 * dropping any identifier that ProductIdentification.IsSynenexProduct rejects. Each kept
 * identifier gets a device type chosen from its product and a numeric device ID taken from its
 * serial number. FTDI products and other products derive that ID in different ways.
 */
using IxdaVel.Communication;
using IxdaVel.Driver.Externals;
using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;
using IxdaVel.Configuration.Devices;

namespace IxdaVel.Driver.Classes;

    internal sealed class CommIdentification
    {
        /// <summary>
        /// Builds one HardwareIdentifier per accepted identifier, in input order. An empty input
        /// gives an empty list. The out list is set to an empty list before the loop.
        /// </summary>
        public List<HardwareIdentifier> IdentifyHardware(IEnumerable<CommIdentifier> identifiers, out List<CommPort> foundCommPorts)
        {
            foundCommPorts = [];

            var devices = new List<HardwareIdentifier>();

            foreach (var comm in identifiers)
            {
                if (!ProductIdentification.IsSynenexProduct(comm, out var product))
                {
                    continue;
                }

                devices.Add(new HardwareIdentifier(getDeviceID(comm, product), getDeviceType(product), comm.CommType, comm));
            }

            return devices;

        }

        /// <summary>
        /// Several products share one device type: both release transmitter variants map to
        /// Release_Transmitter, and all three handheld terminal variants map to Handheld_Terminal.
        /// Any product not listed falls to UNDEFINED.
        /// </summary>
        private static DRANOVEXDeviceType getDeviceType(DRANOVEXProduct product)
        {
            return product switch
            {
                DRANOVEXProduct.VertexCollar => DRANOVEXDeviceType.CollarCombiIDOverride,
                DRANOVEXProduct.VertexMotion => DRANOVEXDeviceType.MotionIDOverride,
                DRANOVEXProduct.ReleaseTransmitterController or
                DRANOVEXProduct.ReleaseTransmitterDevice => DRANOVEXDeviceType.Release_Transmitter,
                DRANOVEXProduct.BluetoothStick => DRANOVEXDeviceType.BluetoothStickIDOverride,
                DRANOVEXProduct.RemoteStick => DRANOVEXDeviceType.RemoteStickIDOverride,
                DRANOVEXProduct.HandheldTerminalDevice or
                DRANOVEXProduct.HandheldTerminalController or
                DRANOVEXProduct.HandheldTerminal2013_Bootloader => DRANOVEXDeviceType.Handheld_Terminal,
                DRANOVEXProduct.LinkManager => DRANOVEXDeviceType.LinkManagerIDOverride,
                _ => DRANOVEXDeviceType.UNDEFINED
            };
        }

        private static uint getDeviceID(CommIdentifier comm, DRANOVEXProduct product)
        {
            // FTDI serials are not parsed as numbers; the string hash is used instead. The cast
            // keeps the bits, so a hash of -1 becomes 4294967295.
            if (ProductIdentification.IsFTDI(product))
            {
                return (uint)comm.SerialNumber.GetHashCode();
            }

            // Other serials lose their bootloader suffix and leading zeros before parsing, so
            // "00012345" becomes 12345. A serial that is non-numeric, negative, too large for uint
            // or all zeros (trimmed to "") yields 0.
            if (!uint.TryParse(BootloaderIdentification.TrimBootloaderSuffix(comm.SerialNumber).TrimStart('0'), out var parsed))
            {
                return 0;
            }

            return parsed;
        }
    }
