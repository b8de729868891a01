/*
 * Maps a device's product ID to a known device type through a fixed table. Only ProductID is used
 * as the key, so the vendor ID is not consulted.
 */
using NorleRo.Types;

namespace IxdaVel.Configuration.Devices
{
    /// <summary>
    /// Responsible for translating VID and PID to device Types
    /// </summary>
    public static class DRANOVEXProductID
    {
        /// <summary>
        /// Some keys use only 16 bits and others 32, so a device matches only when its ProductID
        /// equals the whole key; for example, 0xC011 gives CollarTransmitter.
        /// </summary>
        static readonly Dictionary<uint, DRANOVEXDeviceType> _lookup = new Dictionary<uint, DRANOVEXDeviceType>()
        {
            {(0x_C050u), DRANOVEXDeviceType.Laptop_Programmer },//Laptop Programmer
            {(0x_C011u), DRANOVEXDeviceType.CollarTransmitter },//Transmitter
            {(0x_C012u), DRANOVEXDeviceType.Release_Transmitter }, //Release Transmitter
            
            {(0x_274E_C000u), DRANOVEXDeviceType.TablettProgrammer},
            {(0x_274E_C020u), DRANOVEXDeviceType.HandheldProgrammer},
        };

        public static bool TryIdentifyDevice(CommIdentifier comm, out DRANOVEXDeviceType DeviceType)
        { 
            // An unknown ID returns false and leaves DeviceType at its default value.
            return _lookup.TryGetValue(comm.ProductID, out DeviceType);
        }
    }
}
