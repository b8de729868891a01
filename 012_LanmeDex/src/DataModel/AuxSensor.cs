using System.Linq;
using System.Runtime.CompilerServices;
using LanmeDex.Serialization;
using LanmeDex.Types.Attributes;

namespace LanmeDex.DataModel
{
    /// <summary>
    /// Every aux sensor packet starts with a one-byte type and a one-byte length, and subclasses
    /// place their fields from byte 2 on.
    /// </summary>
    public abstract class DM_AuxSensorBase : IMustHaveDefaultConstructor
    {
        /// <summary>
        /// "Implementation defined. Defines the data within the packet. According to the implementation within the controller-module logic, the following sensor types are supported:
        /// 0x11 - UV-dosimeter, 0x12 - Smart stereo dosimeter, 0x13 - Weather sensor" {VAS-MISSION}
        /// </summary>
        [BytePosition(0)]
        public int ext_sensor_type;
        /// <summary>
        /// "Length of the following data in bytes." {VAS-MISSION}
        /// </summary>
        [BytePosition(1)]
        public int ext_sensor_length;
    }

    /// <summary>
    /// One 512-byte sector holds dosimeter records back to back, using the byte length computed
    /// from the BytePosition attributes.
    /// </summary>
    [SectorSize(512)]
    //aux_dosimeter_data_t
    public class DM_AuxDosimeter : DM_AuxSensorBase, ISerilizableOld<DM_AuxDosimeter>
    {
        //Dosimeter
        /// <summary>
        /// "Timestamp of the measured values from the dosimeter (log time)" {VAS-MISSION}
        /// </summary>
        [BytePosition(2, 5)]
        public int dosi_log_time;
        /// <summary>
        /// "Total dosimeter result in Sievert" {VAS-MISSION}
        /// </summary>
        [BytePosition(6, 9)]
        public int dosi_result;
        public IDataSerializer<DM_AuxDosimeter> DataSerializer => new ArrayValueAttributSerializer<DM_AuxDosimeter>();
    }
}
