/*
 * Base for camera command records, reading and writing the fields of a DM_AuxCameraCommand kept in
 * _data. Type and length are fixed: the getters return 2 and 12. The setters ignore the assigned
 * value and write those constants into _data instead.
 */
using LanmeDex.DataModel;
using LanmeDex.Types;
using NorleRo.Attributes;
using NorleRo.Extensions;

namespace LanmeDex.Data
{
    public abstract class Data_AuxCameraCommand : DRANOVEXData
    {
        public byte Cmd_Data_Type { get => 2; set => _data.ext_sensor_type = 2; }

        public byte Cmd_Data_Length { get => 12; set => _data.ext_sensor_length = 12; }

        [Display("Camera Log Time", "", "UTC time")]
        public DateTime Time => Date.FromSeconds(_data.camera_log_time);

        [Display("Collar ID", "", "Collar ID which send the Command")]
        public int CollarID { get => _data.collar_id; set => _data.collar_id = value; }

        [Display("Record Mode", "", "Foto or Video")]
        public int RecordMode { get => _data.record_mode; set => _data.record_mode = value; }

        [Display("Length", "", "Length of the original camera Command")]
        public int OriginalLength { get => _data.original_length; set => _data.original_length = value; }

        [Display("Device ID", "", "Camera ID which should execute the command")]
        public int CameraDeviceID { get => _data.camera_device_id; set => _data.camera_device_id = value; }

        /// <summary>
        /// Created inline, so every property has a target from construction on.
        /// </summary>
        protected DM_AuxCameraCommand _data = new DM_AuxCameraCommand();
    }
}
