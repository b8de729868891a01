/*
 * Decodes a GPS log page into display values: time, sign-extended ECEF coordinates, fix quality,
 * scaled voltages, signed temperature and a satellite channel list. Scalar properties read
 * pageField on every access. SatChannels is a separate list that DeserializeProperties rebuilds
 * from the packed sat_channels bytes, so it reflects the page only after that method has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Types;
using LanmeDex.Types.Attributes;
using NorleRo.Attributes;
using NorleRo.Classes;
using NorleRo.Linq;

namespace LanmeDex.Data;

[Display("GPS Data")]
public class GPSData : DRANOVEXData<GPSPageData>
{
    [Display("Date", "", "UTC time")]
    public DateTime Time
    {
        get { return Date.FromSeconds(pageField.time); }
    }
     
    
    [Display("ECEF X", "m", "ECEF X coordinate")]
    public int ecef_X
    {
        // The page field holds the three-byte coordinate without its sign; shifting it up and back
        // extends bit 23, so a negative coordinate reads negative.
        get { return pageField.ecef_X << 8 >> 8; }
    }

    [Display("ECEF Y", "m", "ECEF Y coordinate")]
    public int ecef_Y
    {
        // Uses the same 24-bit sign extension as ecef_X, so a stored 0xFFFFFE reads as -2.
        get { return pageField.ecef_Y << 8 >> 8; }
    }
    [Display("ECEF Z", "m", "ECEF Z coordinate")]
    public int ecef_Z
    {
        get { return pageField.ecef_Z << 8 >> 8; }
    }

    [Display("Fix Type", "", "GPS fix type ")]
    public GPSFixType gps_status
    {
        get { return (GPSFixType)pageField.gps_status; }
        set { pageField.gps_status = (byte)value; }
    }

    [Display("GPS Delution", "", "Delution of GPS Position")]
    public float Gps_pdop
    {
        // The value is stored in fifths, so byte 12 reads as 2.4. The setter truncates, so 2.5 is
        // stored as 12 and reads back as 2.4.
        get { return pageField.gps_pdop / 5f; }
        set { pageField.gps_pdop = (byte)(value * 5); }
    }

    [Display("GPS 3D Error","", "GPS 3D error")]
    public int Gps_Error_3D
    {
        get { return pageField.gps_error_3d; }
        set { pageField.gps_error_3d = (byte)(value); }
    }

    [Display("Main Voltage", "mV", "Voltage of main collar battery")]
    public int MainVoltage
    {
        // The value is stored in 20 mV steps, so byte 185 reads as 3700 mV. The setter truncates
        // when dividing, so 3719 is also stored as 185.
        get { return pageField.mainVoltage * 20; }
        set { pageField.mainVoltage = (byte)(value / 20); }

    }


    [Display("Backup Voltage", "mV", "Voltage of collar's backup battery")]
    public int BackupVoltage
    {
        get { return pageField.backupVoltage * 20; }
        set { pageField.backupVoltage = (byte)(value / 20); }
    }

    [Display("Temperature", "°C", "Temperature range -128 to 127 degree celsius ")]
    public sbyte Temperature
    {
        get
        {
            // The byte is reinterpreted as signed, so 0xF6 reads as -10.
            return (sbyte)pageField.temperature;
        }
    }

    

    [Display("Sat Channels", "", "Satellite Channels")]
    public SatChannelList SatChannels
    {
        get;
        set;
    } = new SatChannelList();
    
    public override void DeserializeProperties()
    {
        // The list is cleared first so that repeated calls don't pile up entries.
        SatChannels.Clear();
        BitArrayEnumerator enumerator = new BitArrayEnumerator(pageField.sat_channels);
        int channel, strength;
        // Reads 10-bit pairs, a 7-bit channel then a 3-bit strength, until either take fails. The
        // 15 bytes hold 120 bits, which is room for 12 pairs.
        while (enumerator.TryTake(7, out channel) && enumerator.TryTake(3, out strength)) {
            // Maps raw strength 0–7 onto 29–50, so raw 4 gives 41.
            SatChannels.Add(new() { Channel = channel, Strength = strength * 3 + 29 });
        }
    }

    public class SatChannelList : List<SatChannel>
    {
        /// <summary>
        /// Drops entries whose channel or strength is 0. After DeserializeProperties every strength
        /// is at least 29, so only entries with channel 0 are dropped.
        /// </summary>
        static Predicate<SatChannel> isSet = channel => channel.Channel != 0 && channel.Strength != 0;
        public override string ToString()
        {
            var items = this
                .WherePredicate(isSet)
                .SortedList((a,b)=>a.Channel.CompareTo(b.Channel));
            
                // Joins the entries through SatChannel.ToString, for example "[Ch3: 35 db, Ch12:
                // 41 db]". It returns "No Channels" when no entry passes the filter.
                return items.Any() ? "[" + string.Join(", ", items) + "]" : "No Channels";
        }

    }
    public class SatChannel:DRANOVEXData
    {
        /// <summary>
        /// These bit widths match the 7 and 3 bits that DeserializeProperties takes for each pair.
        /// </summary>
        [BitCount(7)]
        public int Channel { get;set; }
        [BitCount(3)]
        public double Strength { get; set; }

        public override string ToString()
        {
            return $"Ch{Channel}: {Strength} db";
        }
    }
}
