/*
 * Wraps one signal-quality log entry: a timestamp and a single code byte, exposed as CSQStatus for
 * both reading and writing. The cast is unchecked, so any byte value becomes a CSQStatus even
 * where no member is named.
 */
using LanmeDex.DataModel;
using LanmeDex.Types;
using NorleRo.Attributes;

namespace LanmeDex.Data
{
    using LanmeDex.Types.Attributes;

    /// <summary>
    /// Defines the <see cref="CSQData" />
    /// </summary>
    public class CSQData : DRANOVEXData<CSQPageData>
    {
        /// <summary>
        /// Named values run from 20 to 99, and 31 to 33 are unused. By name, 20 to 30 are radio
        /// bands and 99 is no signal; the rest are event, debug and error codes.
        /// </summary>
        public enum CSQStatus
        {
            HL_BAND_NOT_AVAILABLE = 20,
            HL_GSM_850MHZ = 21,
            HL_GSM_900MHZ_EGSM = 22,
            HL_DCS_1800MHZ = 23,
            HL_DCS_1900MHZ = 24,
            HL_UMTS_I_2100MHZ = 25,
            HL_UMTS_II_1900MHZ = 26,
            HL_UMTS_V_850MHZ = 27,
            HL_UMTS_VI_800MHZ = 28,
            HL_UMTS_VIII_900MHZ = 29,
            HL_UMTS_XIX_800MHZ = 30,
            IRIDIUM_WRITE_BUFFER_ERROR = 34,
            IRIDIUM_TM_PERIOD_ERROR = 35,
            IRIDIUM_POWER_ON_ERROR = 36,
            CAM_SETTIME_CMD = 37,
            CAM_ACTION_CMD = 38,
            PROXIMITY_ALARM_STATE = 39,
            REMOTE_DROPOFF_CALL = 40,
            GLOBALSTAR_TRANSMISSION_STARTED = 41,
            PROXIMITY_ALARM_ON = 42,
            PROXIMITY_ALARM_OFF = 43,
            DEBUG_LOW_BATTERY_MODE_ENTERED = 44,
            DEBUG_XTAL_ENABLE_ERROR = 45,
            DEBUG_XTAL_RESTART_ERROR = 46,
            DEBUG_XTAL_RESTART_OK = 47,
            DEBUG_AX_RANGE_ERROR_RX = 48,
            DEBUG_AX_RANGE_ERROR_TX = 49,
            ERROR_CODE_WDOG_RESET = 50,
            ERROR_CODE_BO_LU_SYS_RESET = 51,
            PROXIMITY_ALARM_PRX_ACTIVE_ERROR = 52,
            PROXIMITY_ALARM_LISTEN_INTERVAL_ERROR = 53,
            PROXIMITY_ALARM_RECEIVE_STATE_ERROR = 54,
            PROXIMITY_ALARM_XTAL_ON = 55,
            PROXIMITY_ALARM_VHFTEST = 56,
            PROXIMITY_ALARM_AX5043_ON = 57,
            PROXIMITY_ALARM_RECEIVE_DISABLED = 58,
            DEBUG_AX_RANGE_ERROR_TX_RESET = 59,
            IRIDIUM_COM_CANCELLED = 60,
            IRIDIUM_COM_STARTED = 61,
            IRIDIUM_CHECK_MESSAGE = 62,
            IRIDIUM_CSQ_ERROR = 63,
            DEBUG_AX_RX_PACKET_IRQ_ERROR = 64,
            /// <summary>
            /// FTP codes count down: 65 is FTP_ERROR_8 and 72 is FTP_ERROR_1.
            /// </summary>
            FTP_ERROR_8 = 65,
            FTP_ERROR_7 = 66,
            FTP_ERROR_6 = 67,
            FTP_ERROR_5 = 68,
            FTP_ERROR_4 = 69,
            FTP_ERROR_3 = 70,
            FTP_ERROR_2 = 71,
            FTP_ERROR_1 = 72,
            GSM_ATV1_ERROR = 73,
            GSM_WITE_CFG_ERROR = 74,
            GSM_GET_IPR_ERROR = 75,
            GSM_IMEI_ERROR = 76,
            GSM_CONNECT_ERROR = 77,
            GSM_SET_SLEEP_0_ERROR = 78,
            GSM_AT_CMEE_ERROR = 79,
            GSM_AT_SET_ECHO_ERROR = 80,
            GSM_SET_SLEEP_1_ERROR = 81,
            GSM_SETSLEEPMODE_ERROR = 82,
            GSM_ECHOMODE_ERROR = 83,
            GSM_AT_ERROR = 84,
            GLOBALSTAR_PARAMETER_ERROR = 85,
            GLOBALSTAR_ABORTION_ERROR = 86,
            GLOBALSTAR_TRANSMISSION_ERROR = 87,
            HL_BAND_ERROR = 88,
            /// <summary>
            /// SIM errors also descend: 89 is GSM_SIM_ERROR_3 and 91 is GSM_SIM_ERROR_1.
            /// </summary>
            GSM_SIM_ERROR_3 = 89,
            GSM_SIM_ERROR_2 = 90,
            GSM_SIM_ERROR_1 = 91,
            GSM_RESTART_ERROR_1 = 92,
            /// <summary>
            /// Likewise, 93 is the second and 94 the first 115200 setting error.
            /// </summary>
            GSM_SET115200_ERROR_2 = 93,
            GSM_SET115200_ERROR_1 = 94,
            GSM_RESTART_ERROR = 95,
            GSM_CTS_ERROR = 96,
            GSM_SIM_ERROR = 97,
            GSM_UART_ERROR = 98,
            NO_SIGNAL = 99,
        }

        [DisplayAttribute("Signal Quality Log Time", "", "UTC time")]
        public DateTime Time => Date.FromSeconds(pageField.csq_log_time);

        [DisplayAttribute("CSQ Code", "", "Recorded signal quality or debug code ")]
        public CSQStatus CSQ_Code { get => (CSQStatus)pageField.csq_code; set => pageField.csq_code = (byte)value; }
    }
}
