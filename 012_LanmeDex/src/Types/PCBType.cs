/*
 * Describes a board by device type and version number, filled in directly or decoded from bytes
 * through the PCB parameter serializer. The device class is not stored but derived from the type.
 */
using System;
using System.ComponentModel.Design.Serialization;
using LanmeDex.Parameters;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Types;

namespace LanmeDex.Types
{
    public class PCBType
    {
        /// <summary>
        /// The class is the type value shifted right by eight bits, so a type of 0x0203 gives class
        /// 0x02.
        /// </summary>
        public DRANOVEXDeviceClass DeviceClass => (DRANOVEXDeviceClass)((int)DeviceType >> 8);
        public DRANOVEXDeviceType DeviceType { get; set; }
        public VersionNumber Version { get; set; } = new();
        ParamType.PCB serializer = new();
        public PCBType() { }
        public PCBType(DRANOVEXDeviceType type, VersionNumber version)
        {
            DeviceType = type;
            Version = version;
        }
        public PCBType(ByteArray data) => InitFromArray(data);
        /// <summary>
        /// Overwrites both Version and DeviceType from the decoded result. The constructor taking
        /// bytes relies on this.
        /// </summary>
        public void InitFromArray(ByteArray data)
        {
            var decoded = serializer.Intermediate.Decode(data);
            Version = decoded.Version;
            DeviceType = decoded.DeviceType;
        }
        public override string ToString()
        {
            return $"{DeviceType.GetName()} {Version}";
        }
    }
}
