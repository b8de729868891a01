/*
 * Finds and opens FTDI USB serial devices through the FTD2XX library. Scan lists attached devices
 * with a non-empty serial number. Opening tries serial number, then index, then description, and
 * applies 8N1 framing, the configured baud rate and 3-second timeouts to the device it opens. A
 * failure returns an exception carrying the last FTDI status.
 */
using FTD2XX_NET;
using IxdaVel.Communication.ErrorHandling;
using IxdaVel.Driver.Classes;
using IxdaVel.Driver.Externals;
using NorleRo.Classes;

using NorleRo.Generics;
using NorleRo.Linq;
using NorleRo.Types;

using static FTD2XX_NET.FTDI;

namespace IxdaVel.Driver.Externals;

    public class FTDIAdapter : ICommDriver
    {
        public CommType CommType => CommType.FTDI;

        /// <summary>
        /// Treats every status other than FT_OK as a failure.
        /// </summary>
        private Predicate<FT_STATUS> failed = (FT_STATUS status) => status != FT_STATUS.FT_OK;
        public uint BAUDRATE { get; set; } = 115200;

        private static object ftdiFinder = new object();

        public Failable<ICommHandle> OpenCommunication(CommIdentifier comm)
        {
            FTDI ftdi;
            FT_STATUS ftStatus = FT_STATUS.FT_OTHER_ERROR;

            // A static lock, so creating and opening FTDI objects is serialized across all adapter
            // instances.
            lock (ftdiFinder)
            {
                ftdi = new FTDI();

                ftStatus = ftdi.OpenBySerialNumber(comm.SerialNumber);
                // Each fallback runs only if the previous attempt failed or left the device
                // closed. The index attempt passes ProductID as the device index.
                if (failed(ftStatus) || !ftdi.IsOpen) ftStatus = ftdi.OpenByIndex(comm.ProductID);
                if (failed(ftStatus) || !ftdi.IsOpen) ftStatus = ftdi.OpenByDescription(comm.ProductString);
            }

            if (ftdi != null && ftdi.IsOpen)
            {
                ftdi.SetBaudRate(BAUDRATE);
                // 8 data bits, with 0 and 0 being the library's values for one stop bit and no
                // parity. Read and write timeouts are 3000 ms each.
                ftdi.SetDataCharacteristics(8, 0, 0);
                ftdi.SetTimeouts(3000, 3000);

                var identifier = new HardwareIdentifier(DeviceIdentifier.UNDEFINED, comm);

                // The opened FTDI object passes to the handle, which uses an undefined device ID.
                return new FTDIHandle(ref ftdi, identifier);
            }

            return new DeviceDriverException($"Handle can not be created. FTDI {ftStatus}");
        }

        public List<CommIdentifier> Scan()
        {
            uint devCount = 0;

            FTDI fTDI = new FTDI();
            var available = new List<CommIdentifier>();
            fTDI.GetNumberOfDevices(ref devCount);

            // Ten more slots than the reported count are allocated. Unfilled slots stay null and
            // SelectNotNull drops them.
            FT_DEVICE_INFO_NODE[]? deviceInfo = new FT_DEVICE_INFO_NODE[devCount + 10];
            fTDI.GetDeviceList(deviceInfo);

            var found = deviceInfo.SelectNotNull();

            foreach (var item in found)
            {
                // Nodes with an empty serial number are skipped.
                if (!(item == null || item.SerialNumber == ""))
                {
                    // The 32-bit ID is split in two: 0x12345678 gives ProductID 0x1234 and
                    // VendorID 0x5678.
                    available.Add(new CommIdentifier()
                    {
                        CommType = CommType.FTDI,
                        SerialNumber = item.SerialNumber,
                        ProductID = item.ID >> 16,
                        VendorID = item.ID & 0xFFFF,
                        ProductString = item.Description
                    });
                }
            }

            fTDI.Close();

            return available;
        }
    }
