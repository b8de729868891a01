using System.Linq;
using NorleRo.Classes;

namespace IxdaVel.Types
{
    /// <summary>
    /// Definition of known protobuf messages from firmware
    /// This enum also makes up the message ID or packet ID which follows microcontroller protocol.
    /// </summary>
    /// <remarks>
    /// Message IDs defined in this enum must correspond to packet IDs defined in the firmware.
    /// </remarks>
    public enum VASDataType
    {
        /// <summary>
        /// Values are wire packet IDs, so each one must stay unique and match the firmware;
        /// declaration order has no meaning.
        /// </summary>
        GPS = 0x0001,
        Mortality = 0x0002,
        ACC = 0x0003,
        Activity = 0x0004,
        /// <summary>
        /// Proximity is 0x0008 although it is declared before VIT, Separation and MIT, which take
        /// 0x0005 to 0x0007.
        /// </summary>
        Proximity = 0x0008,

        /// <summary>
        /// Responsible for toggling the VIT on and off.
        /// </summary>
        VIT = 0x0007,

        /// <summary>
        /// What this was used for, is no longer known.
        /// </summary>
        Separation = 0x0005,

        /// <summary>
        /// Is a count of the number of MIT events following a VIT (?) event.
        /// </summary>
        MIT = 0x0006,
        Misc = 0x0009,
        CSQ = 0x000A,
        DebugLog = 0x000B,
        MAG = 0x000C,
        /// <summary>
        /// The IDs jump from 0x000C to 0x0010.
        /// </summary>
        DropOff = 0x0010,
        ExternalSensor = 0x0011,
        Temperature = 0x0012,
        /// <summary>
        /// Flash page IDs set the top bit, which keeps them clear of the sensor data IDs below.
        /// </summary>
        MCUPage = 0x8000,
        SDCardPage = 0x8001,

        /// <summary>
        /// Collar log
        /// </summary>
        CollarLog = 0xAA13,
        /// <summary>
        /// Data base download; no firmware packet ID is known for it, so it takes a solution-only
        /// value below NULL.
        /// </summary>
        [SolutionOnly]
        DATABASE = 0xFFFE,
        /// <summary>
        /// Air measurement version, filled in by the application for devices whose firmware
        /// cannot report it; no firmware packet ID is known for it, so it takes a solution-only value.
        /// </summary>
        [SolutionOnly]
        AirMeasurementVersion = 0xFFFD,
        /// <summary>
        /// 0xFFFF is the largest 16-bit ID; marked SolutionOnly.
        /// </summary>
        /// <summary>
        /// Types the application names and no firmware packet ID is known for: the device-info page, text data, the
        /// camera's functionality-test result pages, and the event and stimulation logs that a
        /// backup skips; they take solution-only values.
        /// </summary>
        [SolutionOnly]
        DEVICE = 0xFFF1,
        [SolutionOnly]
        StimLog = 0xFFF2,
        [SolutionOnly]
        EventLog = 0xFFF3,
        [SolutionOnly]
        FunctionalityTestResult = 0xFFF4,
        [SolutionOnly]
        String = 0xFFF5,
        /// <summary>
        /// Count types of the terminal's collar info packet (new data since the last download) and
        /// its fixed advertise entry; no firmware packet ID is known for them, so they take
        /// solution-only values below AirMeasurementVersion.
        /// </summary>
        [SolutionOnly]
        GPSDelta = 0xFFF6,
        [SolutionOnly]
        ActDelta = 0xFFF7,
        [SolutionOnly]
        VitalsDelta = 0xFFF8,
        [SolutionOnly]
        MitalsDelta = 0xFFF9,
        [SolutionOnly]
        SepDelta = 0xFFFA,
        [SolutionOnly]
        CSqDelta = 0xFFFB,
        [SolutionOnly]
        Advertise = 0xFFFC,
        [SolutionOnly]
        NULL = 0xFFFF
    };

    /// <summary>
    /// Not stored in file directly, because scheduling type can be determined from schedule data.
    /// </summary>
    public enum VASScheduleType
    {
        /// <summary>
        /// GPS schedule
        /// </summary>
        GPS,
        /// <summary>
        /// Communication schedule
        /// </summary>
        Communication,
        /// <summary>
        /// VFence schedule
        /// </summary>
        VirtualFenceSchedule,
        /// <summary>
        /// Schedule for which period of the day the Activity sensor data are logged
        /// </summary>
        Activity,

        Proximity,

        ExtSensors,

        VHF,

        Camera,

        VirtualFencePolygon,

        /// <summary>
        /// GPS schedule of the satellite link; laid out as the GPS schedule
        /// </summary>
        SatelliteGPS
    };

    public enum AccessLevel
    {
        User,
        Factory
    }

    public enum DeviceStatus
    {
        /// <summary>
        /// If the connection is in progress
        /// </summary>
        Connecting,
        /// <summary>
        /// If the connection is in progress
        /// </summary>
        Retry,
        /// <summary>
        /// If the connection succeeded.
        /// </summary>
        Connected,
        /// <summary>
        /// If the communication has completed somehow.
        /// </summary>
        Disconnected,
        /// <summary>
        /// If the connection failed due to and error
        /// </summary>
        ConnectionFailure,
        /// <summary>
        /// If the device is taken by a running operation (e.g. a firmware update).
        /// </summary>
        Busy,
        /// <summary>
        /// If the device is being reset (e.g. into its bootloader).
        /// </summary>
        Reset
    }
}

namespace IxdaVel.EnumTypes
{
    /// <summary>
    /// Each member's value is the rate in bits per second, so a cast to int gives the number to
    /// pass to the port.
    /// </summary>
    public enum BaudRate
    {
        Baud_115200 = 115200,
        Baud_750000 = 750000
    }
}
