using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.DataModel;

/// <summary>
/// Pagesize 128 VIT-V3-DS/FS
/// (Ausgabe von rs-plus (4+(246/2)))
/// </summary>
[SectorSize(128, 512, 0)]
public class DM_VIT128
{
    [BytePosition(0, 3)]
    public int vit_time;

    [BytePosition(4)]
    public int extra_info;

    [BytePosition(5)]
    public int data_page_number;

    /// <summary>
    /// The range is written high-to-low, unlike the fields around it. The byte order of this value
    /// depends on how BytePosition reads a reversed range.
    /// </summary>
    [BytePosition(7, 6)]
    public int record_intervall;

    /// <summary>
    /// The values take up the rest of the 128-byte page after the 8-byte header. Here that is bytes
    /// 8 to 127, which is 120 bytes.
    /// </summary>
    [BytePosition(8, 127)]
    public ByteArray vit_page_values;
}

/// <summary>
/// Pagesize 512 VIT-V3-DS/FS
/// </summary>
[SectorSize(512, 512, 0)]
public class DM_VIT512 : ByteField
{
    [BytePosition(0, 3)]
    public int vit_time;

    [BytePosition(4)]
    public int extra_info;

    [BytePosition(5)]
    public int data_page_number;

    [BytePosition(7, 6)]
    public int record_intervall;

    /// <summary>
    /// The same header layout is used as in the 128-byte page, and the values here run to byte 511,
    /// which is 504 bytes.
    /// </summary>
    [BytePosition(8, 511)]
    public ByteArray vit_page_values;
}

/// <summary>
/// T4 A4 VITMode 8 Byte or MC17
/// </summary>
public class DM_VITPayloadT4A4 : ByteField
{
    /// <summary>
    /// Four 2-byte temperature samples are followed by four 1-byte activity samples, so the payload
    /// is 12 bytes.
    /// </summary>
    [BytePosition(0, 1)]
    public int temperature_n0;

    [BytePosition(2, 3)]
    public int temperature_n1;

    [BytePosition(4, 5)]
    public int temperature_n2;

    [BytePosition(6, 7)]
    public int temperature_n3;

    [BytePosition(8)]
    public byte vit_activity_0;

    [BytePosition(9)]
    public byte vit_activity_1;

    [BytePosition(10)]
    public byte vit_activity_2;

    [BytePosition(11)]
    public byte vit_activity_3;
}

/// <summary>
/// Pagesize 512 VIT-Vertex
/// </summary>
[SectorSize(512, 512, 0)]
public class DM_VITVertex : ByteField
{
    [BytePosition(0, 3)]
    public int vit_receive_time;

    [BytePosition(4, 5)]
    public int vit_id;

    [BytePosition(6, 7)]
    public int vit_temperature;

    [BytePosition(8)]
    public int vit_mortality_state;

    [BytePosition(9)]
    public int vit_activity;
}
