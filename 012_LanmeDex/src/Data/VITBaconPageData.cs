/*
 * Lays out an 8-byte mortality event record: the event time, a status byte and three reserved
 * bytes.
 */
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.Data;

public class VITBaconPageData : ByteField
{
    [BytePosition(0, 3)]
    public int mortality_event_time;
    [BytePosition(4)]
    public byte mortality_status;
    [BytePosition(5, 7)]
    [Reserved]
    public ByteArray _zero;
}
