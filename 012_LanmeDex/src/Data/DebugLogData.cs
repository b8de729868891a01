/*
 * Exposes a debug log page as display properties. The log time goes through Date.FromSeconds, and
 * four one-byte codes pass through unchanged. There are no setters, so the page cannot be changed
 * from here.
 */
using System;
using LanmeDex.Types;
using NorleRo.Attributes;

namespace LanmeDex.Data
{
    public class DebugLogData : DRANOVEXData<DebugLogPageData>
    {
        [Display("Log Time", "", "UTC time")]
        public DateTime Time
        {
            // Converts the four-byte log_time seconds count with Date.FromSeconds.
            get { return Date.FromSeconds(pageField.log_time); }
        }

        [Display("Subsystem Code", "", "Log according Subsystem")]
        public byte SubsystemCode
        {
            get { return pageField.subsystem_code; }
        }

        [Display("Function Code", "", "Log according software function")]
        public byte FunctionCode
        {
            get { return pageField.function_code; }
        }

        [Display("Error Log Code", "", "Log according Error or Log Code")]
        public byte ErrorLogCode
        {
            get { return pageField.error_log_code; }
        }

        [Display("Info Code", "", "Log Additional Log Information")]
        public byte InfoCode
        {
            get { return pageField.log_info_code; }
        }
    }
}
