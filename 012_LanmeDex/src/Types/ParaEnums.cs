/*
 * Holds fixed selection lists of the EnumList type that pair display labels with values, used to
 * show device, camera, sensor and GPS settings as radio-button choices. Each list is built once by
 * a collection initializer on a static property, so every caller shares the same instance. Entries
 * are either plain labels, which leave numbering to EnumList, or label and number pairs, which fix
 * the stored number explicitly. Most camera lists also pass through Named with their own property
 * name, while the device and sensor lists do not. Two properties share a third list instead of
 * building their own.
 */
using System;
using NorleRo.EnumHelpers;
using NorleRo.Interfaces;
using static NorleRo.EnumHelpers.EnumList;

namespace LanmeDex.Types
{
    /// <summary>
    /// contains selection lists for radio button representation
    /// </summary>
    public static class ParaEnums
    {

        #region public variables
        /// <summary>
        /// This is an expression-bodied getter rather than an initializer, so it reads CtrlMode at
        /// call time and returns the same instance as BeaconCtrl. Static initializers run in
        /// textual order, and CtrlMode is declared further down, so an initializer here would
        /// capture null.
        /// </summary>
        public static EnumList MortalityCtrl => CtrlMode;

        public static EnumList BeaconCtrl => CtrlMode;

        /// <summary>
        /// Four plain labels with no explicit numbers, and the list is not passed through Named,
        /// unlike the camera lists that follow.
        /// </summary>
        public static EnumList VideoStamp { get; } = new()
        {
            "Off",
            "Date",
            "Time",
            "Date/Time"
        };

        /// <summary>
        /// Named receives the property name through nameof, so renaming the property also changes
        /// the name this list carries.
        /// </summary>
        public static EnumList SharpnessRuncam { get; } = new EnumList
        {
            "Soft",
            "Normal",
            "Strong"
        }.Named(nameof(SharpnessRuncam));

        public static EnumList MicrophoneVolume { get; } = new EnumList
        {
            "Off",
            "50",
            "60",
            "70",
            "80",
            "90",
            "100"
        }.Named(nameof(MicrophoneVolume));

        public static EnumList WhiteBalanceRuncam { get; } = new EnumList
        {
            "Auto", "Incandescent", "D4000", "D5000", "Sunny", "Cloudy", "D9000", "D10000", "Flash", "Fluorescent", "Water", "Outdoor"
        }.Named(nameof(WhiteBalanceRuncam));

        public static EnumList EffectMode { get; } = new EnumList
        {
            "Normal", "Art", "Sepia", "Sports", "Negative", "Black & White", "Vivid", "70 Film"
        }.Named(nameof(EffectMode));


        /// <summary>
        /// The thirteen steps ascend from -2.0 to +2.0 in thirds, which is the reverse direction of
        /// EVCompensation, so a label such as +1.0 sits at a different position in each list.
        /// </summary>
        public static EnumList EVCompensationRuncam { get; } = new EnumList
        {
            "-2.0","-1.7","-1.3","-1.0","-0.7","-0.3","±0.0","+0.3","+0.7","+1.0","+1.3","+1.7","+2.0"
        }.Named(nameof(EVCompensationRuncam));

        public static EnumList WhiteBalance { get; } = new EnumList
        {
            "Auto","3000K","5500K","Native","4000K","4800K","6000K"
        }.Named(nameof(WhiteBalance));

        /// <summary>
        /// The entries are not in numeric order: 6400 is first and 50 is last. Anything that
        /// depends on an entry's position follows this order rather than the ISO number, so sorting
        /// the entries would change it.
        /// </summary>
        public static EnumList ISOLimit { get; } = new EnumList
        {
            "6400","1600","400","3200","800","1200","1000","200","100","50"
        }.Named(nameof(ISOLimit));

        public static EnumList CameraDateFormat { get; } = new EnumList
        {
            "ymd","dmy","ydm"
        }.Named(nameof(CameraDateFormat));

        public static EnumList Metering { get; } = new EnumList
        {
            "Center", "Multi", "Sport"
        }.Named(nameof(Metering));

        public static EnumList ISOLimitRuncam { get; } = new EnumList
        {
            "Auto", "100", "200", "400", "800", "1600"
        }.Named(nameof(ISOLimitRuncam));

        public static EnumList CameraISO { get; } = new EnumList
        {
            "Auto","100","200","400","800","1600", "3200"
        }.Named(nameof(CameraISO));

        public static EnumList SceneMode { get; } = new EnumList
        {
            "Normal", "Flash", "Night", "Sports", "Landscape", "Portrait", "Sunset"
        }.Named(nameof(ISOLimitRuncam));

        /// <summary>
        /// The nine steps descend from +2.0 to -2.0 in halves, with ±0.0 in fifth place.
        /// </summary>
        public static EnumList EVCompensation { get; } = new EnumList
        {
            "+2.0","+1.5","+1.0","+0.5","±0.0","-0.5","-1.0","-1.5","-2.0"
        }.Named(nameof(EVCompensation));

        public static EnumList HighMediumLow { get; } = new EnumList
        {
            "High", "Medium", "Low"
        }.Named(nameof(HighMediumLow));

        public static EnumList CameraColor { get; } = new EnumList
        {
            "Bright","Flat"
        }.Named(nameof(CameraColor));

        public static EnumList ISOMode { get; } = new EnumList
        {
            "Max", "Lock"
        }.Named(nameof(ISOMode));

        public static EnumList VideoMode { get; } = new EnumList
        {
            "NTSC","PAL"
        }.Named(nameof(VideoMode));

        public static EnumList VideoOrientation { get; } = new EnumList
        {
            "Auto", "Up", "Down"
        }.Named(nameof(VideoOrientation));

        public static EnumList Shutter { get; } = new EnumList
        {
            "Auto","1/30","1/50","1/60","1/100","1/120","1/240"
        }.Named(nameof(Shutter));

        /// <summary>
        /// Every label carries an explicit number, and the numbers skip: 0, then 3 to 8, then 10
        /// upward. The stored value is therefore not the entry's position, and a new entry needs
        /// its own number rather than being inserted by place.
        /// </summary>
        public static EnumList ExposureTime { get; } = new EnumList
        {
            {"Auto",0},{"1/24 s",3},{"1/25 s",4},{"1/30 s",5},{"1/48 s",6},{"1/50 s",7},{"1/60 s",8},{"1/90 s",10},{"1/96 s",11},
            {"1/100 s",12},{"1/120 s",13},{"1/180 s",15},{"1/192 s",16},{"1/240 s",18},{"1/360 s",20},{"1/480 s",22}
        }.Named(nameof(ExposureTime));

        /// <summary>
        /// EnDisable, OnOff and Result are two-entry lists with the negative label first, and none
        /// of them is given a name through Named.
        /// </summary>
        public static EnumList EnDisable { get; } = new EnumList
        {
            "Disabled", "Enabled"
        };
        public static EnumList OnOff { get; } = new EnumList
        {
            "Off", "On"
        };

        public static EnumList Result { get; } = new EnumList
        {
            "Fail", "Success"
        };


        /// <summary>
        /// The four explicit numbers are neither contiguous nor positional, and a raw value outside
        /// these four has no label in this list.
        /// </summary>
        public static EnumList GPSFixType { get; } = new EnumList
        {
            { "no Fix", 0xE8 },
            { "Fix 2D", 0xEB },
            { "Fix 3D", 0xEC },
            { "Fix 3D Valid", 0xFC }
        };

        public static EnumList LoggerMode { get; } = new EnumList
        {
            { "Acceleration On", 0x01 },
            { "Magnet On", 0x02 },
            { "Pressure On", 0x03 },
            { "Temperatue On", 0x10 },
            { "All On", 0x1f }
        };

        /// <summary>
        /// There are eight plain labels in a fixed order, starting with n/A, then normal, then
        /// three radius variants each for low activity and for mortality.
        /// </summary>
        public static EnumList GPSState { get; } = new EnumList
        {
            "n/A",
            "normal",
            "low Activity no Radius",
            "low Activity within Radius",
            "low Activity out of Radius",
            "Mortality no Radius",
            "Mortality within Radius",
            "Mortality out of Radius",
        };


        /// <summary>
        /// No Timer is given 0 explicitly, so a zero value has its own label.
        /// </summary>
        public static EnumList ReleaseTimeMode { get; } = new EnumList
        {
            { "No Timer", 0 },
            { "Absolute Mode", 0x01 },
            { "Relative Mode", 0x02 },
        };

        /// <summary>
        /// MITState and MortalityState both map Dead and Alive, but with different values (4/132
        /// versus 0x80/0x00).
        /// </summary>
        public static EnumList MITState { get; } = new EnumList
        {
            { "Dead", 4 },
            { "Alive", 132 }
        };
        public static EnumList MortalityState { get; } = new EnumList
        {
            { "Dead", 0x80 },
            { "Alive", 0x00 }
        };
        /// <summary>
        /// This list has a single entry, so it offers only one choice.
        /// </summary>
        public static EnumList GPSMode { get; } = new EnumList
        {
            { "Byte 34 solvedFormat", 0x01 }
        };
        /// <summary>
        /// Seven combinations of the three systems: each system alone, then each pair, then all
        /// three together.
        /// </summary>
        public static EnumList GPS_GNS_Mode { get; } = new EnumList
        {
            "GPS","GLONASS","GALILEO","GPS GLONASS", "GPS GALILEO", "GLONASS GALILEO", "GPS GLONASS GALILEO"
        };


        public static EnumList NBIoTMode { get; } = new EnumList
        {
            "eMTC","NBIoT","eMTC -> NBIoT", "NBIoT -> eMTC"
        };

        #endregion

        #region private variables
        /// <summary>
        /// This is the shared list behind MortalityCtrl and BeaconCtrl. Because it is private,
        /// callers reach it only through those two properties.
        /// </summary>
        private static EnumList CtrlMode { get; } = new()
        {
            "Always On",
            "Controlled By Schedule"
        };

        public static EnumList AccActivityMode { get; } = new()
        {
            "Off", "Basic", "Advanced"
        };

        public static EnumList AccSampleRate { get; } = new EnumList
        {
            "2 Hz", "4 Hz", "8 Hz", "16 Hz", "32 Hz"
        };

        /// <summary>
        /// This is the only list in this class created with a constructor argument, 1, which is
        /// passed to EnumList before the three rates are added.
        /// </summary>
        public static EnumList LoggerSampleRate { get; } = new EnumList(1)
        {
            "10 Hz", "25 Hz", "50 Hz"
        };

        /// <summary>
        /// Four ranges that double from ±2g up to ±16g.
        /// </summary>
        public static EnumList AccLoggerRangeSelection { get; } = new EnumList
        {
            "±2g", "±4g", "±8g", "± 16g"
        };

        public static EnumList MagSampleRate { get; } = new()
        {
            "2 Hz",
            "4 Hz"
        };
        /// <summary>
        /// The labels record the byte size of each resolution: 6 bytes for full and 3 for half.
        /// </summary>
        public static EnumList MagResolution { get; } = new()
        {
            "Full (6 Bytes)",
            "Half (3 Bytes)"
        };

        public static EnumList MagPower { get; } = new()
        {
            "High Power",
            "Low Power"
        };


        #endregion


    }
}
