/*
 * Byte layout of a twelve-byte camera log page, with each attribute giving the byte range of its
 * field.
 */
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.Data
{
    public class CameraLogPageData : ByteField
    {
        [BytePosition(0, 3)] public int log_time;
        [BytePosition(4, 6)] public int collar_id;
        [BytePosition(7)] public byte config_nr;
        [BytePosition(8, 9)] public short rec_length;
        [BytePosition(10)] public byte AX5043_RSSI;
        [BytePosition(11)] public byte function_code;
    }
}
