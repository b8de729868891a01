/*
 * Ten-byte MIT page layout: a four-byte receive time, a two-byte ID and a two-byte temperature,
 * then a state byte and an activity byte.
 */
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.Data
{
    public class MITPageData : ByteField
    {
        [BytePosition(0, 3)] public int mit_receive_time;

        [BytePosition(4, 5)] public short mit_id;

        [BytePosition(6, 7)] public short mit_temperature;

        [BytePosition(8)] public byte mit_mortality_state;

        [BytePosition(9)] public byte mit_activity;
    }
}
