/*
 * Byte layout of a GPS page covering bytes 0–33. The Activity subtype adds byte 34, and each field
 * feeds a GPSData property.
 */
using System.Text.Json;
using LanmeDex.Types.Attributes;
using NorleRo.Attributes;
using NorleRo.Classes;
using NorleRo.Types;

namespace LanmeDex.Data;

public class GPSPageData : ByteField
{
    /// <summary>
    /// The range is given high-first here, unlike the (0, 3) ranges of the camera and debug
    /// layouts.
    /// </summary>
    [BytePosition(3, 0)] public int time;
    [BytePosition(6, 4)] public int ecef_X;
    [BytePosition(9, 7)] public int ecef_Y;
    [BytePosition(12, 10)] public int ecef_Z;
    [BytePosition(13)] public byte gps_status;
    [BytePosition(14)] public byte gps_pdop;
    [BytePosition(15)] public byte gps_error_3d;

    /// <summary>
    /// Fifteen bytes holding packed 10-bit satellite entries.
    /// </summary>
    [BytePosition(16, 30)] public ByteArray sat_channels = new ByteArray();


    [BytePosition(31)] public byte mainVoltage;

    [BytePosition(32)] public byte backupVoltage;

    [BytePosition(33)] public byte temperature;



    public class Activity:GPSPageData
    {
        [BytePosition(34)] public byte activity;

    }
}
