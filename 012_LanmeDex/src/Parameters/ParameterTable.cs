/*
 * Gives named, typed access to Parameter objects held in ParameterLookup.IDLookup, a dictionary
 * keyed by integer ID. The outer static class holds one private accessor for that dictionary, and
 * each nested static class groups read-only properties for one section, whose keys all share a
 * high byte. Each property indexes the dictionary with a fixed key every time it is read. No state
 * is kept here and nothing has to be called first; a key missing from the dictionary fails only
 * when the property that uses it is read.
 */
using System.Collections.Generic;
using LanmeDex.Types;

namespace LanmeDex.Parameters
{
    /// <summary>
    /// Static and never instantiated; it holds only the shared accessor below and the section
    /// classes. Within a section, each key is the section number times 256 plus the hex code at the
    /// start of the property name. For example, SYSTEM is section 1, so _0D maps to 0x10D = 256 +
    /// 13 = 269. Keeping to that rule when adding a property lets anyone check the key against its
    /// name at a glance.
    /// </summary>
    public static class ParameterTable
    {
        /// <summary>
        /// Expression-bodied, so ParameterLookup.IDLookup is read again on every access rather than
        /// captured once; if that property later returns a different dictionary, every accessor
        /// here follows it. Typed as IReadOnlyDictionary, so nothing here can add or replace
        /// entries. Indexing with a key that is not present throws KeyNotFoundException, per the
        /// IReadOnlyDictionary indexer contract, at the moment the affected property is read.
        /// </summary>
        static IReadOnlyDictionary<int, Parameter> lookup => ParameterLookup.IDLookup;

        /// <summary>
        /// Section 1, keys 0x101 to 0x137 (257 to 311). Members are declared in no key order, so a
        /// member's position says nothing about its key; only the hex prefix does. Code 0x10F (271)
        /// has no member, so if the dictionary holds that key it has to be read from the dictionary
        /// directly.
        /// </summary>
        public static class SYSTEM
        {
            /// <summary>
            /// Get-only with no backing field, so reading this twice performs two dictionary
            /// lookups and returns whatever the dictionary holds for 269 at each moment.
            /// </summary>
            public static Parameter _0D_Remaining_Battery_Capacity => lookup[269];
            public static Parameter _13_Device_State => lookup[275];
            public static Parameter _11_Reset_Counter => lookup[273];
            public static Parameter _17_External_Reset_Count => lookup[279];
            public static Parameter _18_Power_On_Reset_Count => lookup[280];
            public static Parameter _12_Backup_Battery_Voltage => lookup[274];
            public static Parameter _16_Watchdog_Reset_Count => lookup[278];
            public static Parameter _1A_BOR_Reset_Count => lookup[282];
            public static Parameter _19_BOU_Reset_Count => lookup[281];
            public static Parameter _08_Firmware_Version => lookup[264];
            public static Parameter _01_Production_Number => lookup[257];
            public static Parameter _1D_EM4_Wakeup_Reset_Count => lookup[285];
            public static Parameter _1C_System_Reset_Count => lookup[284];
            public static Parameter _1E_EM4_Pin_Reset_Count => lookup[286];
            public static Parameter _1B_Lockup_Reset_Count => lookup[283];
            public static Parameter _05_Device_Time => lookup[261];
            public static Parameter _07_Bootloader_Version => lookup[263];
            public static Parameter _03_PCB_Type => lookup[259];
            public static Parameter _09_Main_Battery_Voltage => lookup[265];
            public static Parameter _21_BO_VDD_Reg_Count => lookup[289];
            public static Parameter _04_Device_ID => lookup[260];
            public static Parameter _14_Storage_Size => lookup[276];
            public static Parameter _23_BO_BODU_Count => lookup[291];
            public static Parameter _20_BO_Analog_1_Count => lookup[288];
            public static Parameter _24_BO_BODR_Count => lookup[292];
            public static Parameter _15_Magnet_Simulation => lookup[277];
            public static Parameter _25_Backup_Reset_Count => lookup[293];
            public static Parameter _1F_BO_Analog_0_Count => lookup[287];
            public static Parameter _27_Hard_Fault_IRQ_Count => lookup[295];
            public static Parameter _22_BO_BU_Vin_Count => lookup[290];
            public static Parameter _0A_Temperature => lookup[266];
            public static Parameter _0B_Firmware_Description => lookup[267];
            public static Parameter _29_Bus_Fault_IRQ_Count => lookup[297];
            public static Parameter _02_Production_Date => lookup[258];
            public static Parameter _0C_Bootloader_Description => lookup[268];
            public static Parameter _2B_SVC_IRQ_Count => lookup[299];
            public static Parameter _06_UTC_Correction => lookup[262];
            public static Parameter _28_MEM_IRQ_Count => lookup[296];
            public static Parameter _2A_Usage_Fault_IRQ_Count => lookup[298];
            public static Parameter _10_Visibility_Flags => lookup[272];
            public static Parameter _0E_Remaining_Battery_Lifetime => lookup[270];
            public static Parameter _31_Internal_Flash_Page_Count => lookup[305];
            public static Parameter _2D_Link_Register => lookup[301];
            public static Parameter _30_SD_Card_Sector_Size => lookup[304];
            public static Parameter _32_Internal_Flash_Page_Size => lookup[306];
            public static Parameter _2F_BLE_Serial_Number => lookup[303];
            public static Parameter _26_NMI_IRQ_Count => lookup[294];
            public static Parameter _2E_BLE_Firwmware_Version => lookup[302];
            public static Parameter _36_Solar_Cells_Voltage => lookup[310];
            public static Parameter _2C_PendSV_IRQ_Count => lookup[300];
            public static Parameter _34_Collar_Test_Flag => lookup[308];
            public static Parameter _33_Timestamp_Flash_Init => lookup[307];
            public static Parameter _35_Debug_Log => lookup[309];
            public static Parameter _37_Patch_Level => lookup[311];
        }
        /// <summary>
        /// Section 2, keys from 0x202 (514) to 0x210 (528), with no members for codes 0x01, 0x06,
        /// 0x07 and 0x0F. For example, _10_GNSS is 512 + 0x10 = 528 while _03_GPS is 512 + 3 = 515.
        /// Because the code and the key move together, changing a prefix means changing the key
        /// with it.
        /// </summary>
        public static class GPS
        {
            /// <summary>
            /// Listed ahead of 0x01-less neighbours and out of key order; reordering these lines
            /// changes nothing, because each property carries its own fixed key.
            /// </summary>
            public static Parameter _02_Max_Fixtime => lookup[514];
            public static Parameter _04_Skip_Count => lookup[516];
            public static Parameter _0D_Last_Valid_Fix_Latitude => lookup[525];
            public static Parameter _0C_Last_Valid_Fix_Longitude => lookup[524];
            public static Parameter _10_GNSS => lookup[528];
            public static Parameter _03_GPS => lookup[515];
            public static Parameter _0E_Last_Valid_Fix_Altitute => lookup[526];
            public static Parameter _0A_Last_Valid_Fix_Y => lookup[522];
            public static Parameter _09_Last_Valid_Fix_X => lookup[521];
            public static Parameter _05_Next_Fixtime => lookup[517];
            public static Parameter _08_Last_Valid_Fixtime => lookup[520];
            public static Parameter _0B_Last_Valid_Fix_Z => lookup[523];
        }
        /// <summary>
        /// Section 3, keys 0x301 to 0x310 (769 to 784) with no gaps, sixteen members in all.
        /// Several base names repeat, such as _05_Rx_PLL_Range (773) and _0E_Rx_PLL_Range (782).
        /// The hex prefix keeps those identifiers distinct and ties each to its own key, so
        /// dropping a prefix would cause a name clash.
        /// </summary>
        public static class UHF_COMMUNICATION
        {
            public static Parameter _05_Rx_PLL_Range => lookup[773];
            public static Parameter _07_End_Time => lookup[775];
            public static Parameter _02_Receive_Frequency => lookup[770];
            public static Parameter _0C_Transmit_Power => lookup[780];
            public static Parameter _06_Start_Time => lookup[774];
            public static Parameter _0A_Transmit_Frequency => lookup[778];
            public static Parameter _0E_Rx_PLL_Range => lookup[782];
            public static Parameter _09_Power_Amplifier_Level => lookup[777];
            public static Parameter _0F_Mode => lookup[783];
            public static Parameter _10_UHF_Collar_Com__PLL_Rng__RX => lookup[784];
            public static Parameter _04_Tx_PLL_Range => lookup[772];
            public static Parameter _08_Mode => lookup[776];
            public static Parameter _0B_Receive_Frequency => lookup[779];
            public static Parameter _01_Transmit_Frequency => lookup[769];
            public static Parameter _03_Transmit_Power => lookup[771];
            public static Parameter _0D_Tx_PLL_Range => lookup[781];
        }
        /// <summary>
        /// Section 4, keys 0x401 to 0x41C (1025 to 1052), with 0x416 (1046) absent. Power, Pattern,
        /// Start_Time, Cycle_Period, Active_Duration and Mode each appear under more than one code.
        /// For instance, _02_Power is 1024 + 2 = 1026 and _17_Power is 1024 + 0x17 = 1047, which
        /// are two separate dictionary entries.
        /// </summary>
        public static class VHF_BEACON
        {
            public static Parameter _01_Beacon_Frequency => lookup[1025];
            public static Parameter _02_Power => lookup[1026];
            public static Parameter _04_Pattern => lookup[1028];
            public static Parameter _07_Minimum_Frequency => lookup[1031];
            public static Parameter _06_Mode => lookup[1030];
            public static Parameter _08_Maximum_Frequency => lookup[1032];
            public static Parameter _03_PLL_Range => lookup[1027];
            public static Parameter _14_Active_Duration => lookup[1044];
            public static Parameter _09_Power => lookup[1033];
            public static Parameter _0B_Active_Duration => lookup[1035];
            public static Parameter _0C_Cycle_Period => lookup[1036];
            public static Parameter _15_Cycle_Period => lookup[1045];
            public static Parameter _0A_Start_Time => lookup[1034];
            public static Parameter _0D_Start_Time => lookup[1037];
            public static Parameter _1B_Cycle_Period => lookup[1051];
            public static Parameter _1A_Active_Time => lookup[1050];
            public static Parameter _19_Start_Time => lookup[1049];
            public static Parameter _18_Pattern => lookup[1048];
            public static Parameter _17_Power => lookup[1047];
            public static Parameter _10_Power => lookup[1040];
            public static Parameter _0F_Cycle_Period => lookup[1039];
            public static Parameter _13_Start_Time => lookup[1043];
            public static Parameter _0E_Active_Duration => lookup[1038];
            public static Parameter _11_Pattern => lookup[1041];
            public static Parameter _05_Pattern => lookup[1029];
            public static Parameter _12_Mode => lookup[1042];
            public static Parameter _1C_Preset_Pattern => lookup[1052];
        }
        /// <summary>
        /// Section 5, keys 0x501 to 0x509 (1281 to 1289) with no gaps; _06_Mode, for example, is
        /// 1280 + 6 = 1286.
        /// </summary>
        public static class GLOBALSTAR
        {
            public static Parameter _01_Transmission_Attempts => lookup[1281];
            public static Parameter _04_ESN => lookup[1284];
            public static Parameter _02_Min_Repeat_Time => lookup[1282];
            public static Parameter _03_Max_Repeat_Time => lookup[1283];
            public static Parameter _05_Channel => lookup[1285];
            public static Parameter _08_Firmware_Version => lookup[1288];
            public static Parameter _07_Globalstar_CSQ => lookup[1287];
            public static Parameter _09_Hardware_Version => lookup[1289];
            public static Parameter _06_Mode => lookup[1286];
        }
        /// <summary>
        /// Section 6, keys based at 1536. Coverage is sparse: codes 0x01 and 0x03, then 0x0B to
        /// 0x29 with gaps at 0x0F, 0x19, 0x1F, 0x22 and 0x23, then a lone 0xA8.
        /// </summary>
        public static class MOR_HIB_ACT
        {
            public static Parameter _0B_Lower_Threshold => lookup[1547];
            public static Parameter _0C_Mortality_Period => lookup[1548];
            public static Parameter _01_Period => lookup[1537];
            public static Parameter _03_Resurrection_Period => lookup[1539];
            public static Parameter _0D_Recovery_Period => lookup[1549];
            public static Parameter _10_Outlier_Window_X => lookup[1552];
            public static Parameter _12_Outlier_Window_Z => lookup[1554];
            public static Parameter _11_Outlier_Window_Y => lookup[1553];
            public static Parameter _0E_Mode => lookup[1550];
            public static Parameter _14_Samples_per_Segment => lookup[1556];
            public static Parameter _13_Mortality_Threshold => lookup[1555];
            public static Parameter _15_Acceleration => lookup[1557];
            public static Parameter _17_Recording_Sample_Rate => lookup[1559];
            public static Parameter _18_Sensor_Range => lookup[1560];
            public static Parameter _1E_Mortality_Period => lookup[1566];
            public static Parameter _1B_Short_Interval_Samples => lookup[1563];
            public static Parameter _16_Sensor_Sample_Rate => lookup[1558];
            public static Parameter _20_Mode => lookup[1568];
            public static Parameter _1D_Detection_Axis => lookup[1565];
            public static Parameter _28_Activity => lookup[1576];
            public static Parameter _21_Mode => lookup[1569];
            public static Parameter _25_Wake_Up_Level => lookup[1573];
            public static Parameter _1A_Short_Interval_Size => lookup[1562];
            public static Parameter _24_Mode => lookup[1572];
            public static Parameter _26_Period => lookup[1574];
            public static Parameter _29_Lateral_Mortality_Mode => lookup[1577];
            public static Parameter _1C_ADXL_Noise_Filter => lookup[1564];
            public static Parameter _27_Sample_Rate => lookup[1575];
            /// <summary>
            /// The highest code in this section: 0x6A8 = 1536 + 0xA8 = 1536 + 168 = 1704, well past
            /// the run that ends at 0x629 (1577).
            /// </summary>
            public static Parameter _A8_Act_Mem_Cnt_Factory_Data => lookup[1704];
        }
        /// <summary>
        /// Section 7, three members with keys 0x701 to 0x703 (1793 to 1795).
        /// </summary>
        public static class IRIDIUM
        {
            public static Parameter _02_IMEI => lookup[1794];
            public static Parameter _03_Iridium_CSQ => lookup[1795];
            public static Parameter _01_Mode => lookup[1793];
        }
        /// <summary>
        /// Section 8, keys 0x801 to 0x808 (2049 to 2056) with no gaps;
        /// _08_Repetition_Interval_Mortality is 2048 + 8 = 2056.
        /// </summary>
        public static class UHF_TAG
        {
            public static Parameter _02_Start_Time => lookup[2050];
            public static Parameter _03_Active_Duration => lookup[2051];
            public static Parameter _05_Transmit_Frequency => lookup[2053];
            public static Parameter _01_Repetition_Interval => lookup[2049];
            public static Parameter _04_Cycle_Period => lookup[2052];
            public static Parameter _08_Repetition_Interval_Mortality => lookup[2056];
            public static Parameter _06_Transmit_Power => lookup[2054];
            public static Parameter _07_Transmit_Mode => lookup[2055];
        }
        /// <summary>
        /// Section 9, keys 0x901 to 0x905 (2305 to 2309), five members with no gaps.
        /// </summary>
        public static class TRAP
        {
            public static Parameter _05_Sensor_IDs => lookup[2309];
            public static Parameter _01_Status_Message_Interval => lookup[2305];
            public static Parameter _03_Trigger_Message_Interval => lookup[2307];
            public static Parameter _04_Trigger_Magnet_State => lookup[2308];
            public static Parameter _02_Triggered_Message_Count => lookup[2306];
        }
        /// <summary>
        /// Section 10 (0x0A), keys 0xA01 to 0xA26 (2561 to 2598), with no members for codes 0x06,
        /// 0x07 and 0x1D. Several names repeat under different codes and each is a separate key,
        /// for example _03_Listen_Duration (2563), _0E_Listen_Duration (2574), _13_Listen_Duration
        /// (2579) and _19_Listen_Duration (2585).
        /// </summary>
        public static class UHF_RECEIVER_EXTERNAL_SENSOR
        {
            public static Parameter _03_Listen_Duration => lookup[2563];
            public static Parameter _02_Listen_Interval => lookup[2562];
            public static Parameter _01_Listen_Frequency => lookup[2561];
            public static Parameter _08_Active_Time => lookup[2568];
            public static Parameter _04_Sensivity => lookup[2564];
            public static Parameter _0A_Proximity => lookup[2570];
            public static Parameter _14_Start_Time => lookup[2580];
            public static Parameter _15_End_Time => lookup[2581];
            public static Parameter _09_Skip_Count => lookup[2569];
            public static Parameter _19_Listen_Duration => lookup[2585];
            public static Parameter _16_ID => lookup[2582];
            public static Parameter _0B_Start_Time => lookup[2571];
            public static Parameter _17_No_Contact_Delay => lookup[2583];
            public static Parameter _12_Mode => lookup[2578];
            public static Parameter _0D_Mode => lookup[2573];
            public static Parameter _18_Mode => lookup[2584];
            public static Parameter _1B_End_Time => lookup[2587];
            public static Parameter _1A_Start_Time => lookup[2586];
            public static Parameter _21_Status_Message_Mode => lookup[2593];
            public static Parameter _1F_VIT_Receiver => lookup[2591];
            public static Parameter _1E_MIT_Receiver => lookup[2590];
            public static Parameter _13_Listen_Duration => lookup[2579];
            public static Parameter _20_Separation_Receiver => lookup[2592];
            public static Parameter _26_SEP_ID_List => lookup[2598];
            public static Parameter _1C_No_Contact_Delay => lookup[2588];
            public static Parameter _25_Whitelist => lookup[2597];
            public static Parameter _24_Blacklist => lookup[2596];
            public static Parameter _11_ID => lookup[2577];
            public static Parameter _0F_Start_Time => lookup[2575];
            public static Parameter _23_Proximity_Elapse_Time => lookup[2595];
            public static Parameter _05_Mode => lookup[2565];
            public static Parameter _10_End_Time => lookup[2576];
            public static Parameter _0E_Listen_Duration => lookup[2574];
            public static Parameter _0C_End_Time => lookup[2572];
            public static Parameter _22_Transmit_On_Prox__End => lookup[2594];
        }
        /// <summary>
        /// Section 11 (0x0B), keys 0xB01 to 0xB04 (2817 to 2820), four members with no gaps.
        /// </summary>
        public static class VF
        {
            public static Parameter _02_VF_Retransmit_Interval => lookup[2818];
            public static Parameter _04_VF_Retransmit_Attempts => lookup[2820];
            public static Parameter _03_VF_Skip_Count => lookup[2819];
            public static Parameter _01_Virtual_Fence_Mode => lookup[2817];
        }
        /// <summary>
        /// Section 12 (0x0C), keys 0xC01 to 0xC0E (3073 to 3086) with no gaps;
        /// _0E_Access_Point_Password is 3072 + 14 = 3086. Each property only hands back the
        /// Parameter object, so what it holds depends on Parameter and the dictionary, not on this
        /// class.
        /// </summary>
        public static class GSM
        {
            public static Parameter _02_SIM_Pin => lookup[3074];
            public static Parameter _06_GSM_CSQ => lookup[3078];
            public static Parameter _09_FTP_Password => lookup[3081];
            public static Parameter _07_FTP_Address => lookup[3079];
            public static Parameter _01_Destination_Address => lookup[3073];
            public static Parameter _04_Mode => lookup[3076];
            public static Parameter _08_FTP_User_Name => lookup[3080];
            public static Parameter _0D_Access_Point_User_Name => lookup[3085];
            public static Parameter _03_Reception_Delay => lookup[3075];
            public static Parameter _0C_Access_Point_Address => lookup[3084];
            public static Parameter _0E_Access_Point_Password => lookup[3086];
            public static Parameter _0B_FTP_Data_Selection => lookup[3083];
            public static Parameter _0A_FTP_Mode => lookup[3082];
            public static Parameter _05_IMEI => lookup[3077];
        }
        /// <summary>
        /// Section 13 (0x0D), keys 0xD01 to 0xD04 (3329 to 3332).
        /// </summary>
        public static class TEMP_ACT
        {
            public static Parameter _02_Recording_Interval => lookup[3330];
            public static Parameter _04_Temp__Act__Data_Count => lookup[3332];
            public static Parameter _03_Recording_Mode => lookup[3331];
            public static Parameter _01_Recording_Start_Time => lookup[3329];
        }
        /// <summary>
        /// Section 14 (0x0E), keys 3585 and 3586, that is 0xE01 and 0xE02.
        /// </summary>
        public static class CAMERA_SENSOR
        {
            public static Parameter _01_Camera_Mode => lookup[3585];
            public static Parameter _02_Camera_ID => lookup[3586];
        }
        /// <summary>
        /// Section 15 (0x0F), keys 0xF01 to 0xF10 (3841 to 3856), with 0xF0A (3850) absent;
        /// _10_Bluetooth_Interval is 3840 + 16 = 3856.
        /// </summary>
        public static class VERTEX_LOGGER
        {
            public static Parameter _03_Acc__Sensor_Range => lookup[3843];
            public static Parameter _01_Log_Mode => lookup[3841];
            public static Parameter _02_Acc__Sample_Rate => lookup[3842];
            public static Parameter _05_Acc__Data_Count => lookup[3845];
            public static Parameter _0D_Mag__Calibration_Matrix => lookup[3853];
            public static Parameter _08_Light_Data_Count => lookup[3848];
            public static Parameter _04_Mag__Sample_Rate => lookup[3844];
            public static Parameter _09_Temp__Mem__Count => lookup[3849];
            public static Parameter _0B_Mag__data_precision => lookup[3851];
            public static Parameter _0C_Mag__Calibration_Bias => lookup[3852];
            public static Parameter _06_Magnet_Data_Count => lookup[3846];
            public static Parameter _07_Pressure_Mem__Count => lookup[3847];
            public static Parameter _0F_Bluetooth_Mode => lookup[3855];
            public static Parameter _0E_Motion_ID => lookup[3854];
            public static Parameter _10_Bluetooth_Interval => lookup[3856];
        }
        /// <summary>
        /// Section 16 (0x10), keys 0x1001 to 0x1006 (4097 to 4102). The section number now needs
        /// two hex digits, but the rule is unchanged: 16 × 256 + code, so _05_Relative_Release_Time
        /// is 4096 + 5 = 4101.
        /// </summary>
        public static class DROP_OFF
        {
            public static Parameter _01_Listen_Interval => lookup[4097];
            public static Parameter _05_Relative_Release_Time => lookup[4101];
            public static Parameter _04_Absolute_Release_Time => lookup[4100];
            public static Parameter _06_Radio_Firing => lookup[4102];
            public static Parameter _03_Release_Time_Mode => lookup[4099];
            public static Parameter _02_Listen_Duration => lookup[4098];
        }
        /// <summary>
        /// Section 17 (0x11), keys 4353 and 4354, that is 0x1101 and 0x1102.
        /// </summary>
        public static class DOSIMETER
        {
            public static Parameter _02_Data_Count => lookup[4354];
            public static Parameter _01_Dosimeter_Mode => lookup[4353];
        }
        /// <summary>
        /// Section 18 (0x12), the largest group, with keys based at 4608. Codes run 0x01 to 0x17,
        /// 0x20 to 0x27, 0x40 to 0x52 and 0x60 to 0x6E, and nothing is declared between those runs.
        /// Names such as Sharpness, Color, ISO_Limit, White_Balance and Firmware recur under
        /// different codes, for example _06_Sharpness at 4614, _0E_Sharpness at 4622, _48_Sharpness
        /// at 4680 and _67_Sharpness at 4711.
        /// </summary>
        public static class CAMERA_CONTROL
        {
            public static Parameter _06_Sharpness => lookup[4614];
            public static Parameter _01_Image_Stabilization => lookup[4609];
            public static Parameter _04_Color => lookup[4612];
            public static Parameter _0C_Color => lookup[4620];
            public static Parameter _12_Timestamp_Count => lookup[4626];
            public static Parameter _02_Mode => lookup[4610];
            public static Parameter _0E_Sharpness => lookup[4622];
            public static Parameter _0D_ISO_Limit => lookup[4621];
            public static Parameter _16_Current_Video => lookup[4630];
            public static Parameter _03_White_Balance => lookup[4611];
            public static Parameter _10_Video_Count => lookup[4624];
            public static Parameter _13_Firmware => lookup[4627];
            public static Parameter _05_ISO_Limit => lookup[4613];
            public static Parameter _17_Current_Photo => lookup[4631];
            public static Parameter _23_Password => lookup[4643];
            public static Parameter _11_Photo_Count => lookup[4625];
            public static Parameter _20_UHF_RX_Frequency => lookup[4640];
            public static Parameter _0F_EV_Comp_ => lookup[4623];
            public static Parameter _15_Orientation => lookup[4629];
            public static Parameter _14_Video_Mode => lookup[4628];
            public static Parameter _24_Free_Memory => lookup[4644];
            public static Parameter _22_SSID => lookup[4642];
            public static Parameter _21_UHF_TX_Power => lookup[4641];
            public static Parameter _25_Wifi_Firmware => lookup[4645];
            public static Parameter _09_ISO_Mode => lookup[4617];
            public static Parameter _26_Busy_Test_Time => lookup[4646];
            public static Parameter _08_Exposure_Time => lookup[4616];
            public static Parameter _07_EV_Compensation => lookup[4615];
            public static Parameter _42_Hardware_Version => lookup[4674];
            public static Parameter _0A_Mode => lookup[4618];
            public static Parameter _40_SD_Card_Total_Space => lookup[4672];
            public static Parameter _27_Busy_Test_Result => lookup[4647];
            public static Parameter _0B_White_Balance => lookup[4619];
            public static Parameter _41_SD_Card_Used_Space => lookup[4673];
            public static Parameter _43_Firmware => lookup[4675];
            public static Parameter _45_Photo_Timestamp_Enable => lookup[4677];
            public static Parameter _44_Video_Timestamp_Enable => lookup[4676];
            /// <summary>
            /// Shares its base name with _12_Timestamp_Count (4626), but this one is 4608 + 0x46 =
            /// 4608 + 70 = 4678, a different entry.
            /// </summary>
            public static Parameter _46_Timestamp_Count => lookup[4678];
            public static Parameter _47_Microphone_Volume => lookup[4679];
            public static Parameter _4C_Effect_Mode => lookup[4684];
            public static Parameter _51_TV_Mode => lookup[4689];
            public static Parameter _48_Sharpness => lookup[4680];
            public static Parameter _52_Auto_Low_Light => lookup[4690];
            public static Parameter _50_Video_Looping => lookup[4688];
            public static Parameter _62_Contrast => lookup[4706];
            public static Parameter _4A_EV_Compensation => lookup[4682];
            public static Parameter _60_Wide_Dynamic_Range => lookup[4704];
            public static Parameter _4E_Metering => lookup[4686];
            public static Parameter _4D_ISO_Limit => lookup[4685];
            public static Parameter _49_White_Balance => lookup[4681];
            public static Parameter _61_Image_Flip => lookup[4705];
            public static Parameter _4B_Scene_Mode => lookup[4683];
            public static Parameter _6B_Data_Blocks_Cnt_ => lookup[4715];
            public static Parameter _64_Exposure => lookup[4708];
            public static Parameter _4F_Data_Format => lookup[4687];
            public static Parameter _68_Camera_White_Balance => lookup[4712];
            public static Parameter _6A_Camera_Video_Stamp => lookup[4714];
            public static Parameter _67_Sharpness => lookup[4711];
            public static Parameter _6D_SD_Card_Capacity => lookup[4717];
            public static Parameter _6E_Camera_Video_Quality => lookup[4718];
            public static Parameter _6C_Data_Pages_Cnt_ => lookup[4716];
            public static Parameter _69_Camera_ISO => lookup[4713];
            public static Parameter _66_Auto_Recording => lookup[4710];
            public static Parameter _65_Shutter => lookup[4709];
            public static Parameter _63_Saturation => lookup[4707];
        }
        /// <summary>
        /// Section 19 (0x13), keys 0x1301 to 0x1314 (4865 to 4884) with no gaps; _14_IoT_CSQ is
        /// 4864 + 20 = 4884.
        /// </summary>
        public static class NBIOT
        {
            public static Parameter _01_Mode => lookup[4865];
            public static Parameter _04_Server_IP_Address => lookup[4868];
            public static Parameter _02_Type => lookup[4866];
            public static Parameter _05_NBIoT_Frequency_Bands_1 => lookup[4869];
            public static Parameter _03_Server_Port => lookup[4867];
            public static Parameter _07_NBIoT_Frequency_Bands_3 => lookup[4871];
            public static Parameter _08_LTE_M_Frequency_Bands_1 => lookup[4872];
            public static Parameter _0E_IoT_Operator_APN => lookup[4878];
            public static Parameter _0B_IoT_Reg__Timeout_with_Scan => lookup[4875];
            public static Parameter _0C_IoT_Reg__Timeout_no_Scan => lookup[4876];
            public static Parameter _0F_NBIoT_SNR_Level => lookup[4879];
            public static Parameter _0A_LTE_M_Frequency_Bands_3 => lookup[4874];
            public static Parameter _06_NBIoT_Frequency_Bands_2 => lookup[4870];
            public static Parameter _0D_IoT_Reg__Attempts_no_Scan => lookup[4877];
            public static Parameter _11_Activity_Pages_per_Session => lookup[4881];
            public static Parameter _09_LTE_M_Frequency_Bands_2 => lookup[4873];
            public static Parameter _13_ICCID_nummer => lookup[4883];
            public static Parameter _12_Message_Enable => lookup[4882];
            public static Parameter _10_Activity_Pages_per_Packet => lookup[4880];
            public static Parameter _14_IoT_CSQ => lookup[4884];
        }
        /// <summary>
        /// Section 20 (0x14), keys 0x1401 to 0x1405 (5121 to 5125); 5125 is the highest key any
        /// property in this table uses.
        /// </summary>
        public static class MAGNETOMETER
        {
            public static Parameter _02_Magnetometer => lookup[5122];
            public static Parameter _05_Power_Mode => lookup[5125];
            public static Parameter _01_Mode => lookup[5121];
            public static Parameter _04_Resolution => lookup[5124];
            public static Parameter _03_Sample_Rate => lookup[5123];
        }
    }
}
