/*
 * Holds a drop-off mode with an optional absolute date and relative duration, and converts them to
 * and from device parameter lists. The mode is stored in the _03_mode parameter as its enum
 * number. Only the time that matches the mode is written, absolute to _04_AbsTime and relative to
 * _05_RelTime. Reading takes both times whatever the mode, so a settings object may carry a time
 * its mode ignores; IsEqual and the debugger display look only at the time the mode selects.
 */
using System;
using System.Diagnostics;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.Generics;
using static DallaDex.Configuration.Devices.DropOffUserSettings;

namespace DallaDex.Configuration.Devices
{
    [DebuggerDisplay("{_debug()}")]
    public class DropOffUserSettings
    {
        /// <summary>
        /// The numbers match the values of the mode parameter that FromParameters maps back.
        /// </summary>
        public enum mode
        {
            Off         = 0,
            Absolute    = 1,
            Relative    = 2,
        }

        public mode                     Mode                { get; set; } = mode.Off;
        /// <summary>
        /// Independent of Mode: true whenever either time is present.
        /// </summary>
        public bool                     IsSet               => (AbsoluteTime!=null || RelativeTime != null);

        /// <summary>
        /// The mode is always included. Absolute without AbsoluteTime yields a list holding the
        /// mode alone.
        /// </summary>
        public static ParameterList ToParameterList(DropOffUserSettings settings)
        {
            // the User Parameters
            ParameterList parameter = new ParameterList();
            parameter.Add(ParameterDefinitions.DROP_OFF._03_mode.AddParameterValue((int)settings.Mode));
            if (settings.Mode == mode.Absolute && settings.AbsoluteTime.HasValue)
            {
                var dropOffAbsolute = ParameterDefinitions.DROP_OFF._04_AbsTime.AddParameterValue((DateTime)settings.AbsoluteTime);
                parameter.Add(dropOffAbsolute);
            }
            else if (settings.Mode == mode.Relative && settings.RelativeTime.HasValue)
            {
                var dropOffRelative = ParameterDefinitions.DROP_OFF._05_RelTime.AddParameterValue((TimeSpan)settings.RelativeTime);
                parameter.Add(dropOffRelative);
            }
            return parameter;
        }
        public static DropOffUserSettings FromParameters(ParameterList list)
        {
            DropOffUserSettings settings = new DropOffUserSettings()
            {
                AbsoluteTime = list.ValueOrNull(ParameterDefinitions.DROP_OFF._04_AbsTime).AsDateTime(),
                RelativeTime = list.ValueOrNull(ParameterDefinitions.DROP_OFF._05_RelTime).AsTimeSpan(),
            };
            // A missing or unknown value, such as 3, gives Off.
            settings.Mode =
                list.ValueOrNull(ParameterDefinitions.DROP_OFF._03_mode).AsInt() switch
                {
                    1 => mode.Absolute,
                    2 => mode.Relative,
                    _ => mode.Off,
                };
            return settings;
        }
        private string _debug()
        {
            string debugString = $"{Mode} ";
            string value = Mode switch
            {
                mode.Absolute => AbsoluteTime?.ToString("dd.MM.yy"),
                mode.Relative => RelativeTime?.ToString(),
                _ => ""
            };
            return debugString+value;
        }
        /// <summary>
        /// Off settings count as equal whatever their stored times.
        /// </summary>
        public bool IsEqual(DropOffUserSettings other)
        {
            return Mode == other.Mode &&
                    Mode switch
                    {
                        mode.Absolute => AbsoluteTime.Equals(other.AbsoluteTime),
                        mode.Relative => RelativeTime.Equals(other.RelativeTime),
                        _ => true,
                    };
        }
        /// <summary>
        /// Differs from ToParameterList when the selected time is missing. For example, Relative
        /// with no RelativeTime returns an empty list rather than one holding only the mode.
        /// </summary>
        public ParameterList SerializeConfig()
        {
            ParameterList parameter = new ParameterList();
            parameter.Add(ParameterDefinitions.DROP_OFF._03_mode.AddParameterValue(Mode));
            if (Mode == mode.Off) return parameter;
            if (Mode == mode.Absolute && AbsoluteTime.HasValue)
            {
                var dropOffAbsolute = ParameterDefinitions.DROP_OFF._04_AbsTime.AddParameterValue((DateTime)AbsoluteTime);
                parameter.Add(dropOffAbsolute);
            }
            else if (Mode == mode.Relative && RelativeTime.HasValue)
            {
                var dropOffRelative = ParameterDefinitions.DROP_OFF._05_RelTime.AddParameterValue((TimeSpan)RelativeTime);
                parameter.Add(dropOffRelative);
            }
            else return new ParameterList();
            return parameter;
        }
        public DateTime? AbsoluteTime { get; set; }
        public TimeSpan? RelativeTime { get; set; }
    }
}
