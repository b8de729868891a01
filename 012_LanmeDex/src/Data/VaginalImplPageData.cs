/*
 * Lays out a 512-byte implant page. Unlike VITPageData, the interval comes before the page number,
 * and temperatures (bytes 8-343) and activities (344-511) sit in separate blocks.
 */
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.Data;

[PageSize(512)]
public class VaginalImplPageData : ByteField
{
    [BytePosition(0, 3)]
    public int vit_time;
    [BytePosition(4, 5)]
    public short record_intervall;
    [BytePosition(6)]
    public byte data_page_number;
    [BytePosition(7)]
    [Reserved]
    public byte extra_info;
    [BytePosition(8, 343)]
    public ByteArray TemperatureSamples;
    [BytePosition(344, 511)]
    public ByteArray ActivitySamples;
}
