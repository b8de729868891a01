/*
 * Presents one camera log page as display properties by decoding CameraLogPageData fields on every
 * read. The record length, RSSI and function code setters write back into the same page field.
 */
using System;
using LanmeDex.Types;
using NorleRo.Attributes;

namespace LanmeDex.Data
{
    public class CameraLogData : DRANOVEXData<CameraLogPageData>
    {
        [Display("Log Time", "", "UTC time")]
        public DateTime Time
        {
            get { return Date.FromSeconds(pageField.log_time); }
        }

        [Display("Collar ID")]
        public int Collar_ID
        {
            // The ID is the low 22 bits of the three stored bytes, so 0xC00005 gives ID 5.
            get { return pageField.collar_id & 0x3FFFFF; }
        }

        [Display("Mode")]
        public string Mode
        {
            // Bits 22 and 23 of the same field give the mode, so 0xC00005 yields 3, which shows as
            // "Video high prio.".
            get { return CameraLogConfig.PriorityMap((pageField.collar_id >> 22) & 3); }
        }

        [Display("Config Number")]
        public string Config
        {
            get { return CameraLogConfig.ConfigMap(pageField.config_nr); }
        }

        [Display("Recorded Length", "s", "")]
        public short RecordLength
        {
            get { return pageField.rec_length; }
            set { pageField.rec_length = value; }
        }

        [Display("RSSI", Unit = "dB")]
        public int AX5043_RSSI
        {
            // The byte is read as signed, so 0xB0 shows as -80. The setter stores the low byte
            // back.
            get { return (sbyte)pageField.AX5043_RSSI; }
            set { pageField.AX5043_RSSI = (byte)value; }
        }

        [Display("Function Code")]
        public CameraLogFunctionCode FunctionCode
        {
            get { return (CameraLogFunctionCode)pageField.function_code; }
            set { pageField.function_code = (byte)(int)value; }
        }
    }
}
