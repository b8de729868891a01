/*
 * Holds the parameter catalogue in source. Subsystems and categories are object lists, and
 * parameters are one JSON array in a string. Generated is built once, by its static initializer,
 * and LoadCachedDTOs returns that same instance, so every caller shares it. Each JSON entry points
 * to its subsystem and category through the id strings of those two lists. Renaming an id in one
 * place but not the other leaves entries whose subsystemId or categoryId matches no listed item.
 */
namespace LanmeDex.Models.PriroroModels
{
    /// <summary>
    /// The generated part of PriroroDtos (the parameter definitions downloaded from Priroro and
    /// compiled into the source by ParseAPIResult) is not part of the code base. This form holds only
    /// the parameters the programs name: the ParameterTable members their code reads and the codes
    /// of the sample dumps in 009 DeviceExampleTelemetry. Subsystem, code and name come from
    /// ParameterTable (id = group * 256 + code), the length from the sample dumps (else from
    /// ParameterDefinitions), the type from the serializer and enum each caller uses: a ParamType
    /// serializer name, UNSIGNED_INT for a plain number, ENUMERATION with its enumCoding. Each
    /// subsystem is one category; device types are not held.
    /// </summary>
    public partial class PriroroDtos
    {
        /// <summary>
        /// A raw string literal holding one JSON array. Being a const, it is fixed at compile time
        /// and readable from any static initializer, whatever the field order. Each id is the
        /// subsystem id, an underscore and the identifier as two hex digits: SYSTEM_0A has
        /// identifier 10, and CAMERA_CONTROL_6C has 108. Identifiers repeat across subsystems (3
        /// appears under SYSTEM, GPS and DROP_OFF), so only the subsystem and identifier together
        /// single out a parameter. Entries are sorted by subsystem identifier, then by identifier.
        /// The keys write, unit, visibility and enumCoding appear on some entries only, and
        /// enumCoding only with ENUMERATION.
        /// </summary>
        private const string PARAMETER_DTO = """
        [
        {"id":"SYSTEM_01","name":"Production Number","identifier":1,"length":4,"parameterType":"UNSIGNED_INT","write":true,"subsystemId":"SYSTEM","categoryId":"SYSTEM","value":""},
        {"id":"SYSTEM_02","name":"Production Date","identifier":2,"length":3,"parameterType":"DateOnly","write":true,"subsystemId":"SYSTEM","categoryId":"SYSTEM","value":""},
        {"id":"SYSTEM_03","name":"PCB Type","identifier":3,"length":4,"parameterType":"PCB","subsystemId":"SYSTEM","categoryId":"SYSTEM","value":""},
        {"id":"SYSTEM_04","name":"Device ID","identifier":4,"length":4,"parameterType":"UNSIGNED_INT","write":true,"subsystemId":"SYSTEM","categoryId":"SYSTEM","value":""},
        {"id":"SYSTEM_05","name":"Device Time","identifier":5,"length":4,"parameterType":"DateAndTime","write":true,"visibility":"GUEST","isAvailableAsUserParameter":true,"subsystemId":"SYSTEM","categoryId":"SYSTEM","value":""},
        {"id":"SYSTEM_07","name":"Bootloader Version","identifier":7,"length":6,"parameterType":"Version","subsystemId":"SYSTEM","categoryId":"SYSTEM","value":""},
        {"id":"SYSTEM_08","name":"Firmware Version","identifier":8,"length":6,"parameterType":"Version","subsystemId":"SYSTEM","categoryId":"SYSTEM","value":""},
        {"id":"SYSTEM_0A","name":"Temperature","identifier":10,"length":1,"parameterType":"Temperature","subsystemId":"SYSTEM","categoryId":"SYSTEM","value":""},
        {"id":"SYSTEM_0B","name":"Firmware Description","identifier":11,"length":8,"parameterType":"Text","subsystemId":"SYSTEM","categoryId":"SYSTEM","value":""},
        {"id":"SYSTEM_0C","name":"Bootloader Description","identifier":12,"length":8,"parameterType":"Text","subsystemId":"SYSTEM","categoryId":"SYSTEM","value":""},
        {"id":"SYSTEM_10","name":"Visibility Flags","identifier":16,"length":4,"parameterType":"Bit8array","write":true,"subsystemId":"SYSTEM","categoryId":"SYSTEM","value":""},
        {"id":"SYSTEM_35","name":"Debug Log","identifier":53,"length":4,"parameterType":"UNSIGNED_INT","unit":"sectors","subsystemId":"SYSTEM","categoryId":"SYSTEM","value":""},
        {"id":"GPS_03","name":"GPS","identifier":3,"length":4,"parameterType":"UNSIGNED_INT","subsystemId":"GPS","categoryId":"GPS","value":""},
        {"id":"UHF_COMMUNICATION_01","name":"Transmit Frequency","identifier":1,"length":4,"parameterType":"Frequency","write":true,"subsystemId":"UHF_COMMUNICATION","categoryId":"UHF_COMMUNICATION","value":""},
        {"id":"UHF_COMMUNICATION_02","name":"Receive Frequency","identifier":2,"length":4,"parameterType":"Frequency","write":true,"subsystemId":"UHF_COMMUNICATION","categoryId":"UHF_COMMUNICATION","value":""},
        {"id":"UHF_COMMUNICATION_03","name":"Transmit Power","identifier":3,"length":1,"parameterType":"SignalStrength","write":true,"subsystemId":"UHF_COMMUNICATION","categoryId":"UHF_COMMUNICATION","value":""},
        {"id":"UHF_COMMUNICATION_04","name":"Tx PLL Range","identifier":4,"length":1,"parameterType":"UNSIGNED_INT","subsystemId":"UHF_COMMUNICATION","categoryId":"UHF_COMMUNICATION","value":""},
        {"id":"UHF_COMMUNICATION_05","name":"Rx PLL Range","identifier":5,"length":1,"parameterType":"UNSIGNED_INT","subsystemId":"UHF_COMMUNICATION","categoryId":"UHF_COMMUNICATION","value":""},
        {"id":"UHF_COMMUNICATION_09","name":"Power Amplifier Level","identifier":9,"length":2,"parameterType":"UNSIGNED_INT","unit":"mV","write":true,"subsystemId":"UHF_COMMUNICATION","categoryId":"UHF_COMMUNICATION","value":""},
        {"id":"GLOBALSTAR_07","name":"Globalstar CSQ","identifier":7,"length":4,"parameterType":"UNSIGNED_INT","unit":"pages","subsystemId":"GLOBALSTAR","categoryId":"GLOBALSTAR","value":""},
        {"id":"MOR_HIB_ACT_15","name":"Acceleration","identifier":21,"length":4,"parameterType":"UNSIGNED_INT","unit":"blocks","subsystemId":"MOR_HIB_ACT","categoryId":"MOR_HIB_ACT","value":""},
        {"id":"MOR_HIB_ACT_18","name":"Sensor Range","identifier":24,"length":1,"parameterType":"UNSIGNED_INT","write":true,"visibility":"GUEST","isAvailableAsUserParameter":true,"subsystemId":"MOR_HIB_ACT","categoryId":"MOR_HIB_ACT","value":""},
        {"id":"MOR_HIB_ACT_20","name":"Mode","identifier":32,"length":1,"parameterType":"ENUMERATION","enumCoding":{"0":"Off","1":"On"},"write":true,"subsystemId":"MOR_HIB_ACT","categoryId":"MOR_HIB_ACT","value":""},
        {"id":"MOR_HIB_ACT_28","name":"Activity","identifier":40,"length":4,"parameterType":"UNSIGNED_INT","unit":"pages","subsystemId":"MOR_HIB_ACT","categoryId":"MOR_HIB_ACT","value":""},
        {"id":"IRIDIUM_03","name":"Iridium CSQ","identifier":3,"length":4,"parameterType":"UNSIGNED_INT","unit":"pages","subsystemId":"IRIDIUM","categoryId":"IRIDIUM","value":""},
        {"id":"UHF_RECEIVER_EXTERNAL_SENSOR_01","name":"Listen Frequency","identifier":1,"length":4,"parameterType":"Frequency","write":true,"subsystemId":"UHF_RECEIVER_EXTERNAL_SENSOR","categoryId":"UHF_RECEIVER_EXTERNAL_SENSOR","value":""},
        {"id":"UHF_RECEIVER_EXTERNAL_SENSOR_0A","name":"Proximity","identifier":10,"length":4,"parameterType":"UNSIGNED_INT","unit":"pages","subsystemId":"UHF_RECEIVER_EXTERNAL_SENSOR","categoryId":"UHF_RECEIVER_EXTERNAL_SENSOR","value":""},
        {"id":"UHF_RECEIVER_EXTERNAL_SENSOR_1E","name":"MIT Receiver","identifier":30,"length":4,"parameterType":"UNSIGNED_INT","unit":"sectors","subsystemId":"UHF_RECEIVER_EXTERNAL_SENSOR","categoryId":"UHF_RECEIVER_EXTERNAL_SENSOR","value":""},
        {"id":"UHF_RECEIVER_EXTERNAL_SENSOR_1F","name":"VIT Receiver","identifier":31,"length":4,"parameterType":"UNSIGNED_INT","unit":"sectors","subsystemId":"UHF_RECEIVER_EXTERNAL_SENSOR","categoryId":"UHF_RECEIVER_EXTERNAL_SENSOR","value":""},
        {"id":"UHF_RECEIVER_EXTERNAL_SENSOR_20","name":"Separation Receiver","identifier":32,"length":4,"parameterType":"UNSIGNED_INT","unit":"sectors","subsystemId":"UHF_RECEIVER_EXTERNAL_SENSOR","categoryId":"UHF_RECEIVER_EXTERNAL_SENSOR","value":""},
        {"id":"GSM_06","name":"GSM CSQ","identifier":6,"length":4,"parameterType":"UNSIGNED_INT","unit":"pages","subsystemId":"GSM","categoryId":"GSM","value":""},
        {"id":"TEMP_ACT_04","name":"Temp. Act. Data Count","identifier":4,"length":4,"parameterType":"UNSIGNED_INT","unit":"pages","subsystemId":"TEMP_ACT","categoryId":"TEMP_ACT","value":""},
        {"id":"DROP_OFF_01","name":"Listen Interval","identifier":1,"length":1,"parameterType":"UNSIGNED_INT","unit":"s","write":true,"subsystemId":"DROP_OFF","categoryId":"DROP_OFF","value":""},
        {"id":"DROP_OFF_02","name":"Listen Duration","identifier":2,"length":1,"parameterType":"UNSIGNED_INT","unit":"ms","write":true,"subsystemId":"DROP_OFF","categoryId":"DROP_OFF","value":""},
        {"id":"DROP_OFF_03","name":"Release Time Mode","identifier":3,"length":1,"parameterType":"ENUMERATION","enumCoding":{"0":"Off","1":"Absolute","2":"Relative"},"write":true,"visibility":"GUEST","isAvailableAsUserParameter":true,"subsystemId":"DROP_OFF","categoryId":"DROP_OFF","value":""},
        {"id":"DROP_OFF_04","name":"Absolute Release Time","identifier":4,"length":4,"parameterType":"DateAndTime","write":true,"visibility":"GUEST","isAvailableAsUserParameter":true,"subsystemId":"DROP_OFF","categoryId":"DROP_OFF","value":""},
        {"id":"DROP_OFF_05","name":"Relative Release Time","identifier":5,"length":4,"parameterType":"RelativeTime","write":true,"visibility":"GUEST","isAvailableAsUserParameter":true,"subsystemId":"DROP_OFF","categoryId":"DROP_OFF","value":""},
        {"id":"DROP_OFF_06","name":"Radio Firing","identifier":6,"length":1,"parameterType":"UNSIGNED_INT","write":true,"subsystemId":"DROP_OFF","categoryId":"DROP_OFF","value":""},
        {"id":"DOSIMETER_02","name":"Data Count","identifier":2,"length":4,"parameterType":"UNSIGNED_INT","unit":"sectors","subsystemId":"DOSIMETER","categoryId":"DOSIMETER","value":""},
        {"id":"CAMERA_CONTROL_20","name":"UHF RX Frequency","identifier":32,"length":4,"parameterType":"Frequency","write":true,"subsystemId":"CAMERA_CONTROL","categoryId":"CAMERA_CONTROL","value":""},
        {"id":"CAMERA_CONTROL_6C","name":"Data Pages Cnt.","identifier":108,"length":2,"parameterType":"UNSIGNED_INT","unit":"pages","subsystemId":"CAMERA_CONTROL","categoryId":"CAMERA_CONTROL","value":""},
        {"id":"NBIOT_14","name":"IoT CSQ","identifier":20,"length":4,"parameterType":"UNSIGNED_INT","unit":"pages","subsystemId":"NBIOT","categoryId":"NBIOT","value":""},
        {"id":"MAGNETOMETER_02","name":"Magnetometer","identifier":2,"length":4,"parameterType":"UNSIGNED_INT","unit":"blocks","subsystemId":"MAGNETOMETER","categoryId":"MAGNETOMETER","value":""}
        ]
        """;

        /// <summary>
        /// Subsystems and categories pair up one to one. Each category repeats its subsystem's id
        /// and name and takes the subsystem's identifier as its order, so categories sort the same
        /// way subsystems are numbered. Identifiers 4, 8, 9, 11, 14 and 15 are not used, so the
        /// numbering is not contiguous. A new subsystem needs a matching entry in both lists. In
        /// the shown JSON, every entry with GUEST visibility also sets isAvailableAsUserParameter
        /// and write to true.
        /// </summary>
        public static PriroroDtos Generated { get; } = new()
        {
            subsystemDtos =
            [
                new() { id = "SYSTEM", name = "System Parameters", identifier = 1 },
                new() { id = "GPS", name = "GPS", identifier = 2 },
                new() { id = "UHF_COMMUNICATION", name = "UHF Communication", identifier = 3 },
                new() { id = "GLOBALSTAR", name = "Globalstar", identifier = 5 },
                new() { id = "MOR_HIB_ACT", name = "Mortality/Hibernation/Activity", identifier = 6 },
                new() { id = "IRIDIUM", name = "Iridium", identifier = 7 },
                new() { id = "UHF_RECEIVER_EXTERNAL_SENSOR", name = "UHF Receiver External Sensor", identifier = 10 },
                new() { id = "GSM", name = "GSM", identifier = 12 },
                new() { id = "TEMP_ACT", name = "Temperature Activity", identifier = 13 },
                new() { id = "DROP_OFF", name = "Drop Off", identifier = 16 },
                new() { id = "DOSIMETER", name = "Dosimeter", identifier = 17 },
                new() { id = "CAMERA_CONTROL", name = "Camera Control", identifier = 18 },
                new() { id = "NBIOT", name = "NBIoT", identifier = 19 },
                new() { id = "MAGNETOMETER", name = "Magnetometer", identifier = 20 },
            ],
            parameterCategoryDtos =
            [
                new() { id = "SYSTEM", name = "System Parameters", order = 1 },
                new() { id = "GPS", name = "GPS", order = 2 },
                new() { id = "UHF_COMMUNICATION", name = "UHF Communication", order = 3 },
                new() { id = "GLOBALSTAR", name = "Globalstar", order = 5 },
                new() { id = "MOR_HIB_ACT", name = "Mortality/Hibernation/Activity", order = 6 },
                new() { id = "IRIDIUM", name = "Iridium", order = 7 },
                new() { id = "UHF_RECEIVER_EXTERNAL_SENSOR", name = "UHF Receiver External Sensor", order = 10 },
                new() { id = "GSM", name = "GSM", order = 12 },
                new() { id = "TEMP_ACT", name = "Temperature Activity", order = 13 },
                new() { id = "DROP_OFF", name = "Drop Off", order = 16 },
                new() { id = "DOSIMETER", name = "Dosimeter", order = 17 },
                new() { id = "CAMERA_CONTROL", name = "Camera Control", order = 18 },
                new() { id = "NBIOT", name = "NBIoT", order = 19 },
                new() { id = "MAGNETOMETER", name = "Magnetometer", order = 20 },
            ],
            parameterDtos = LoadParameterDtos(),
        };

        /// <summary>
        /// Returns the Generated instance itself, not a copy, so any change made to it through one
        /// caller is seen by every later caller.
        /// </summary>
        public static PriroroDtos LoadCachedDTOs() => Generated;
    }
}
