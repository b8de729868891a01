/*
 * Declares the serialization rules for each VASDataType. Each static DataMap property pairs a data
 * type with its implementing class and, optionally, a batcher, and the attributes on the property
 * limit which devices the rule applies to. The nested classes only group rules for reading, since
 * the mapper keys rules by DataType alone. VITData, for example, serves both Temperature and VIT.
 */
using LanmeDex.DataSerializers;
using IxdaVel.Types;
using LanmeDex.Qualifiers;
using static LanmeDex.Qualifiers.CategoryQualifiers;
using LanmeDex.Data;

namespace LanmeDex.DeviceConfiguration
{
    public static class DataRules
    {
        /// <summary>
        /// Builds an unqualified DataMap. The qualifiers are not set here;
        /// DeviceDataMapper.GetDefined adds them later from the attributes on the property that
        /// holds the result.
        /// </summary>
        static DataMap IsImplementedWith<TData>(VASDataType type, DataBatcher batcher = null)
        {
            return new DataMap() { DataType = type, Implementation = typeof(TData), DataBatcher = batcher };
        }    

        /// <summary>
        /// Built once when DataRules is initialized. It reflects over the static DataMap properties
        /// of DataRules and its nested classes, so any rule added there is picked up without
        /// registering it here.
        /// </summary>
        public static DeviceDataMapper Mapping { get; } = new DeviceDataMapper(typeof(DataRules));

        /// <summary>
        /// All device qualified mapping rules.
        /// </summary>
        public static class Mortality
        {
            /// <summary>
            /// The two Mortality rules name different device qualifiers, and GetDataType must find
            /// exactly one of them qualified for a device.
            /// </summary>
            [Vertex(NorleRo.Types.DRANOVEXDevCat.SimpleProx)]
            [Vertex(NorleRo.Types.DRANOVEXDevCat.GPS_SIM)]
            [DeviceAttribute(CommonQualifier.SurveyV7)]
            public static DataMap MoritalityVertex { get; } = IsImplementedWith<MortilityData>(VASDataType.Mortality);

            [LanmeDex.Qualifiers.DeviceType(
                NorleRo.Types.DRANOVEXDeviceType.HY_COLLAR_3,
                NorleRo.Types.DRANOVEXDeviceType.HY_COLLAR_PLUS,
                NorleRo.Types.DRANOVEXDeviceType.HY_COLLAR_PLUS_V3
            )]
            public static DataMap Moritality_8Byte { get; } = IsImplementedWith<MortilityData_8Byte>(VASDataType.Mortality);
        }

        public static class Proximity
        {
            /// <summary>
            /// Firmware majors 1 and 2 use the 2-byte ID layout, while the next rule covers major 3
            /// and above with the 3-byte layout.
            /// </summary>
            [Vertex(NorleRo.Types.DRANOVEXDevCat.SimpleProx)]
            [FirmwareMajor(1, 2)]
            public static DataMap Proximity_2Byte { get; } = IsImplementedWith<ProxData_2ByteID>(VASDataType.Proximity);


            [Vertex(NorleRo.Types.DRANOVEXDevCat.GPS_SIM_Prox)]
            [Vertex(NorleRo.Types.DRANOVEXDevCat.SimpleProx)]
            [FirmwareMajor(">=", 3)]
            public static DataMap Proximity_3Byte { get; } = IsImplementedWith<ProxData_3ByteID>(VASDataType.Proximity);
        }

        public static class Separation
        {
            /// <summary>
            /// Reuses the proximity record types for Separation, with the same firmware split as
            /// the Proximity rules.
            /// </summary>
            [Vertex(NorleRo.Types.DRANOVEXDevCat.SimpleProx)]
            [FirmwareMajor(1, 2)]
            public static DataMap Separation_2Byte { get; } = IsImplementedWith<ProxData_2ByteID>(VASDataType.Separation);


            [Vertex(NorleRo.Types.DRANOVEXDevCat.GPS_SIM_Prox)]
            [Vertex(NorleRo.Types.DRANOVEXDevCat.SimpleProx)]
            [FirmwareMajor(">=", 3)]
            public static DataMap Separation_3Byte { get; } = IsImplementedWith<ProxData_3ByteID>(VASDataType.Separation);


        }

        public static class GPS
        {
            [Vertex(NorleRo.Types.DRANOVEXDevCat.GPS_SIM)]
            public static DataMap GPS_RF { get; } = IsImplementedWith<GPSData>(VASDataType.GPS);

            [Vertex(NorleRo.Types.DRANOVEXDevCat.SimpleProx)]
            public static DataMap GPS_Activity { get; } = IsImplementedWith<GPSData_Activity>(VASDataType.GPS);
        }

        public static class Temperature
        {
            /// <summary>
            /// This is the only Temperature rule, so GetDataType returns it for any hardware
            /// without checking these attributes.
            /// </summary>
            [LanmeDex.Qualifiers.DeviceType(NorleRo.Types.DRANOVEXDeviceType.HY_COLLAR_3)]
            [LanmeDex.Qualifiers.PCBMajor(">=", 4)]
            public static DataMap VIT_TempActivity { get; } = IsImplementedWith<VITData>(VASDataType.Temperature);

        }


        public static class Other
        {
            /// <summary>
            /// Each of these data types has a single rule, so it is chosen for every device
            /// regardless of qualifiers.
            /// </summary>
            public static DataMap Activity { get; } = IsImplementedWith<ActivityData>(VASDataType.Activity);
            public static DataMap Acceleration { get; } = IsImplementedWith<AccData>(VASDataType.ACC);

            public static DataMap Magnetometer { get; } = IsImplementedWith<MagData>(VASDataType.MAG);
            public static DataMap MIT { get; } = IsImplementedWith<MITData>(VASDataType.MIT);

            /// <summary>
            /// Uses the same 5-byte, 260-length item batcher as CollarLog.FromCSQ.SerializeLite.
            /// </summary>
            [Vertex(NorleRo.Types.DRANOVEXDevCat.GPS_SIM)]
            [DeviceAttribute(CommonQualifier.SurveyV7)]
            public static DataMap CSQ_Lite { get; } = IsImplementedWith<CSQData>(VASDataType.CSQ, DataSerializers.DataBatchers.ItemBatcher(5, 260));

            /// <summary>
            /// Carries no attributes, so it can be the CSQ fallback when CSQ_Lite does not qualify,
            /// provided it counts as a default rule.
            /// </summary>
            public static DataMap CSQ { get; } = IsImplementedWith<CSQData>(VASDataType.CSQ);

            [Vertex(NorleRo.Types.DRANOVEXDevCat.SimpleProx)]
            public static DataMap VertexDebugLog { get; } = IsImplementedWith<DebugLogData>(VASDataType.DebugLog);


            public static DataMap VIT { get; } = IsImplementedWith<VITData>(VASDataType.VIT);


        }

        
    }
}
