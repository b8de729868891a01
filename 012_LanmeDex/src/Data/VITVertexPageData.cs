/*
 * Lays out a 10-byte record with a 2-byte tag ID, a raw 2-byte temperature, the mortality state
 * and an activity byte.
 */
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.Data;

[PageSize(512)]
public class VITVertexPageData : ByteField
{
    [BytePosition(0,3)]
    public int receive_time;
    [BytePosition(4,5)]
    public short tag_id;
    [BytePosition(6,7)]
    public short temperature;
    [BytePosition(8)]
    public byte mortality_state;
    [BytePosition(9)]
    public byte activity;
}
