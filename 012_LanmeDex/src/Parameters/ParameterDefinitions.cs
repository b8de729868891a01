/*
 * Catalogues device parameters, one nested static class per subsystem. Each Parameter property
 * comes from a fluent chain. def stamps the class's DeviceSubsystem, a number and a name. A Value
 * call picks the value kind with a leading integer and an optional unit or range, an Access call
 * picks the access level, and Description may add text. Each class then arranges its parameters in
 * an internal ParameterTreeDefinition and exposes All from a StaticPropertyParser built in its
 * static constructor. C# runs these initializers top to bottom before that constructor, so the
 * parameters exist before the tree that reads them, and both exist before the parser.
 */
using LanmeDex.Types;
using LanmeDex.Types.Attributes;
using NorleRo.Parsers;
using NorleRo.Extensions;
using NorleRo.Types;
using static LanmeDex.Types.ParameterValueNumberFactoryExtension;
using static LanmeDex.Types.ParameterValueDecimalFactoryExtension;
using static LanmeDex.Types.ParameterSpecialValueExtensions;
using static LanmeDex.Types.ParameterEnumValueExtensions;

namespace LanmeDex.Parameters
{
    /// <summary>
    /// Only a container for the subsystem classes below, which callers reach as
    /// ParameterDefinitions.SYSTEM, ParameterDefinitions.GPS and so on. In every class, the hex
    /// digits after the underscore in a property name equal the number given to def: _0A is 10, _10
    /// is 16 and MOR_HIB_ACT._A8 is 168. Keep that match when adding entries so the names stay
    /// readable as numbers.
    /// </summary>
    public static class ParameterDefinitions
    {
        /// <summary>
        /// The Subsystem attribute here and the DeviceSubsystem passed inside def below name the
        /// same subsystem. Nothing in this file links the two, so a class copied as a template for
        /// a new subsystem needs both changed together. The Category string matches the name given
        /// to this class's tree.
        /// </summary>
        [Subsystem(DeviceSubsystem.SYSTEM)]
        [Category("System Parameters")]
        public static class SYSTEM
        {
            /// <summary>
            /// Assigned only in the static constructor at the bottom of the class. C# runs that
            /// constructor before any static member is reached from outside the class, so outside
            /// callers of All find it set.
            /// </summary>
            static StaticPropertyParser<Parameter> parser;

            /// <summary>
            /// First entry of the pattern every property follows: def(1, ...) opens the definition,
            /// ValueUnsigned(4) chooses an unsigned value with leading argument 4, and
            /// AccessFactoryWrite chooses the access level. Each property is get-only with an
            /// initializer. The Parameter object is therefore created once, during static
            /// initialization, and the same instance is returned on every read and reused by the
            /// tree below.
            /// </summary>
            public static Parameter _01_ProductionNumber { get; } = def(1, "Production Number").ValueUnsigned(4).AccessFactoryWrite();
            /// <summary>
            /// Typed kinds go through Value&lt;T&gt;, with a ParamType marker type as T, in place
            /// of a dedicated method such as ValueUnsigned. The leading argument is set per entry,
            /// not by the kind: DateOnly takes 3 here, while every DateAndTime entry in this file
            /// takes 4.
            /// </summary>
            public static Parameter _02_ProductionDate { get; } = def(2, "Production Date").Value<ParamType.DateOnly>(3).AccessFactoryWrite();
            /// <summary>
            /// Four access levels appear in this file: AccessFactoryWrite, AccessUserWrite,
            /// AccessRunTime, and AccessUserRunTime, which only CAMERA_CONTROL._10 and _11 use. The
            /// level a parameter gets is fixed here, at definition time.
            /// </summary>
            public static Parameter _03_PCBType { get; } = def(3, "PCB Type").Value<ParamType.PCB>(4).AccessRunTime();
            /// <summary>
            /// The property name and the display name differ here. Code refers to _04_CollarID,
            /// while the string handed to def, and so stored in the definition, is "Device ID".
            /// </summary>
            public static Parameter _04_CollarID { get; } = def(4, "Device ID").ValueUnsigned(4).AccessFactoryWrite();
            public static Parameter _05_DeviceTime { get; } = def(5, "Device Time").Value<ParamType.DateAndTime>(4).AccessUserWrite();
            /// <summary>
            /// Per its description, the stored value counts 15-minute steps. A value of 4 stands
            /// for 4 × 15 = 60 minutes, and 8 stands for two hours. The leading argument is 1.
            /// </summary>
            public static Parameter _06 { get; } = def(6, "Time Zone").Value<ParamType.TimeZone>(1).AccessUserWrite().Description("Collar Time Zone (in 15 Minutes units)");
            public static Parameter _07_BLVersion { get; } = def(7, "Bootloader Version").Value<ParamType.Version>(6).AccessRunTime();
            public static Parameter _08_FWVersion { get; } = def(8, "Firmware Version").Value<ParamType.Version>(6).AccessRunTime();
            /// <summary>
            /// A second string argument supplies the unit, here mV; both Value&lt;T&gt; and
            /// ValueUnsigned accept it. The voltage entries at numbers 9, 18 and 54 all use the
            /// same kind, leading argument 1 and unit.
            /// </summary>
            public static Parameter _09 { get; } = def(9, "Main Battery Voltage").Value<ParamType.Voltage>(1, "mV").AccessRunTime();
            public static Parameter _0A_Temperature { get; } = def(10, "Temperature").Value<ParamType.Temperature>(1, "°C").AccessRunTime();
            public static Parameter _0B_FirmwareDescription { get; } = def(11, "Firmware Description").Value<ParamType.Text>(8).AccessRunTime();
            public static Parameter _0C { get; } = def(12, "Bootloader Description").Value<ParamType.Text>(8).AccessRunTime();
            /// <summary>
            /// Leading arguments are not limited to 1, 2 and 4. Capacity takes 5 here, the version
            /// entries take 6 and the Link Register at number 45 takes 32, so give each entry the
            /// value it needs rather than copying a neighbour's.
            /// </summary>
            public static Parameter _0D { get; } = def(13, "Battery Capacity").Value<ParamType.Capacity>(5, "µAh").AccessRunTime().Description("Main Battery Capacity");
            public static Parameter _0E { get; } = def(14, "Remaining Capacity").ValueUnsigned(2, "days").AccessRunTime().Description("Remaining Main Battery Capacity in days");
            /// <summary>
            /// Numbering skips 15: no parameter 15 exists in this class, and the property name _10
            /// is the hex form of 16. Description is optional and, in every chain that has one,
            /// comes after the access level.
            /// </summary>
            public static Parameter _10_visiblityFlag { get; } = def(16, "User Visibility Flags").Value<ParamType.Bit8array>(4).AccessFactoryWrite().Description("User Subsystem Visibility Flags");
            public static Parameter _11 { get; } = def(17, "Reset Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _12 { get; } = def(18, "Beacon Voltage").Value<ParamType.Voltage>(1, "mV").AccessRunTime().Description("Voltage of beacon backup battery");
            public static Parameter _13 { get; } = def(19, "Device Activation State").ValueUnsigned(1).AccessRunTime().Description("User Subsystem Visibility Flags");
            public static Parameter _14 { get; } = def(20, "SD Card Size").ValueUnsigned(4, "sectors").AccessRunTime().Description("SD card size in sectors");
            public static Parameter _15 { get; } = def(21, "SIM Magnet State Activation State").ValueUnsigned(1).AccessFactoryWrite();
            /// <summary>
            /// From _16 (22) to _2C (44), every entry is a ValueUnsigned(1) run-time counter that
            /// differs only in number and name. The tree below splits them over the Counters,
            /// Brownout, EM4 and IRQ rows, and _11 at 17 joins the Counters row.
            /// </summary>
            public static Parameter _16 { get; } = def(22, "Watchdog Reset Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _17 { get; } = def(23, "External Reset Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _18 { get; } = def(24, "Power-On Reset Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _19 { get; } = def(25, "Brownout Counter (unregulated)").ValueUnsigned(1).AccessRunTime();
            public static Parameter _1A { get; } = def(26, "Brownout Counter (regulated)").ValueUnsigned(1).AccessRunTime();
            public static Parameter _1B { get; } = def(27, "Lockup Reset Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _1C { get; } = def(28, "System Reset Request Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _1D { get; } = def(29, "EM WakeUp Reset Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _1E { get; } = def(30, "EM Pin Reset Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _1F { get; } = def(31, "Brownout Analog Zero Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _20 { get; } = def(32, "Brownout Analog One Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _21 { get; } = def(33, "Brownout VDD Reg Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _22 { get; } = def(34, "Brownout VIN Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _23 { get; } = def(35, "Brownout BOD Counter (unregulated)").ValueUnsigned(1).AccessRunTime();
            public static Parameter _24 { get; } = def(36, "Brownout BOD Counter (regulated)").ValueUnsigned(1).AccessRunTime();
            public static Parameter _25 { get; } = def(37, "Backup Reset Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _26 { get; } = def(38, "NMI IRQ Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _27 { get; } = def(39, "Hard Fault IRQ Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _28 { get; } = def(40, "Memory IRQ Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _29 { get; } = def(41, "BUS IRQ Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _2A { get; } = def(42, "Usage Fault IRQ Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _2B { get; } = def(43, "SVC IRQ Counter").ValueUnsigned(1).AccessRunTime();
            public static Parameter _2C { get; } = def(44, "PendSV IRQ Counter").ValueUnsigned(1).AccessRunTime();
            /// <summary>
            /// Link Register uses the Bit8array kind with leading argument 32, the largest in this
            /// class. The visibility and test flags at 16 and 52 use the same kind with 4.
            /// </summary>
            public static Parameter _2D { get; } = def(45, "Link Register").Value<ParamType.Bit8array>(32).AccessRunTime();
            /// <summary>
            /// The BLE stick version and serial number mirror the firmware and bootloader pairs
            /// above: Version with 6 and Text with 8.
            /// </summary>
            public static Parameter _2E { get; } = def(46, "BLE Version").Value<ParamType.Version>(6).AccessRunTime().Description("BLE Stick Firmware Version");
            public static Parameter _2F { get; } = def(47, "BLE Serial Number").Value<ParamType.Text>(8).AccessRunTime().Description("BLE Stick Serial Number");
            public static Parameter _30 { get; } = def(48, "SD Card Sector Size").ValueUnsigned(2, "Byte").AccessRunTime().Description("SD card sector size in byte");
            public static Parameter _31 { get; } = def(49, "Flash Page Count").ValueUnsigned(2).AccessRunTime().Description("Internal flash page count without firmware");
            public static Parameter _32 { get; } = def(50, "Flash Page Size").ValueUnsigned(2, "Byte").AccessRunTime().Description("Internal flash page size in byte");
            public static Parameter _33 { get; } = def(51, "Last Flash Init").Value<ParamType.DateAndTime>(4).AccessRunTime().Description("Timestamp of last Flash init");
            public static Parameter _34 { get; } = def(52, "Collar Test Flag").Value<ParamType.Bit8array>(4).AccessFactoryWrite();
            public static Parameter _35 { get; } = def(53, "Debug Log Sectors").ValueUnsigned(4, "sectors").AccessRunTime();
            public static Parameter _36 { get; } = def(54, "Solar Cell Voltage").Value<ParamType.Voltage>(1, "mV").AccessRunTime();

            /// <summary>
            /// Starts every definition in this class. It packs the fixed DeviceSubsystem.SYSTEM,
            /// the number and the name into a tuple and turns that tuple into a ParameterDefinition
            /// through the AsParameterDefinition extension. Each sibling class has its own copy
            /// that differs only in the subsystem, so a copied class keeps the old subsystem unless
            /// this line is edited. It reads no static field, so its place among the initializers
            /// makes no difference.
            /// </summary>
            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.SYSTEM, parameter, name).AsParameterDefinition();

            /// <summary>
            /// Each braced row is a collection-initializer call to an Add method of
            /// ParameterTreeDefinition. Strings before the parameters name the grouping, zero, one
            /// or two levels deep in this file. For example, { "Firmware", "Bootloader",
            /// _07_BLVersion, _0C } places two parameters under a two-level path. The order of rows
            /// and arguments does not follow parameter numbers. This initializer reads the
            /// properties declared above it, and C# runs static initializers in textual order, so
            /// moving it above them would pass null values to Add.
            /// </summary>
            internal static ParameterTreeDefinition tree { get; } = new("System Parameters")
            {
                { _04_CollarID , _05_DeviceTime, _06 },
                { "Device", _01_ProductionNumber, _02_ProductionDate, _03_PCBType },
                { "Firmware", "Device", _08_FWVersion, _0B_FirmwareDescription},
                { "Firmware", "Bootloader", _07_BLVersion, _0C },
                { "Firmware", "BLE Stick", _2E, _2F },
                { "Device Runtime", "Battery", _09, _0D, _0E, _12, _36},
                { "Device Runtime", _0A_Temperature },
                { "Memory", _14, _30, _35 },
                { "Memory", "Pages", _31, _32 },
                { "Counters", _11, _16, _17, _18, _1C, _1B, _25 },
                { "Counters", "Brownout", _19, _1A, _1F, _20, _21, _22, _23, _24 },
                { "Counters", "EM4", _1D, _1E },
                { "Counters", "IRQ", _26, _27, _28, _29, _2A, _2B, _2C},
                { _2D, _33, _34, _10_visiblityFlag, _13, _15 },
            };

            /// <summary>
            /// Evaluated on each read, but it always reads the single parser built by the static
            /// constructor. Every call therefore returns what that parser collected from this
            /// class's Type.
            /// </summary>
            public static List<Parameter> All => parser.DefinedElements;

            /// <summary>
            /// Runs after every initializer in the class, because C# executes static field and
            /// auto-property initializers before the static constructor body. The parser therefore
            /// sees finished Parameter objects and the finished tree. An explicit static
            /// constructor also makes the runtime initialize the class at its first use rather than
            /// at a time of its own choosing.
            /// </summary>
            static SYSTEM() => parser = new(typeof(SYSTEM));

        }



        /// <summary>
        /// Follows SYSTEM's layout, with DeviceSubsystem.GPS stamped by its own def. The defined
        /// numbers are 1 to 5, 8 to 14 and 16, so 6, 7 and 15 have no entry.
        /// </summary>
        [Subsystem(DeviceSubsystem.GPS)]
        [Category("GPS")]
        public static class GPS
        {

            /// <summary>
            /// Same role and lifetime as SYSTEM's parser: null until the static constructor below
            /// assigns it.
            /// </summary>
            static StaticPropertyParser<Parameter> parser;

            /// <summary>
            /// ValueEnum pairs the leading argument with a value set from ParaEnums instead of a
            /// unit. IRIDIUM._01 also uses the GPSMode set used here.
            /// </summary>
            public static Parameter _01 { get; } = def(1, "GPS Mode").ValueEnum(1, ParaEnums.GPSMode).AccessFactoryWrite();
            public static Parameter _02 { get; } = def(2, "Max Fix Time").ValueUnsigned(2, "s").AccessFactoryWrite();
            public static Parameter _03_MEMORY_COUNTER { get; } = def(3, "Memory Counter").ValueUnsigned(4).AccessRunTime();
            public static Parameter _04 { get; } = def(4, "Skip Count").ValueUnsigned(1).AccessUserWrite().Description("GPS transmit skip count");
            public static Parameter _05 { get; } = def(5, "Next Fix Time").ValueUnsigned(4, "s").AccessRunTime();
            public static Parameter _08 { get; } = def(8, "Last Fix Valid Time").Value<ParamType.DateAndTime>(4).AccessRunTime().Description("Last valid fix time; UTC");
            /// <summary>
            /// The X, Y and Z positions are unsigned with unit m, whereas the longitude, latitude
            /// and altitude below go through ValueDecimal. All six take leading argument 4.
            /// </summary>
            public static Parameter _09 { get; } = def(9, "Last Fix X Position").ValueUnsigned(4, "m").AccessRunTime().Description("Last valid fix X position");
            public static Parameter _0A { get; } = def(10, "Last Fix Y Position").ValueUnsigned(4, "m").AccessRunTime().Description("Last valid fix Y position");
            public static Parameter _0B { get; } = def(11, "Last Fix Z Position").ValueUnsigned(4, "m").AccessRunTime().Description("Last valid fix Z position");
            public static Parameter _0C { get; } = def(12, "Last Fix Longitude").ValueDecimal(4, "°").AccessRunTime().Description("Last valild fix longitude");
            public static Parameter _0D { get; } = def(13, "Last Fix Latitude").ValueDecimal(4, "°").AccessRunTime().Description("Last valild fix Latitude");
            public static Parameter _0E { get; } = def(14, "Last Fix Altitude").ValueDecimal(4, "m").AccessRunTime().Description("Last valild fix altitude");
            /// <summary>
            /// Number 16 follows 14, with 15 unused. In the tree, _10 sits in the first row beside
            /// _01 rather than in numeric order.
            /// </summary>
            public static Parameter _10 { get; } = def(16, "GNSS Mode").ValueEnum(1, ParaEnums.GPS_GNS_Mode).AccessFactoryWrite();




            /// <summary>
            /// Same shape as SYSTEM.def but with DeviceSubsystem.GPS; every GPS parameter above is
            /// created through it.
            /// </summary>
            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.GPS, parameter, name).AsParameterDefinition();

            /// <summary>
            /// The rows split the last fix into three parts, all under the same first string: a
            /// plain row for its time, a Position row for X, Y and Z, and a GCS row for the
            /// geographic values. _03_MEMORY_COUNTER, number 3, is added alone in the last row.
            /// </summary>
            internal static ParameterTreeDefinition treeDefinition { get; } = new("GPS")
            {
                { _01, _10, _04, _05, _02 },
                { "Last Fix", _08 },
                { "Last Fix", "Position", _09, _0A, _0B },
                { "Last Fix", "GCS", _0C, _0D, _0E },
                { _03_MEMORY_COUNTER }
            };

            /// <summary>
            /// Reads the parser built by GPS's static constructor. If they have not run yet, the
            /// first access to this property runs that constructor and all the initializers above
            /// it.
            /// </summary>
            public static List<Parameter> All => parser.DefinedElements;

            /// <summary>
            /// Same ordering guarantee as SYSTEM's constructor: every property and the tree are
            /// assigned before this body runs.
            /// </summary>
            static GPS() => parser = new(typeof(GPS));

        }

        /// <summary>
        /// Sixteen parameters numbered 1 to 16 with no gaps, each created through this class's def
        /// with DeviceSubsystem.UHF_COMMUNICATION.
        /// </summary>
        [Subsystem(DeviceSubsystem.UHF_COMMUNICATION)]
        [Category("UHF Communication")]
        public static class UHF_COMMUNICATION
        {
            static StaticPropertyParser<Parameter> parser;

            /// <summary>
            /// These Frequency entries pass no unit, unlike every other Frequency entry in this
            /// file, which passes MHz.
            /// </summary>
            public static Parameter _01 { get; } = def(1, "Tx Frequency").Value<ParamType.Frequency>(4).AccessFactoryWrite().Description("UHF communication Tx frequency");
            public static Parameter _02_RxFrequency { get; } = def(2, "Rx Frequency").Value<ParamType.Frequency>(4).AccessFactoryWrite().Description("UHF communication Rx frequency");
            public static Parameter _03 { get; } = def(3, "Tx Power").Value<ParamType.SignalStrength>(1).AccessFactoryWrite().Description("UHF communication tx power");
            public static Parameter _04 { get; } = def(4, "Tx PLL Range").ValueUnsigned(1).AccessRunTime().Description("UHF pll range Tx");
            public static Parameter _05 { get; } = def(5, "Rx PLL Range").ValueUnsigned(1).AccessRunTime().Description("UHF pll range Rx");
            /// <summary>
            /// Typed DateAndTime values can also take a unit. The daily start and end here pass
            /// "s", as do the VHF timing entries, while UHF_TAG's timing entries pass none.
            /// </summary>
            public static Parameter _06 { get; } = def(6, "Daily start time").Value<ParamType.DateAndTime>(4, "s").AccessFactoryWrite().Description("UHF communication start time in seconds");
            public static Parameter _07 { get; } = def(7, "Daily End time").Value<ParamType.DateAndTime>(4, "s").AccessFactoryWrite().Description("UHF communication end time in seconds");
            /// <summary>
            /// EnDisable is the two-state value set reused by switches in several classes; here it
            /// serves UHF Enable and, at 15, BLE Enabled.
            /// </summary>
            public static Parameter _08 { get; } = def(8, "UHF Enable").ValueEnum(1, ParaEnums.EnDisable).AccessFactoryWrite().Description("UHF communication enable; '0': off, '1': on");
            public static Parameter _09 { get; } = def(9, "Power Amplifier").ValueUnsigned(2, "mV").AccessFactoryWrite().Description("Power Amplifier Value");
            /// <summary>
            /// The remote block repeats the local Tx/Rx settings nine numbers higher. Tx frequency
            /// 1 becomes 10, Rx frequency 2 becomes 11, Tx power 3 becomes 12, and the PLL ranges 4
            /// and 5 become 13 and 14.
            /// </summary>
            public static Parameter _0A { get; } = def(10, "Remote Tx Frequency").Value<ParamType.Frequency>(4).AccessFactoryWrite().Description("Remote tx frequency User Config");
            public static Parameter _0B { get; } = def(11, "Remote Rx Frequency").Value<ParamType.Frequency>(4).AccessFactoryWrite().Description("Remote rx frequency User Config");
            public static Parameter _0C { get; } = def(12, "Remote Tx Power").Value<ParamType.SignalStrength>(1).AccessFactoryWrite().Description("Remote Tx power User Config");
            public static Parameter _0D { get; } = def(13, "Remote Tx PLL Range").ValueUnsigned(1).AccessRunTime().Description("Remote Tx PLL Range");
            public static Parameter _0E { get; } = def(14, "Remote Rx PLL Range").ValueUnsigned(1).AccessRunTime().Description("Remote Rx PLL Range");
            public static Parameter _0F { get; } = def(15, "BLE Enabled").ValueEnum(1, ParaEnums.EnDisable).AccessFactoryWrite().Description("BLE communication enable; 0 disabled; 1 enabled");
            public static Parameter _10 { get; } = def(16, "Camera Rx PLL Range").ValueUnsigned(1).AccessRunTime(). Description("UHF Rx PLL Range between Camera and Collar");

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.UHF_COMMUNICATION, parameter, name).AsParameterDefinition();

            /// <summary>
            /// Rx comes before Tx in the Transmission row, and _0B comes before _0A in the remote
            /// row, so row order follows neither numbers nor names. _10 and _09 each get a separate
            /// top-level row at the end.
            /// </summary>
            internal static ParameterTreeDefinition treeDefinition { get; } = new("UHF Communication")
            {
                {  _08, _0F },
                {  "Time", _06, _07 },
                {  "Transmission", _02_RxFrequency, _01, _03 },
                {  "Transmission", "PLL Range", _04 , _05 },
                {  "Remote Transmission", _0B, _0A, _0C },
                {  "Remote Transmission", "PLL Range", _0E, _0D},
                {  _10 },
                {  _09 },
            };

            /// <summary>
            /// Same pattern as the other classes: returns the list held by this class's parser.
            /// </summary>
            public static List<Parameter> All => parser.DefinedElements;

            static UHF_COMMUNICATION() => parser = new(typeof(UHF_COMMUNICATION));

        }

        /// <summary>
        /// Numbered 1 to 28 with no gaps. It mixes user-writable beacon schedules and patterns with
        /// factory-write low-battery and hardware settings.
        /// </summary>
        [Subsystem(DeviceSubsystem.VHF_BEACON)]
        [Category("VHF Beacon")]
        public static class VHF_BEACON
        {
            static StaticPropertyParser<Parameter> parser;

            /// <summary>
            /// Frequency with leading argument 4 and unit MHz. The minimum and maximum at 7 and 8
            /// have the same shape but run-time access.
            /// </summary>
            public static Parameter _01 { get; } = def(1, "VHF Beacon Frequency").Value<ParamType.Frequency>(4, "MHz").AccessUserWrite();
            public static Parameter _02 { get; } = def(2, "Tx Power").ValueUnsigned(1, "dBm").AccessUserWrite().Description("VHF Beacon Tx power");
            public static Parameter _03 { get; } = def(3, "Tx PLL Range").ValueUnsigned(1).AccessRunTime().Description("VHF Beacon Tx PLL Range");
            /// <summary>
            /// BeepPattern takes 3 for the standard, alarm and low-battery patterns, while the
            /// preset pattern at 28 takes 1.
            /// </summary>
            public static Parameter _04 { get; } = def(4, "Standard Pattern").Value<ParamType.BeepPattern>(3).AccessUserWrite().Description("VHF Beacon Standard Pattern");
            public static Parameter _05 { get; } = def(5, "Alarm Pattern").Value<ParamType.BeepPattern>(3).AccessUserWrite().Description("VHF Beacon Alarm Pattern");
            public static Parameter _06 { get; } = def(6, "Mortality Beacon Mode").ValueUnsigned(1).AccessUserWrite().Description("Mortality Beacon Mode (always on on Mortality)");
            public static Parameter _07 { get; } = def(7, "Min Frequency").Value<ParamType.Frequency>(4, "MHz").AccessRunTime().Description("VHF Beacon minimal Frequency");
            public static Parameter _08 { get; } = def(8, "Max Frequency").Value<ParamType.Frequency>(4, "MHz").AccessRunTime().Description("VHF Beacon maximum Frequency");
            public static Parameter _09 { get; } = def(9, "Tx Power Mortality").ValueUnsigned(1, "dBm").AccessUserWrite().Description("VHF tx power mortality state");
            /// <summary>
            /// Timing comes in Start/On/Cycle triples, all DateAndTime with 4 and s: the plain VHF
            /// triple at 10–12, mortality at 13–15 and again at 19–21, and low battery at 25–27.
            /// The tree puts both mortality triples in a single Mortality › Timing row.
            /// </summary>
            public static Parameter _0A { get; } = def(10, "VHF Start Time").Value<ParamType.DateAndTime>(4, "s").AccessUserWrite();
            public static Parameter _0B { get; } = def(11, "VHF On Time").Value<ParamType.DateAndTime>(4, "s").AccessUserWrite();
            public static Parameter _0C { get; } = def(12, "VHF Cycle Time").Value<ParamType.DateAndTime>(4, "s").AccessUserWrite();
            public static Parameter _0D { get; } = def(13, "VHF Start Time Mortality").Value<ParamType.DateAndTime>(4, "s").AccessUserWrite();
            public static Parameter _0E { get; } = def(14, "VHF On Time Mortality").Value<ParamType.DateAndTime>(4, "s").AccessUserWrite();
            public static Parameter _0F { get; } = def(15, "VHF Cycle Time Mortality").Value<ParamType.DateAndTime>(4, "s").AccessUserWrite();
            public static Parameter _10 { get; } = def(16, "Tx Power Mortality").ValueUnsigned(1, "dBm").AccessUserWrite().Description("VHF tx power mortality state");
            public static Parameter _11 { get; } = def(17, "Alarm Pattern").Value<ParamType.BeepPattern>(3).AccessFactoryWrite();
            public static Parameter _12 { get; } = def(18, "VHF Beacon Mode").ValueEnum(1, ParaEnums.BeaconCtrl).AccessFactoryWrite();
            public static Parameter _13 { get; } = def(19, "Mortality Start Time").Value<ParamType.DateAndTime>(4, "s").AccessUserWrite();
            public static Parameter _14 { get; } = def(20, "Mortality On Time").Value<ParamType.DateAndTime>(4, "s").AccessUserWrite();
            public static Parameter _15 { get; } = def(21, "Mortality Cycle Time").Value<ParamType.DateAndTime>(4, "s").AccessUserWrite();
            public static Parameter _16 { get; } = def(22, "VCO Bias Current").ValueUnsigned(1).AccessFactoryWrite();
            /// <summary>
            /// The low-battery settings from 23 to 27 are all factory-write, while the preset
            /// pattern at 28 is user-write.
            /// </summary>
            public static Parameter _17 { get; } = def(23, "Low Battery Tx Power").ValueUnsigned(1, "dBm").AccessFactoryWrite();
            public static Parameter _18 { get; } = def(24, "Low Battery Pattern").Value<ParamType.BeepPattern>(3).AccessFactoryWrite().Description("VHF Beacon Low Battery Pattern");
            public static Parameter _19 { get; } = def(25, "Low Battery Start Time").Value<ParamType.DateAndTime>(4, "s").AccessFactoryWrite();
            public static Parameter _1A { get; } = def(26, "Low Battery On Time").Value<ParamType.DateAndTime>(4, "s").AccessFactoryWrite();
            public static Parameter _1B { get; } = def(27, "Low Battery Cycle Time").Value<ParamType.DateAndTime>(4, "s").AccessFactoryWrite();
            public static Parameter _1C { get; } = def(28, "VHF Preset Pattern").Value<ParamType.BeepPattern>(1).AccessUserWrite().Description("VHF Preset Pattern");

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.VHF_BEACON, parameter, name).AsParameterDefinition();

            /// <summary>
            /// The rows place frequency, timing, patterns, mortality and low battery in separate
            /// groups. _16, the VCO bias current, gets its own final row.
            /// </summary>
            internal static ParameterTreeDefinition treeDefinition { get; } = new("VHF Beacon")
            {
                { _06, _02, _03, _12 },
                { "Frequency", _01, _07, _08 },
                { "Timing",    _0A, _0B, _0C },
                { "VHF Patterns",    _04, _05, _11 },
                { "Mortality",    _09, _10 },
                { "Mortality", "Timing",    _13, _14, _15, _0D, _0E, _0F },
                { "Low Battery",    _17, _18, _1C },
                { "Low Battery", "Timing",    _19, _1A, _1B },
                { _16 },
            };

            /// <summary>
            /// Returns the parser's collected list, like the other classes; reading it first runs
            /// the static initialization of this class.
            /// </summary>
            public static List<Parameter> All => parser.DefinedElements;

            static VHF_BEACON() => parser = new(typeof(VHF_BEACON));

        }

        /// <summary>
        /// Eight parameters numbered 1 to 8. Only Mode at 6 is user-writable; the others are
        /// factory-write or run-time.
        /// </summary>
        [Subsystem(DeviceSubsystem.GLOBALSTAR)]
        [Category("Globalstar")]
        public static class GLOBALSTAR
        {
            static StaticPropertyParser<Parameter> parser;

            public static Parameter _01 { get; } = def(1, "Transmission Attemps").ValueUnsigned(1, "attemps").AccessFactoryWrite();
            public static Parameter _02 { get; } = def(2, "Minimum Time").Value<ParamType.DateAndTime>(4, "").AccessFactoryWrite();
            public static Parameter _03 { get; } = def(3, "Maximum Time").Value<ParamType.DateAndTime>(4, "").AccessFactoryWrite();
            public static Parameter _04 { get; } = def(4, "ESN").ValueUnsigned(4).AccessRunTime();
            public static Parameter _05 { get; } = def(5, "Channel").ValueUnsigned(1).AccessFactoryWrite();
            public static Parameter _06 { get; } = def(6, "Mode").ValueUnsigned(1).AccessUserWrite();
            /// <summary>
            /// The firmware and hardware versions use the Version kind with 6, like SYSTEM's
            /// firmware entries.
            /// </summary>
            public static Parameter _07 { get; } = def(7, "Firmware Version").Value<ParamType.Version>(6).AccessRunTime();
            public static Parameter _08 { get; } = def(8, "Hardware Version").Value<ParamType.Version>(6).AccessRunTime();

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.GLOBALSTAR, parameter, name).AsParameterDefinition();

            /// <summary>
            /// Named tree, as in SYSTEM and CAMERA_CONTROL, while most other classes name the same
            /// property treeDefinition; both spellings occur in this file.
            /// </summary>
            internal static ParameterTreeDefinition tree { get; } = new("Globalstar")
            {
                { _01, _06, _04, _05 },
                { "Time", _02, _03 },
                { "Version", _07, _08 }
            };

            public static List<Parameter> All => parser.DefinedElements;

            static GLOBALSTAR() => parser = new(typeof(GLOBALSTAR));

        }

        /// <summary>
        /// Numbers are sparse: 1, 3, 11, 14, 19, 21, 24, 32 to 41, and 168. A number missing from
        /// that list is not defined in this class.
        /// </summary>
        [Subsystem(DeviceSubsystem.MOR_HIB_ACT)]
        [Category("Morality/Hibernation/Activity")]
        public static class MOR_HIB_ACT
        {
            static StaticPropertyParser<Parameter> parser;

            /// <summary>
            /// Hours here and seconds at _03 sit side by side. A 2-hour mortality period equals
            /// 7,200 s, so comparing it with the resurrection period needs a unit conversion.
            /// </summary>
            public static Parameter _01 { get; } = def(1, "Acc. Mortality Period").ValueUnsigned(1, "hours").AccessFactoryWrite().Description("Acc. mortality period in hours");
            public static Parameter _03 { get; } = def(3, "Acc. Mortality Resurrection Period").ValueUnsigned(4, "s").AccessFactoryWrite().Description("Mortality resurrection period in sec.");
            /// <summary>
            /// Temperature kind with 1 and no unit string, unlike SYSTEM._0A_Temperature, which
            /// passes °C.
            /// </summary>
            public static Parameter _0B { get; } = def(11, "Low Temperature Threshold").Value<ParamType.Temperature>(1).AccessUserWrite();
            /// <summary>
            /// OnOff is a separate two-state set from EnDisable. This class uses OnOff for the
            /// mortality, window, temperature and hibernation modes, and EnDisable only at 41.
            /// </summary>
            public static Parameter _0E { get; } = def(14, "Mortality Mode").ValueEnum(1, ParaEnums.OnOff).AccessUserWrite();
            public static Parameter _13 { get; } = def(19, "Mortality Window").ValueEnum(1, ParaEnums.OnOff).AccessFactoryWrite();
            public static Parameter _15_ACC_DataBlocks { get; } = def(21, "Acc. Data Blocks").ValueUnsigned(4, "blocks").AccessRunTime();
            public static Parameter _18 { get; } = def(24, "Acc. Sensor Range").ValueUnsigned(1).AccessUserWrite();
            public static Parameter _20 { get; } = def(32, "Temperature Mode").ValueEnum(1, ParaEnums.OnOff).AccessFactoryWrite();
            public static Parameter _21 { get; } = def(33, "Acc. Activity Mode").ValueEnum(1, ParaEnums.AccActivityMode).AccessFactoryWrite();
            public static Parameter _22 { get; } = def(34, "Activity Mode").ValueUnsigned(1).AccessFactoryWrite();
            public static Parameter _23 { get; } = def(35, "Activity Threshold").ValueUnsigned(1).AccessFactoryWrite();
            public static Parameter _24 { get; } = def(36, "Hibernation Mode").ValueEnum(1, ParaEnums.OnOff).AccessUserWrite();
            public static Parameter _25 { get; } = def(37, "Hibernation Wake-Up").ValueUnsigned(1).AccessFactoryWrite();
            public static Parameter _26 { get; } = def(38, "Hibernation Period").ValueUnsigned(4).AccessFactoryWrite();
            public static Parameter _27 { get; } = def(39, "Acc. Sample Rate").ValueEnum(1, ParaEnums.AccSampleRate).AccessFactoryWrite();
            public static Parameter _28 { get; } = def(40, "Activity Page Count").ValueUnsigned(4, "pages").AccessRunTime();
            public static Parameter _29 { get; } = def(41, "Lateral Morality Mode").ValueEnum(1, ParaEnums.EnDisable).AccessUserWrite();
            /// <summary>
            /// Number 168 (hex A8) has the same display name, kind, leading argument and unit as
            /// _28 at 40. Both sit in the Memory row, so only the number tells them apart.
            /// </summary>
            public static Parameter _A8 { get; } = def(168, "Activity Page Count").ValueUnsigned(4, "pages").AccessRunTime();

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.MOR_HIB_ACT, parameter, name).AsParameterDefinition();

            /// <summary>
            /// _26, the period at 38, is listed in both the Activity and Hibernation rows, so the
            /// same Parameter instance is handed to Add twice. Temperature Mode and the
            /// low-temperature threshold form an ungrouped row.
            /// </summary>
            internal static ParameterTreeDefinition treeDefinition { get; } = new("Morality/Hibernation/Activity")
            {
                { "Mortality", _0E, _29, _13, _01, _03 },
                { "Activity", _22, _23, _26 },
                { "Acceleration", _21, _18, _27 },
                { "Hibernation", _24, _25, _26 },
                { _20, _0B },
                { "Memory", _15_ACC_DataBlocks, _28, _A8}
            };

            public static List<Parameter> All => parser.DefinedElements;

            static MOR_HIB_ACT() => parser = new(typeof(MOR_HIB_ACT));

        }

        /// <summary>
        /// Three parameters, numbered 1 to 3, all in one ungrouped tree row.
        /// </summary>
        [Subsystem(DeviceSubsystem.IRIDIUM)]
        [Category("Iridium")]
        public static class IRIDIUM
        {
            static StaticPropertyParser<Parameter> parser;

            /// <summary>
            /// Uses the GPSMode value set for positions per message, the same set GPS._01 uses.
            /// </summary>
            public static Parameter _01 { get; } = def(1, "Positions per Message").ValueEnum(1, ParaEnums.GPSMode).AccessUserWrite();
            /// <summary>
            /// The IMEI is held as Text with 16, the same shape as GSM._05.
            /// </summary>
            public static Parameter _02 { get; } = def(2, "Iridium IMEI").Value<ParamType.Text>(16).AccessRunTime();
            public static Parameter _03_CSQ_Sectors { get; } = def(3, "CSQ Data Sectors").ValueUnsigned(4, "sectors").AccessRunTime();

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.IRIDIUM, parameter, name).AsParameterDefinition();

            internal static ParameterTreeDefinition treeDefinition { get; } = new("Iridium")
            {
                { _01, _02, _03_CSQ_Sectors },
            };

            public static List<Parameter> All => parser.DefinedElements;

            static IRIDIUM() => parser = new(typeof(IRIDIUM));

        }

        /// <summary>
        /// Seven parameters: a user-writable repetition interval and Start/On/Cycle schedule, plus
        /// factory-write radio settings at 5 to 7.
        /// </summary>
        [Subsystem(DeviceSubsystem.UHF_TAG)]
        [Category("UHF Tag")]
        public static class UHF_TAG
        {
            static StaticPropertyParser<Parameter> parser;

            public static Parameter _01 { get; } = def(1, "UHF Repetition Interval").ValueUnsigned(2).AccessUserWrite();
            /// <summary>
            /// These timing entries pass no unit, unlike VHF_BEACON's Start/On/Cycle triples, which
            /// pass s.
            /// </summary>
            public static Parameter _02 { get; } = def(2, "UHF Start Time").Value<ParamType.DateAndTime>(4).AccessUserWrite();
            public static Parameter _03 { get; } = def(3, "UHF On Time").Value<ParamType.DateAndTime>(4).AccessUserWrite();
            public static Parameter _04 { get; } = def(4, "UHF Cycle Time").Value<ParamType.DateAndTime>(4).AccessUserWrite();
            public static Parameter _05 { get; } = def(5, "Proximity Tag Frequency").Value<ParamType.Frequency>(4, "MHz").AccessFactoryWrite();
            public static Parameter _06 { get; } = def(6, "Tx Power").ValueUnsigned(1, "dBm").AccessFactoryWrite();
            public static Parameter _07 { get; } = def(7, "UHF Proximity Mode").ValueEnum(1, ParaEnums.EnDisable).AccessFactoryWrite();

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.UHF_TAG, parameter, name).AsParameterDefinition();

            /// <summary>
            /// The radio settings and the interval form one ungrouped row, listed as 7, 6, 5, 1;
            /// the schedule goes under Recording.
            /// </summary>
            internal static ParameterTreeDefinition treeDefinition { get; } = new("UHF Tag")
            {
                { _07, _06, _05, _01 },
                { "Recording", _02, _03, _04 },
            };

            public static List<Parameter> All => parser.DefinedElements;

            static UHF_TAG() => parser = new(typeof(UHF_TAG));

        }

        /// <summary>
        /// Five parameters, numbered 1 to 5: three factory-write message settings and two run-time
        /// readings.
        /// </summary>
        [Subsystem(DeviceSubsystem.TRAP)]
        [Category("Trap")]
        public static class TRAP
        {
            static StaticPropertyParser<Parameter> parser;

            public static Parameter _01 { get; } = def(1, "Status Message Intervall").ValueUnsigned(1).AccessFactoryWrite();
            public static Parameter _02 { get; } = def(2, "Number Alarm Messages").ValueUnsigned(1).AccessFactoryWrite();
            public static Parameter _03 { get; } = def(3, "Alarm  Message Intervall").ValueUnsigned(2).AccessFactoryWrite();
            public static Parameter _04 { get; } = def(4, "Activation Magnet Switch State").ValueUnsigned(1).AccessRunTime();
            /// <summary>
            /// IDList with leading argument 14, much shorter than the 100 used for the
            /// external-sensor black and white lists.
            /// </summary>
            public static Parameter _05 { get; } = def(5, "Trap Sensor IDs").Value<ParamType.IDList>(14).AccessRunTime();

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.TRAP, parameter, name).AsParameterDefinition();

            internal static ParameterTreeDefinition treeDefinition { get; } = new("Trap")
            {
                { _01, _02, _03, _04, _05 }
            };

            public static List<Parameter> All => parser.DefinedElements;

            static TRAP() => parser = new(typeof(TRAP));

        }

        /// <summary>
        /// The largest sensor class, numbered 1 to 38 with no gaps. Its members fall into
        /// Proximity, MIT, VIT and SEP blocks. Each block has a mode, a listen duration, start and
        /// end times, and a data-sector count.
        /// </summary>
        [Subsystem(DeviceSubsystem.UHF_RECEIVER_EXTERNAL_SENSOR)]
        [Category("UHF Receiver External Sensor")]
        public static class UHF_Receiver_ExternalSensor
        {
            static StaticPropertyParser<Parameter> parser;

            public static Parameter _01 { get; } = def(1, "Rx Frequency").Value<ParamType.Frequency>(4, "MHz").AccessFactoryWrite().Description("UHF Rx frequency");
            public static Parameter _02 { get; } = def(2, "UHF Listen Intervall").ValueUnsigned(4).AccessUserWrite().Description("UHF Listen Intervall");
            public static Parameter _03 { get; } = def(3, "Proximity listen duration").ValueUnsigned(2).AccessUserWrite().Description("UHF Proximity listen duration");
            public static Parameter _04 { get; } = def(4, "Proximity Rx Sensivity").ValueUnsigned(1).AccessUserWrite().Description("UHF Proximity listen duration");
            public static Parameter _05 { get; } = def(5, "Proximity Rx Mode").ValueUnsigned(1).AccessUserWrite().Description("UHF Proximity Rx Mode");
            /// <summary>
            /// The black and white lists take IDList with 100. The extended lists at 36 and 37
            /// repeat that shape, while the SEP list at 29 and its extended form at 38 take 20.
            /// </summary>
            public static Parameter _06 { get; } = def(6, "Proximity Black List").Value<ParamType.IDList>(100).AccessUserWrite().Description("ignored IDs");
            public static Parameter _07 { get; } = def(7, "Proximity White List").Value<ParamType.IDList>(100).AccessUserWrite().Description("Exlusively used IDs");
            public static Parameter _08 { get; } = def(8, "Proximity Active Duration").ValueUnsigned(2).AccessUserWrite();
            public static Parameter _09 { get; } = def(9, "Proximity GPS Skip Count").ValueUnsigned(1).AccessUserWrite();
            public static Parameter _0A_ProxDataSectors { get; } = def(10, "Proximity Data Sectors").ValueUnsigned(4, "sectors").AccessRunTime();
            /// <summary>
            /// Start/end pairs repeat for each mode: proximity at 11/12, MIT at 15/16, VIT at 20/21
            /// and SEP at 26/27. All are DateAndTime with 4 and no unit.
            /// </summary>
            public static Parameter _0B { get; } = def(11, "Proximity UHF Start Time").Value<ParamType.DateAndTime>(4).AccessUserWrite();
            public static Parameter _0C { get; } = def(12, "Proximity UHF End Time").Value<ParamType.DateAndTime>(4).AccessUserWrite();
            public static Parameter _0D { get; } = def(13, "MIT Mode").ValueEnum(1, ParaEnums.EnDisable).AccessUserWrite();
            /// <summary>
            /// The MIT, VIT and SEP listen durations at 14, 19 and 25 are factory-write. The
            /// proximity listen duration at 3 and the rest of the schedule are user-write.
            /// </summary>
            public static Parameter _0E { get; } = def(14, "MIT listen duration").ValueUnsigned(2).AccessFactoryWrite().Description("UHF MIT listen duration");
            public static Parameter _0F { get; } = def(15, "MIT UHF Start Time").Value<ParamType.DateAndTime>(4).AccessUserWrite();
            public static Parameter _10 { get; } = def(16, "MIT UHF End Time").Value<ParamType.DateAndTime>(4).AccessUserWrite();
            public static Parameter _11 { get; } = def(17, "MIT ID").ValueUnsigned(2).AccessUserWrite();
            public static Parameter _12 { get; } = def(18, "VIT Mode").ValueEnum(1, ParaEnums.EnDisable).AccessUserWrite();
            public static Parameter _13 { get; } = def(19, "VIT listen duration").ValueUnsigned(2).AccessFactoryWrite().Description("UHF VIT listen duration");
            public static Parameter _14 { get; } = def(20, "VIT UHF Start Time").Value<ParamType.DateAndTime>(4).AccessUserWrite();
            public static Parameter _15 { get; } = def(21, "VIT UHF End Time").Value<ParamType.DateAndTime>(4).AccessUserWrite();
            public static Parameter _16 { get; } = def(22, "VIT ID").ValueUnsigned(2).AccessUserWrite();
            public static Parameter _17 { get; } = def(23, "VIT No Contact Delay").ValueUnsigned(4).AccessUserWrite();
            public static Parameter _18 { get; } = def(24, "SEP Mode").ValueEnum(1, ParaEnums.EnDisable).AccessUserWrite().Description("Seperation Mode");
            public static Parameter _19 { get; } = def(25, "SEP listen duration").ValueUnsigned(2).AccessFactoryWrite().Description("UHF SEP listen duration");
            public static Parameter _1A { get; } = def(26, "SEP UHF Start Time").Value<ParamType.DateAndTime>(4).AccessUserWrite();
            public static Parameter _1B { get; } = def(27, "SEP UHF End Time").Value<ParamType.DateAndTime>(4).AccessUserWrite();
            public static Parameter _1C { get; } = def(28, "SEP No Contact Delay").ValueUnsigned(4).AccessUserWrite();
            public static Parameter _1D { get; } = def(29, "SEP ID list").Value<ParamType.IDList>(20).AccessUserWrite();
            /// <summary>
            /// The MIT, VIT and SEP data-sector counts at 30 to 32 join the proximity count at 10
            /// in the tree's Memory row.
            /// </summary>
            public static Parameter _1E_MIT_Data_Sectors { get; } = def(30, "MIT Data Sectors").ValueUnsigned(4, "sectors").AccessRunTime().Description("Number of MIT Data Sectors");
            public static Parameter _1F_VIT_Data_Sectors { get; } = def(31, "VIT Data Sectors").ValueUnsigned(4, "sectors").AccessRunTime().Description("Number of VIT Data Sectors");
            public static Parameter _20_SEP_Data_Sectors { get; } = def(32, "SEP Data Sectors").ValueUnsigned(4, "sectors").AccessRunTime().Description("Number of SEP Data Sectors");
            public static Parameter _21 { get; } = def(33, "Status Message Mode").ValueUnsigned(1).AccessUserWrite().Description("External Sensors Status Message Mode");
            public static Parameter _22 { get; } = def(34, "Comm Mode after Proximity Decay").ValueUnsigned(1).AccessUserWrite().Description("Communication Mode after Proximity Decay");
            public static Parameter _23 { get; } = def(35, "Proximity Schedule elapse Period").ValueUnsigned(2).AccessUserWrite();
            public static Parameter _24 { get; } = def(36, "Extended Proximity Black List").Value<ParamType.IDList>(100).AccessUserWrite().Description("ignored IDs");
            public static Parameter _25 { get; } = def(37, "Extended Proximity White List").Value<ParamType.IDList>(100).AccessUserWrite().Description("Exlusively used IDs");
            public static Parameter _26 { get; } = def(38, "Extended SEP ID list").Value<ParamType.IDList>(20).AccessUserWrite();

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.UHF_RECEIVER_EXTERNAL_SENSOR, parameter, name).AsParameterDefinition();

            /// <summary>
            /// Several parameters appear in more than one row, and each time the same Parameter
            /// instance is passed. _03 is in Proximity and Proximity › Timing, _07 in Proximity and
            /// Proximity › Collars, _11 in MIT and VIT, and _1C in Separation and Separation ›
            /// Timing.
            /// </summary>
            internal static ParameterTreeDefinition treeDefinition { get; } = new("UHF Receiver External Sensor")
            {   
                { _01, _02 },
                { "Proximity", _05, _04, _03, _07, _08, _09 },
                { "Proximity", "Timing", _03, _0B, _0C, _23},
                { "Proximity", "Collars", _06, _24, _07, _25},
                { "MIT", _0D, _11 },
                { "MIT", "Timing", _0E, _0F, _10 },
                { "VIT", _12, _11, _16 },
                { "VIT", "Timing", _13, _14, _15, _17},
                { "Separation", _18, _1C, _1D, _26 },
                { "Separation", "Timing", _19, _1C, _1A, _1B },
                { _21, _22 },
                { "Memory", _0A_ProxDataSectors, _1E_MIT_Data_Sectors, _1F_VIT_Data_Sectors, _20_SEP_Data_Sectors},
            };

            public static List<Parameter> All => parser.DefinedElements;

            static UHF_Receiver_ExternalSensor() => parser = new(typeof(UHF_Receiver_ExternalSensor));

        }

        /// <summary>
        /// VIRTUAL_FENCE is stamped with DeviceSubsystem.VF by both its attribute and its def. It
        /// holds four user-writable parameters, numbered 1 to 4.
        /// </summary>
        [Subsystem(DeviceSubsystem.VF)]
        [Category("Virtual Fence")]
        public static class VIRTUAL_FENCE
        {
            static StaticPropertyParser<Parameter> parser;

            public static Parameter _01 { get; } = def(1, "VF Mode").ValueUnsigned(1).AccessUserWrite();
            /// <summary>
            /// An interval with 4 and no unit, beside 1-unit counts.
            /// </summary>
            public static Parameter _02 { get; } = def(2, "Message Retransmission Interval").ValueUnsigned(4).AccessUserWrite();
            public static Parameter _03 { get; } = def(3, "VF Skip Count").ValueUnsigned(1).AccessUserWrite();
            public static Parameter _04 { get; } = def(4, "VF Retransmission Tries Count").ValueUnsigned(1).AccessUserWrite();

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.VF, parameter, name).AsParameterDefinition();

            internal static ParameterTreeDefinition treeDefinition { get; } = new("Virtual Fence")
            {
                { _01, _03 },
                { "Retransmission", _02, _04 }
            };

            public static List<Parameter> All => parser.DefinedElements;

            static VIRTUAL_FENCE() => parser = new(typeof(VIRTUAL_FENCE));

        }



        /// <summary>
        /// Fifteen parameters, numbered 1 to 15, in blocks separated by blank lines: general
        /// settings 1–6, FTP 7–11, access point 12–14, and a band selector at 15.
        /// </summary>
        [Subsystem(DeviceSubsystem.GSM)]
        [Category("GSM")]
        public static class GSM
        {
            static StaticPropertyParser<Parameter> parser;

            /// <summary>
            /// Text with 32 for the destination number. Text lengths in this class range from 8 for
            /// the PIN to 62 for the two addresses.
            /// </summary>
            public static Parameter _01 { get; } = def(1, "Destination Number").Value<ParamType.Text>(32).AccessUserWrite();
            public static Parameter _02 { get; } = def(2, "Pin Number").Value<ParamType.Text>(8).AccessFactoryWrite();
            public static Parameter _03 { get; } = def(3, "Reception Delay").ValueUnsigned(2).AccessUserWrite();
            public static Parameter _04 { get; } = def(4, "GSM Mode").ValueUnsigned(1).AccessUserWrite();
            public static Parameter _05 { get; } = def(5, "GSM Mode IMEI").Value<ParamType.Text>(16).AccessRunTime();
            public static Parameter _06 { get; } = def(6, "GSM CSQ Data Sectors").ValueUnsigned(4, "sectors").AccessRunTime();

            /// <summary>
            /// The FTP credentials at 7 to 9 and the access-point credentials at 12 to 14 share one
            /// shape: Text with 62 for the address and 30 each for user name and password, all
            /// factory-write.
            /// </summary>
            public static Parameter _07 { get; } = def(7, "FTP Adress").Value<ParamType.Text>(62).AccessFactoryWrite();
            public static Parameter _08 { get; } = def(8, "FTP User Name").Value<ParamType.Text>(30).AccessFactoryWrite();
            public static Parameter _09 { get; } = def(9, "FTP Password").Value<ParamType.Text>(30).AccessFactoryWrite();
            public static Parameter _0A { get; } = def(10, "FTP Mode").ValueUnsigned(1).AccessUserWrite();
            public static Parameter _0B { get; } = def(11, "FTP Data Select").ValueUnsigned(2).AccessUserWrite();

            public static Parameter _0C { get; } = def(12, "Access Point Adress").Value<ParamType.Text>(62).AccessFactoryWrite();
            public static Parameter _0D { get; } = def(13, "Access Point User Name").Value<ParamType.Text>(30).AccessFactoryWrite();
            public static Parameter _0E { get; } = def(14, "Access Point Password").Value<ParamType.Text>(30).AccessFactoryWrite();

            public static Parameter _0F { get; } = def(15, "Band Select").ValueUnsigned(1).AccessUserWrite().Description("Obsolete");

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.GSM, parameter, name).AsParameterDefinition();

            /// <summary>
            /// FTP mode and data selection lead the FTP group, ahead of its credentials. The
            /// run-time sector count _06 and the band selector _0F share the last ungrouped row.
            /// </summary>
            internal static ParameterTreeDefinition treeDefinition { get; } = new("GSM")
            {
                { _04, _05, _01, _02, _03},
                { "FTP", _0A, _0B, _07, _08, _09},
                { "Access Point", _0C, _0D, _0E},
                { _06, _0F},
            };

            public static List<Parameter> All => parser.DefinedElements;

            static GSM() => parser = new(typeof(GSM));

        }

        /// <summary>
        /// Four parameters for temperature recording: start time, interval factor, record mode and
        /// a run-time page count.
        /// </summary>
        [Subsystem(DeviceSubsystem.TEMP_ACT)]
        [Category("Temperature Activity")]
        public static class TEMP_ACT
        {
            static StaticPropertyParser<Parameter> parser;

            public static Parameter _01 { get; } = def(1, "Recording Start Time").Value<ParamType.DateAndTime>(4).AccessUserWrite();
            /// <summary>
            /// Read with its description, the interval is the factor times 256 seconds. A factor of
            /// 3 gives 768 s, and a factor of 14 gives 3,584 s, just under an hour.
            /// </summary>
            public static Parameter _02 { get; } = def(2, "Interval Factor").ValueUnsigned(1).AccessUserWrite().Description("Recording Interval Factor (per 256 sec)");
            public static Parameter _03 { get; } = def(3, "Record Mode").ValueEnum(1, ParaEnums.EnDisable).AccessUserWrite();
            public static Parameter _04 { get; } = def(4, "Temperature Flash Pages").ValueUnsigned(4, "pages").AccessRunTime();

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.TEMP_ACT, parameter, name).AsParameterDefinition();

            /// <summary>
            /// A single row ordered as mode, start, factor, pages rather than by number.
            /// </summary>
            internal static ParameterTreeDefinition treeDefinition { get; } = new("Temperature Activity")
            {
                { _03, _01, _02, _04},
            };

            public static List<Parameter> All => parser.DefinedElements;

            static TEMP_ACT() => parser = new(typeof(TEMP_ACT));

        }

        /// <summary>
        /// Two user-writable parameters for DeviceSubsystem.CAMERA_SENSOR: an EnDisable mode and an
        /// unsigned ID with 4. The broader camera settings are in CAMERA_CONTROL.
        /// </summary>
        [Subsystem(DeviceSubsystem.CAMERA_SENSOR)]
        [Category("Camera")]
        public static class CAMERA
        {
            static StaticPropertyParser<Parameter> parser;

            public static Parameter _01 { get; } = def(1, "Camera Mode").ValueEnum(1, ParaEnums.EnDisable).AccessUserWrite();
            public static Parameter _02 { get; } = def(2, "Camera ID").ValueUnsigned(4).AccessUserWrite();

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.CAMERA_SENSOR, parameter, name).AsParameterDefinition();

            internal static ParameterTreeDefinition treeDefinition { get; } = new("Camera")
            {
                { _01, _02 }
            };

            public static List<Parameter> All => parser.DefinedElements;

            static CAMERA() => parser = new(typeof(CAMERA));

        }

        /// <summary>
        /// Six parameters, numbered 1 to 6, under DeviceSubsystem.DROP_OFF.
        /// </summary>
        [Subsystem(DeviceSubsystem.DROP_OFF)]
        [Category("Drop Off")]
        public static class DROP_OFF
        {
            static StaticPropertyParser<Parameter> parser;

            /// <summary>
            /// The listen interval in s and the listen duration in ms both take 1, so the same
            /// leading argument carries values in different units.
            /// </summary>
            public static Parameter _01 { get; } = def(1, "Listen Intervall").ValueUnsigned(1, "s").AccessFactoryWrite();
            public static Parameter _02 { get; } = def(2, "Listen duration").ValueUnsigned(1, "ms").AccessFactoryWrite();
            /// <summary>
            /// The release time has a mode from ReleaseTimeMode plus two value entries, an absolute
            /// DateAndTime and a RelativeTime, both with 4. The tree keeps all three together under
            /// Release Time.
            /// </summary>
            public static Parameter _03_mode { get; } = def(3, "Release Time Mode").ValueEnum(1, ParaEnums.ReleaseTimeMode).AccessUserWrite();
            public static Parameter _04_AbsTime { get; } = def(4, "Absolute Release Time").Value<ParamType.DateAndTime>(4).AccessUserWrite();
            public static Parameter _05_RelTime { get; } = def(5, "Relative Release Time").Value<ParamType.RelativeTime>(4).AccessUserWrite();
            /// <summary>
            /// Radio Enabled is a plain unsigned value rather than an EnDisable enum.
            /// </summary>
            public static Parameter _06_UHFEn { get; } = def(6, "Radio Enabled").ValueUnsigned(1).AccessFactoryWrite();

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.DROP_OFF, parameter, name).AsParameterDefinition();

            internal static ParameterTreeDefinition treeDefinition { get; } = new("Drop Off")
            {
                { _01, _02, _06_UHFEn },
                { "Release Time", _03_mode, _04_AbsTime, _05_RelTime },
            };
            public static List<Parameter> All => parser.DefinedElements;

            static DROP_OFF() => parser = new(typeof(DROP_OFF));

        }

        /// <summary>
        /// Two parameters: a factory-write mode and a run-time data-sector count.
        /// </summary>
        [Subsystem(DeviceSubsystem.DOSIMETER)]
        [Category("Dosimeter")]
        public static class DOSIMETER
        {
            static StaticPropertyParser<Parameter> parser;

            public static Parameter _01 { get; } = def(1, "Dosimeter Mode").ValueEnum(1, ParaEnums.EnDisable).AccessFactoryWrite();
            public static Parameter _02 { get; } = def(2, "Dosimeter Data Sectors").ValueUnsigned(4, "sectors").AccessRunTime();

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.DOSIMETER, parameter, name).AsParameterDefinition();

            internal static ParameterTreeDefinition treeDefinition { get; } = new("Dosimeter")
            {
                { _01, _02 },
            };
            public static List<Parameter> All => parser.DefinedElements;

            static DOSIMETER() => parser = new(typeof(DOSIMETER));

        }

        /// <summary>
        /// The only class here without a Category attribute. Its numbers fall into clusters: 1 to
        /// 23, 32 to 39, 64 to 82, and 96 to 110, with no entries in between.
        /// </summary>
        [Subsystem(DeviceSubsystem.CAMERA_CONTROL)]
        public static class CAMERA_CONTROL
        {
            static StaticPropertyParser<Parameter> parser;

            public static Parameter _01 { get; } = def(1, "Image Stabilization").ValueEnum(1, ParaEnums.OnOff).AccessFactoryWrite().Description("Image Stablisation Enable");
            /// <summary>
            /// Protune settings come in a video block and a photo block: enable at 2 with settings
            /// 3 to 9, and enable at 10 with settings 11 to 15. The photo block reuses the video
            /// value sets, so display names such as White Balance repeat; only the number and the
            /// description tell these entries apart.
            /// </summary>
            public static Parameter _02 { get; } = def(2, "Protune Video").ValueEnum(1, ParaEnums.OnOff).AccessFactoryWrite().Description("Video Protune Enable");
            public static Parameter _03 { get; } = def(3, "White Balance").ValueEnum(1, ParaEnums.WhiteBalance).AccessFactoryWrite().Description("Video Protune: White Balance");
            public static Parameter _04 { get; } = def(4, "Color").ValueEnum(1, ParaEnums.CameraColor).AccessFactoryWrite().Description("Video Protune: Color");
            public static Parameter _05 { get; } = def(5, "ISO Limit").ValueEnum(1, ParaEnums.ISOLimit).AccessFactoryWrite().Description("Video Protune: ISO Limit");
            public static Parameter _06 { get; } = def(6, "Sharpness").ValueEnum(1, ParaEnums.HighMediumLow).AccessFactoryWrite().Description("Video Protune: Sharpness");
            public static Parameter _07 { get; } = def(7, "EV Compensation").ValueEnum(1, ParaEnums.EVCompensation).AccessFactoryWrite().Description("Video Protune: EV Compensation");
            public static Parameter _08 { get; } = def(8, "Exposure Time").ValueEnum(1, ParaEnums.ExposureTime).AccessFactoryWrite().Description("Video Protune: Exposure Time");
            public static Parameter _09 { get; } = def(9, "ISO Mode").ValueEnum(1, ParaEnums.ISOMode).AccessFactoryWrite().Description("Video Protune: ISO Mode");
            public static Parameter _0A { get; } = def(10, "Protune Photo").ValueEnum(1, ParaEnums.OnOff).AccessFactoryWrite().Description("Photo Protune: Enable");
            public static Parameter _0B { get; } = def(11, "White Balance").ValueEnum(1, ParaEnums.WhiteBalance).AccessFactoryWrite().Description("Photo Protune: White Balance");
            public static Parameter _0C { get; } = def(12, "Color").ValueEnum(1, ParaEnums.CameraColor).AccessFactoryWrite().Description("Photo Protune: Color");
            public static Parameter _0D { get; } = def(13, "ISO Limit").ValueEnum(1, ParaEnums.ISOLimit).AccessFactoryWrite().Description("Photo Protune: ISO Limit");
            public static Parameter _0E { get; } = def(14, "Sharpness").ValueEnum(1, ParaEnums.HighMediumLow).AccessFactoryWrite().Description("Photo Protune: Sharpness");
            public static Parameter _0F { get; } = def(15, "EV Compensation").ValueEnum(1, ParaEnums.EVCompensation).AccessFactoryWrite().Description("Photo Protune: EV Compensation");
            /// <summary>
            /// The video and photo counts are the only entries in the file with AccessUserRunTime.
            /// The timestamp count beside them uses plain AccessRunTime.
            /// </summary>
            public static Parameter _10 { get; } = def(16, "Video Count").ValueUnsigned(4).AccessUserRunTime().Description("Status: Number recorded videos");
            public static Parameter _11 { get; } = def(17, "Photo Count").ValueUnsigned(4).AccessUserRunTime().Description("Status: Number recorded photos");
            public static Parameter _12 { get; } = def(18, "Timestamp Count").ValueUnsigned(2).AccessRunTime().Description("Status: Number recorded videos");
            /// <summary>
            /// Versions vary in leading argument: 5 for the camera firmware here, 10 for the Wifi
            /// module at 37, and 2 for the hardware and firmware at 66 and 67.
            /// </summary>
            public static Parameter _13 { get; } = def(19, "Camera Firmware").Value<ParamType.Version>(5).AccessFactoryWrite().Description("Camera Firmware Version");
            public static Parameter _14 { get; } = def(20, "Video Mode").ValueEnum(1, ParaEnums.VideoMode).AccessFactoryWrite().Description("Video Region Standard");
            public static Parameter _15 { get; } = def(21, "Orientation").ValueEnum(1, ParaEnums.VideoOrientation).AccessFactoryWrite().Description("Camera Video Orientation");
            public static Parameter _16 { get; } = def(22, "Current Video Mode").ValueUnsigned(1).AccessFactoryWrite().Description("Camera‘s currently applied video mode");
            public static Parameter _17 { get; } = def(23, "Current Photo Mode").ValueUnsigned(1).AccessFactoryWrite().Description("Camera‘s currently applied photo mode");
            /// <summary>
            /// The SignalStrength entry at 33 takes 4 and unit dBm, whereas UHF_COMMUNICATION's Tx
            /// power entries use the same kind with 1 and no unit.
            /// </summary>
            public static Parameter _20 { get; } = def(32, "UHF Rx Frequency").Value<ParamType.Frequency>(4, "MHz").AccessFactoryWrite();
            public static Parameter _21 { get; } = def(33, "UHF Tx Power").Value<ParamType.SignalStrength>(4, "dBm").AccessFactoryWrite();
            public static Parameter _22 { get; } = def(34, "Wifi SSID").Value<ParamType.Text>(16).AccessFactoryWrite().Description("Camera‘s Wifi SSID");
            public static Parameter _23 { get; } = def(35, "Wifi Password").Value<ParamType.Text>(16).AccessFactoryWrite().Description("Camera‘s Wifi password");
            /// <summary>
            /// Memory figures are in MByte. Free, total and used memory at 36, 64 and 65 all take
            /// 4.
            /// </summary>
            public static Parameter _24 { get; } = def(36, "Free Memory").ValueUnsigned(4, "MByte").AccessRunTime().Description("Status: SD-Card free space");
            public static Parameter _25 { get; } = def(37, "Wifi Firmware").Value<ParamType.Version>(10).AccessRunTime().Description("Wifi Modul firmware version");
            public static Parameter _26 { get; } = def(38, "Busy Test Time").Value<ParamType.DateAndTime>(4).AccessRunTime().Description("Time of last busy-signal-test");
            public static Parameter _27 { get; } = def(39, "Busy Test Result").ValueEnum(1, ParaEnums.Result).AccessRunTime().Description("Result of last busy-signal-test");
            public static Parameter _40 { get; } = def(64, "Total Memory").ValueUnsigned(4, "MByte").AccessRunTime().Description("Status: SD-Card total space");
            public static Parameter _41 { get; } = def(65, "Used Memory").ValueUnsigned(4, "MByte").AccessRunTime().Description("Status: SD-Card used space");
            public static Parameter _42 { get; } = def(66, "Hardware Version").Value<ParamType.Version>(2).AccessRunTime().Description("Status: Camera hardware version");
            public static Parameter _43 { get; } = def(67, "Firmware Version").Value<ParamType.Version>(2).AccessRunTime().Description("Status: Camera Firmware version");
            public static Parameter _44 { get; } = def(68, "Video Stamp Enable").ValueEnum(1, ParaEnums.OnOff).AccessUserWrite().Description("Video timestamp enable");
            public static Parameter _45 { get; } = def(69, "Photo Stamp Enable").ValueEnum(1, ParaEnums.OnOff).AccessUserWrite().Description("Photo timestamp enable");
            public static Parameter _46 { get; } = def(70, "TimeStamp Count").ValueUnsigned(2).AccessRunTime().Description("Status: Number Timestamps");
            public static Parameter _47 { get; } = def(71, "Microphone Volume").ValueEnum(1, ParaEnums.MicrophoneVolume).AccessRunTime().Description("Microphone Volume");
            /// <summary>
            /// Sharpness, White Balance, EV Compensation and ISO Limit at 72, 73, 74 and 77 use
            /// their Runcam value sets, which are separate from the Protune sets used at 3 to 15.
            /// The enum behind a setting therefore depends on the block it belongs to.
            /// </summary>
            public static Parameter _48 { get; } = def(72, "Sharpness").ValueEnum(1, ParaEnums.SharpnessRuncam).AccessFactoryWrite().Description("Camera Sharpness, Runcam");
            public static Parameter _49 { get; } = def(73, "White Balance").ValueEnum(1, ParaEnums.WhiteBalanceRuncam).AccessFactoryWrite().Description("White Balance, Runcam");
            public static Parameter _4A { get; } = def(74, "EV Compensation").ValueEnum(1, ParaEnums.EVCompensationRuncam).AccessFactoryWrite();
            public static Parameter _4B { get; } = def(75, "Scene Mode").ValueEnum(1, ParaEnums.SceneMode).AccessFactoryWrite();
            public static Parameter _4C { get; } = def(76, "Effect Mode").ValueEnum(1, ParaEnums.EffectMode).AccessFactoryWrite();
            public static Parameter _4D { get; } = def(77, "ISO Limit").ValueEnum(1, ParaEnums.ISOLimitRuncam).AccessFactoryWrite();
            public static Parameter _4E { get; } = def(78, "Metering").ValueEnum(1, ParaEnums.Metering).AccessFactoryWrite();
            public static Parameter _4F { get; } = def(79, "Date Format").ValueEnum(1, ParaEnums.CameraDateFormat).AccessFactoryWrite();
            public static Parameter _50 { get; } = def(80, "Video Looping").ValueEnum(1, ParaEnums.OnOff).AccessFactoryWrite();
            public static Parameter _51 { get; } = def(81, "TV Mode").ValueEnum(1, ParaEnums.VideoMode).AccessFactoryWrite();
            public static Parameter _52 { get; } = def(82, "Auto Low Light").ValueEnum(1, ParaEnums.OnOff).AccessFactoryWrite();
            public static Parameter _60 { get; } = def(96, "Wide Dynamic Range").ValueEnum(1, ParaEnums.EnDisable).AccessUserWrite();
            public static Parameter _61 { get; } = def(97, "Image Flip").ValueEnum(1, ParaEnums.EnDisable).AccessFactoryWrite().Description("Image Flip");
            /// <summary>
            /// The named valueRange argument bounds the value. It is (0, 9) here and on Saturation,
            /// Exposure, Shutter and Camera Sharpness, and (0, 5) on the white balance at 104. Most
            /// entries in this file pass no range at all.
            /// </summary>
            public static Parameter _62 { get; } = def(98, "Contrast").ValueUnsigned(1, valueRange: (0, 9)).AccessFactoryWrite().Description("Contrast, 0-9(max)");
            public static Parameter _63 { get; } = def(99, "Saturation").ValueUnsigned(1, valueRange: (0, 9)).AccessFactoryWrite().Description("Saturation, 0-9(max)");
            public static Parameter _64 { get; } = def(100, "Exposure").ValueUnsigned(1, valueRange: (0, 9)).AccessFactoryWrite().Description("Exposure, 0-9(max)");
            public static Parameter _65 { get; } = def(101, "Shutter").ValueUnsigned(1, valueRange: (0, 9)).AccessFactoryWrite().Description("Shutter, 0-9(max)");
            public static Parameter _66 { get; } = def(102, "Auto Recording").ValueEnum(1, ParaEnums.OnOff).AccessFactoryWrite().Description("Auto Recording, On-Off");
            public static Parameter _67 { get; } = def(103, "Camera Sharpness").ValueUnsigned(1, valueRange: (0, 9)).AccessFactoryWrite();
            public static Parameter _68 { get; } = def(104, "Camera White Balacne").ValueUnsigned(1, valueRange: (0, 5)).AccessFactoryWrite();
            public static Parameter _69 { get; } = def(105, "Camera ISO").ValueEnum(1, ParaEnums.OnOff).AccessFactoryWrite();
            public static Parameter _6A { get; } = def(106, "Video Stamp").ValueEnum(1, ParaEnums.VideoStamp).AccessFactoryWrite();
            public static Parameter _6B { get; } = def(107, "Data Blocks Count").ValueUnsigned(2, "blocks").AccessRunTime();
            public static Parameter _6C_DataPagesCnt { get; } = def(108, "Data Pages Count").ValueUnsigned(2, "pages").AccessRunTime();
            public static Parameter _6D { get; } = def(109, "SD Card Capacity").ValueUnsigned(4, "sectors").AccessRunTime();
            public static Parameter _6E { get; } = def(110, "Camera Video Quality").ValueEnum(1, ParaEnums.HighMediumLow).AccessFactoryWrite();

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.CAMERA_CONTROL, parameter, name).AsParameterDefinition();

            /// <summary>
            /// Rows repeat first strings to build groups such as Settings, Status and Protune. The
            /// Communication row passes Array.Empty&lt;Parameter&gt;(), giving that path an entry
            /// with no parameters of its own; its UHF and Wifi rows follow. Some instances appear
            /// twice: _49 and _62 to _65 in both Settings and Image Settings, and _6B in Status ›
            /// Memory and Capacity.
            /// </summary>
            internal static ParameterTreeDefinition tree { get; } = new("Camera Control")
            {
                { _16, _17},
                { "Settings", _14, _51, _15, _01, _26, _27, _49, _4A, _4B, _4C, _4E, _4F, _50, _52, _60, _61, _62, _63, _64, _65, _66, _67, _68, _69 },
                { "Settings", "Timestamp", _6A, _44, _45 },
                { "Settings", _47 },

                { "Status", _10, _11, _12, _46 },
                { "Status", "Memory", _41, _24, _40, _6B },
                { "Status", "Firmware", _13, _42, _43 },

                { "Protune", _02, _0A },
                { "Protune", "Video", _03, _04, _05, _06, _07, _08, _09 },
                { "Protune", "Photo", _0B, _0C, _0D, _0E, _0F },

                { "Communication", Array.Empty<Parameter>( )},
                { "Communication", "UHF", _20, _21 },
                { "Communication", "Wifi", _22, _23, _25 },

                { "Image Settings", _48, _49, _4D, _62, _63, _64, _65 },

                { "Capacity", _6B, _6C_DataPagesCnt, _6D }
            };
            public static List<Parameter> All => parser.DefinedElements;

            static CAMERA_CONTROL() => parser = new(typeof(CAMERA_CONTROL));
        }

        /// <summary>
        /// Fifteen parameters, numbered 1 to 15. Six of them carry a valueRange, which elsewhere
        /// only CAMERA_CONTROL uses.
        /// </summary>
        [Subsystem(DeviceSubsystem.NBIoT)]
        [Category("NBIoT")]
        public static class NBIoT
        {
            static StaticPropertyParser<Parameter> parser;

            /// <summary>
            /// Range (0, 18) on a 1-unit value, read together with the description of the amount of
            /// fixes.
            /// </summary>
            public static Parameter _01 { get; } = def(1, "NBIoT Mode").ValueUnsigned(1, valueRange: (0, 18)).AccessUserWrite().Description("NBIoT Mode, set Amount of fixes");
            public static Parameter _02 { get; } = def(2, "NBIoT Type").ValueEnum(1, ParaEnums.NBIoTMode).AccessUserWrite().Description("IoT Type");
            /// <summary>
            /// The upper bound 65535 is 2^16 − 1, the largest unsigned value of two bytes,
            /// alongside the leading argument 2.
            /// </summary>
            public static Parameter _03 { get; } = def(3, "CoAP Server Port").ValueUnsigned(2, valueRange: (0, 65535)).AccessFactoryWrite().Description("CoAP Server Port Number");
            /// <summary>
            /// The IP kind, with 4, is used only here.
            /// </summary>
            public static Parameter _04 { get; } = def(4, "CoAP Server IP").Value<ParamType.IP>(4).AccessFactoryWrite().Description("CoAP Server IP Address");
            /// <summary>
            /// The band settings are split across three entries per radio type, by band number:
            /// 1–32, 33–64 and 65–95 for NBIoT at 5 to 7, and the same slices for LTE-M at 8 to 10.
            /// All are FreqBand with 4.
            /// </summary>
            public static Parameter _05 { get; } = def(5, "NBIoT Frequency Band [1-32]").Value<ParamType.FreqBand>(4).AccessFactoryWrite();
            public static Parameter _06 { get; } = def(6, "NBIoT Frequency Band [33-64]").Value<ParamType.FreqBand>(4).AccessFactoryWrite();
            public static Parameter _07 { get; } = def(7, "NBIoT Frequency Band [65-95]").Value<ParamType.FreqBand>(4).AccessFactoryWrite();
            public static Parameter _08 { get; } = def(8, "LTE-M Frequency Band [1-32]").Value<ParamType.FreqBand>(4).AccessFactoryWrite();
            public static Parameter _09 { get; } = def(9, "LTE-M Frequency Band [33-64]").Value<ParamType.FreqBand>(4).AccessFactoryWrite();
            public static Parameter _0A { get; } = def(10, "LTE-M Frequency Band [65-95]").Value<ParamType.FreqBand>(4).AccessFactoryWrite();
            /// <summary>
            /// Both timeouts accept 3 to 1_800 seconds. The underscore is only a C# digit
            /// separator, so the top is 1800 s, which is 30 minutes.
            /// </summary>
            public static Parameter _0B { get; } = def(11, "Timeout (with setup)").ValueUnsigned(2, "s", valueRange: (3, 1_800)).AccessFactoryWrite().Description("Registration Timeout with setup");
            public static Parameter _0C { get; } = def(12, "Timeout (no setup)").ValueUnsigned(2, "s", valueRange: (3, 1_800)).AccessFactoryWrite().Description("Registration Timeout no setup");
            /// <summary>
            /// Retries range from 0 to 30; the default of 3 named in the description falls inside
            /// that range.
            /// </summary>
            public static Parameter _0D { get; } = def(13, "Max. Registration Retries").ValueUnsigned(1, valueRange: (0, 30)).AccessFactoryWrite().Description("Max registration retries before setup (default: 3)");
            public static Parameter _0E { get; } = def(14, "Operators IP APN").Value<ParamType.Text>(32).AccessFactoryWrite().Description("Operators IP APN string");
            public static Parameter _0F { get; } = def(15, "SNR scan Level").ValueUnsigned(1, valueRange: (0, 2)).AccessFactoryWrite().Description("SNR-level for NBIOT scan only! (0:fastest - high signal level; 2:slowest - low signal level)");

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.NBIoT, parameter, name).AsParameterDefinition();

            /// <summary>
            /// Frequency Bands is used only as a first-level string, with NBIoT and LTE-M rows
            /// beneath it. The last row places the APN and the scan level at top level.
            /// </summary>
            internal static ParameterTreeDefinition treeDefinition { get; } = new("NBIoT")
            {
                { _01, _02 },
                { "Server", _03, _04 },
                { "Frequency Bands", "NBIoT", _05, _06, _07 },
                { "Frequency Bands", "LTE-M", _08, _09, _0A },
                { "Registration", _0B, _0C, _0D },
                { _0E, _0F }
            };
            public static List<Parameter> All => parser.DefinedElements;

            static NBIoT() => parser = new(typeof(NBIoT));
        }


        /// <summary>
        /// Holds one factory-write parameter, the recent firmware version, as Version with 4 rather
        /// than the 6 used by SYSTEM's firmware entries.
        /// </summary>
        [Subsystem(DeviceSubsystem.INTERNAL)]
        [Category("Dosimeter")]
        public static class INTERNAL
        {
            /// <summary>
            /// Unlike every other class, the parser here is typed on ParameterDefinition rather
            /// than Parameter, and All below returns List&lt;ParameterDefinition&gt; to match.
            /// </summary>
            static StaticPropertyParser<ParameterDefinition> parser;

            public static Parameter _01 { get; } = def(1, "Recent Firmware Version").Value<ParamType.Version>(4).AccessFactoryWrite();

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.INTERNAL, parameter, name).AsParameterDefinition();

            internal static ParameterTreeDefinition treeDefinition { get; } = new("Dosimeter")
            {
                { _01 },
            };
            public static List<ParameterDefinition> All => parser.DefinedElements;

            static INTERNAL() => parser = new(typeof(INTERNAL));

        }

        /// <summary>
        /// Ten parameters, numbered 1 to 10: factory-write logger settings and start time, plus
        /// run-time block counts for five data streams.
        /// </summary>
        [Subsystem(DeviceSubsystem.VERTEX_LOGGER)]
        [Category("Vertex Logger")]
        public static class VERTEX_LOGGER
        {
            static StaticPropertyParser<Parameter> parser;

            public static Parameter _01 { get; } = def(1, "Logger Mode").ValueEnum(1, ParaEnums.LoggerMode).AccessFactoryWrite();
            /// <summary>
            /// The LoggerSampleRate set serves both the acceleration rate at 2 and the magnetic
            /// rate at 4, so a change to that set affects both.
            /// </summary>
            public static Parameter _02 { get; } = def(2, "Acc Sample Rate").ValueEnum(1, ParaEnums.LoggerSampleRate).AccessFactoryWrite();
            public static Parameter _03 { get; } = def(3, "Acc Range Selection").ValueEnum(1, ParaEnums.AccLoggerRangeSelection).AccessFactoryWrite();
            public static Parameter _04 { get; } = def(4, "Magnetic Sample Rate").ValueEnum(1, ParaEnums.LoggerSampleRate).AccessFactoryWrite();
            /// <summary>
            /// The data-block counts from 5 to 9 all take 4 with unit Blocks and run-time access.
            /// </summary>
            public static Parameter _05 { get; } = def(5, "Acc Data Blocks").ValueUnsigned(4, "Blocks").AccessRunTime();
            public static Parameter _06 { get; } = def(6, "Magnetic Data Blocks").ValueUnsigned(4, "Blocks").AccessRunTime();
            public static Parameter _07 { get; } = def(7, "Pressure Data Blocks").ValueUnsigned(4, "Blocks").AccessRunTime();
            public static Parameter _08 { get; } = def(8, "Light Data Blocks").ValueUnsigned(4, "Blocks").AccessRunTime();
            public static Parameter _09 { get; } = def(9, "Temperature Data Blocks").ValueUnsigned(4, "Blocks").AccessRunTime();
            public static Parameter _0A { get; } = def(10, "Logger Start Time").Value<ParamType.DateAndTime>(4).AccessFactoryWrite();

            static ParameterDefinition def(int parameter, string name) => (DeviceSubsystem.VERTEX_LOGGER, parameter, name).AsParameterDefinition();

            /// <summary>
            /// Mode and start time sit at top level, while the settings and the data counts each
            /// have their own group.
            /// </summary>
            internal static ParameterTreeDefinition treeDefinition { get; } = new("Vertex Logger")
            {
                { _01, _0A },
                { "Settings", _02, _03, _04 },
                { "Data", _05, _06, _07, _08, _09 },
            };

            public static List<Parameter> All => parser.DefinedElements;

            /// <summary>
            /// Like the others, this constructor only builds the parser over its own Type, after
            /// every property and the tree above are set.
            /// </summary>
            static VERTEX_LOGGER() => parser = new(typeof(VERTEX_LOGGER));

        }

    }
}
