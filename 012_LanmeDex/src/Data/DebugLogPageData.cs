/*
 * Eight-byte debug log layout: a four-byte time followed by four single-byte codes.
 */
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.Data
{
    public class DebugLogPageData : ByteField
    {
        [BytePosition(0, 3)] public int log_time;
        [BytePosition(4)] public byte subsystem_code;
        [BytePosition(5)] public byte function_code;
        [BytePosition(6)] public byte error_log_code;
        [BytePosition(7)] public byte log_info_code;
    }
}
