using System;
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.DRANOVEXDeviceData;

/// <summary>
/// BinDataFileHeader 512 Byte
/// </summary>
[SectorSize(512, 512, 0)]
public class BinDataFileHeader : ByteField
{
    /// <summary>
    /// The first 14 bytes default to 0xFF.
    /// </summary>
    [BytePosition(0, 13)]
    public ByteArray FF = (ByteArray)ByteList.Create(14, 0xFF);

    [BytePosition(14, 448)]
    public string? FreeText;

    [BytePosition(496, 498)]
    public byte[]? CreationDate;

    /// <summary>
    /// Defaults to 0x01 when a header is created.
    /// </summary>
    [BytePosition(499)]
    public byte Signature = 0x01;

    [BytePosition(500, 501)]
    public UInt16 DataType;

    [BytePosition(502)]
    public byte TemperatureMode;

    [BytePosition(503)]
    public byte SensorRange;

    [BytePosition(504)]
    public byte RecordingRange;

    [BytePosition(505, 507)]
    public byte[]? FirmwareVersion;

    /// <summary>
    /// The range is given high-to-low. Bytes 508 to 511 hold the collar ID, and the byte order
    /// depends on how BytePosition reads a reversed range.
    /// </summary>
    [BytePosition(511, 508)]
    public int CollarID;
}
