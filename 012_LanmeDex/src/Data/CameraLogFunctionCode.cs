/*
 * Maps the one-byte result codes of camera log entries to names. Success codes count up from 0 and
 * error codes count down from 255. A value can be tested as success or error by which end of the
 * byte range it sits in.
 */
namespace LanmeDex.Data;

public enum CameraLogFunctionCode
{
    /// <summary>
    /// Codes 0 to 4 report a successful operation or event outcome.
    /// </summary>
    CAM_OK = 0,
    CAM_OK_DATA = 1,
    CAM_OK_RECORDING_VIDEO = 2,
    CAM_OK_REC_VIDEO_EVT_DONE = 3,
    CAM_OK_EVT_DO_NOTHING = 4,

    /// <summary>
    /// Codes 5 to 12 name the kind of entry written to the camera log.
    /// </summary>
    CAM_OK_LOG_CONFIG_STD = 5,
    CAM_OK_LOG_CONFIG_IMAGE = 6,
    CAM_OK_LOG_FOTO = 7,
    CAM_OK_LOG_VIDEO_START = 8,
    CAM_OK_LOG_VIDEO_STOP = 9,
    CAM_OK_LOG_VIDEO_REC_TIME_CHANGED = 10,
    CAM_OK_LOG_MAGNET_USB_INTERRUPT = 11,
    CAM_OK_LOG_RECEIVED_CAM_CMD = 12,
    
    CAM_OK_SLOW_STATE = 13,
    CAM_OK_DEVICE_TEST_DONE = 14,

    /// <summary>
    /// Error codes start at 255 and count downward. The default is the highest value, 255. Casting
    /// a byte with no listed member to this enum still succeeds, but the result has no name.
    /// </summary>
    CAM_ERR_LOGFILE_BYTE_DEFAULT = 255,
    CAM_ERR_OTHER = 254,
    CAM_ERR_PARAMETER_OVER_RANGE = 253,
    CAM_ERR_ACK_FORMAT	= 252,
    CAM_ERR_ACCESS = 251,
    CAM_ERR_COMM_WAIT_RX_TIMEOUT = 250,
    CAM_ERR_NO_ACK = 249,
    CAM_ERR_ACK_LENGTH = 248,
    CAM_ERR_ACK_CRC = 247,
    CAM_ERR_ACK_PARAM_CMD = 246,
    CAM_ERR_UTC_TIME = 245,
    CAM_ERR_WRITE_VALUE = 244,
    CAM_ERR_CONFIG_CHECK = 243,
    CAM_ERR_COMM_TX_TIMEOUT = 242,
    CAM_ERR_REC_TYPE_UNDEFINED = 241,
    CAM_ERR_EVENT_UNDEFINED = 240,
    CAM_ERR_STATE_UNDEFINED = 239,
    CAM_ERR_STATE_VIDEO_STOP = 237,
    CAM_ERR_STATE_VIDEO_START = 236,
    CAM_ERR_STATE_FOTO = 235,
    CAM_ERR_STATE_CONFIG = 234,
    CAM_ERR_SDCARD	= 233,
    CAM_ERR_SD_CARD_FULL = 232,
    CAM_ERR_SD_NO_CARD = 231,
    CAM_ERR_CMD = 230,
    CAM_ERR_ACK_RESOLUTION_SET = 229,
    CAM_ERR_ACK_HEAD_CHECK_CODE = 228,
    CAM_ERR_ACK_BYTE_COUNT = 227,
    CAM_ERR_ACK_CMD_NOT_SUPPORTED = 226,
    CAM_ERR_ACK_HEAD_RECOGNISITION = 225,
    CAM_ERR_SDCARD_SAVE_CAPACITY = 224
}
