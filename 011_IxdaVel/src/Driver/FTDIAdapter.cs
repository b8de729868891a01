/*
 * Opens and lists FTDI devices through the FTD2XX_NET library. OpenCommunication tries several
 * ways to open a device under a lock shared across all instances. It then sets the line to 8N1 at
 * BAUDRATE with 3000 ms timeouts and wraps the open device in an FTDIHandle. Scan lists every
 * device that reports a serial number as an FTDI CommIdentifier.
 */
using FTD2XX_NET;
using System;
using System.Collections.Generic;
using IxdaVel.Communication.ErrorHandling;
using NorleRo.Classes;
using NorleRo.Logging;
using NorleRo.Types;

namespace IxdaVel.Driver
{
    public class FTDIAdapter : ICommDriver
    {
        public CommType CommType => CommType.FTDI;

        public uint BAUDRATE { get; set; } = 115200;

        /// <summary>
        /// FT_OK is zero, so any other status counts as failure.
        /// </summary>
        Predicate<FTDI.FT_STATUS> failed = status => (uint)status != 0;
        /// <summary>
        /// Static, so device opens are serialized across every adapter instance.
        /// </summary>
        private static object ftdiFinder = new object();

        public Failable<ICommHandle> OpenCommunication(CommIdentifier identifier)
        {
            FTDI mDevice;
            FTDI.FT_STATUS status = FTDI.FT_STATUS.FT_OTHER_ERROR;
            lock (ftdiFinder)
            {
                mDevice = new FTDI();

                // The open falls back in order: by serial number, then by index, then by
                // description, stopping once one succeeds.
                status = mDevice.OpenBySerialNumber(identifier.SerialNumber);

                if (failed(status) || !mDevice.IsOpen)
                    status = mDevice.OpenByIndex(identifier.ProductID);
                if (failed(status) || !mDevice.IsOpen)
                    status = mDevice.OpenByDescription(identifier.ProductString);
            }

            if (mDevice?.IsOpen ?? false)
            {
                mDevice.SetBaudRate(BAUDRATE);
                mDevice.SetDataCharacteristics(FTDI.FT_DATA_BITS.FT_BITS_8, FTDI.FT_STOP_BITS.FT_STOP_BITS_1, FTDI.FT_PARITY.FT_PARITY_NONE);
                // Read and write timeouts are both 3000 ms.
                mDevice.SetTimeouts(3000, 3000);
                return new FTDIHandle(ref mDevice, new HardwareIdentifier(DeviceIdentifier.UNDEFINED, identifier));
            }
            else
                return new DeviceDriverException($"Handle can not be created. FTDI {status}");

        }

        public List<CommIdentifier> Scan()
        {
            FTDI mDevice = new FTD2XX_NET.FTDI();
            var result = new List<CommIdentifier>();
            uint numDevices = 0;
            mDevice.GetNumberOfDevices(ref numDevices);
            FTDI.FT_DEVICE_INFO_NODE[] devicelist = new FTDI.FT_DEVICE_INFO_NODE[numDevices];
            mDevice.GetDeviceList(devicelist);
            foreach (var dev in devicelist)
            {
                // Entries without a serial number are skipped, since OpenCommunication first tries
                // to open by serial.
                if (dev is null || dev.SerialNumber == "")
                    continue;

                result.Add(
                    new CommIdentifier()
                    {
                        CommType = CommType.FTDI,
                        SerialNumber = dev.SerialNumber,
                        ProductID = dev.ID,
                        ProductString = dev.Description,
                    });
            }
            // The FTDI object is only used for listing and is closed before returning.
            mDevice.Close();
            return result;
        }
    }
}
