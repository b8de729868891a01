using DallaDex.Configuration.DeviceBuilders;
using LanmeDex.DeviceConfiguration;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Classes;

namespace FrontEndApps.Tests.LanmeDex;

/// <summary>
/// Device data pages read and written the way the data serializers do it: the page layout's
/// ByteFieldCtor fills a fresh page from the bytes and the data object takes it through SetPage;
/// writing reads the page back through GetPage.
/// </summary>
public class DataPageTests
{
    static TData Read<TData, TPage>(byte[] bytes) where TData : DRANOVEXData, new() where TPage : ByteField
    {
        var ctor = ByteField.CreateConstructor<TPage>().Value;
        var page = ctor.CreateNew();
        ctor.Setter(bytes, page);
        var data = new TData();
        data.SetPage(page);
        return data;
    }

    static byte[] Write<TPage>(DRANOVEXData data) where TPage : ByteField
    {
        data.SerializeProperties();
        return ByteField.CreateConstructor<TPage>().Value.Serializer(data.GetPage());
    }

    static byte[] GpsRecord()
    {
        var bytes = new byte[34];
        bytes[0] = 0x12; bytes[1] = 0x34; bytes[2] = 0x56; bytes[3] = 0x78; // time, high byte first
        bytes[13] = 236;  // fix type
        bytes[14] = 12;   // pdop in fifths
        bytes[31] = 185;  // main voltage in 20 mV steps
        bytes[33] = 0xF6; // temperature, two's complement
        return bytes;
    }

    [Fact]
    public void GpsPageIsReadIntoScaledValuesAndWrittenBackUnchanged()
    {
        var bytes = GpsRecord();
        var gps = Read<GPSData, GPSPageData>(bytes);

        Assert.Equal(Date.FromSeconds(0x12345678), gps.Time);
        Assert.Equal(GPSFixType.Fix3D, gps.gps_status);
        Assert.Equal(2.4f, gps.Gps_pdop, 3);
        Assert.Equal(3700, gps.MainVoltage);
        Assert.Equal(-10, gps.Temperature);
        Assert.Equal(bytes, Write<GPSPageData>(gps));

        gps.MainVoltage = 3000;
        Assert.Equal(150, Write<GPSPageData>(gps)[31]);
    }

    [Fact]
    public void GpsCoordinatesWestOrSouthReadNegative()
    {
        var bytes = GpsRecord();
        bytes[4] = 0xFF; bytes[5] = 0xFF; bytes[6] = 0x9C; // ECEF X -100 m, high byte first
        bytes[9] = 0x64;                                    // ECEF Y 100 m

        var gps = Read<GPSData, GPSPageData>(bytes);

        Assert.Equal((-100, 100), ((int)gps.ecef_X, (int)gps.ecef_Y));
    }

    static byte[] DropOffRecord(byte status)
    {
        var bytes = new byte[12];
        bytes[2] = status;
        bytes[4] = 60;               // relative time field: 60 s
        bytes[8] = 0x10; bytes[9] = 0x0E; // absolute time field: 3600 s
        return bytes;
    }

    [Theory]
    [InlineData(0x40)] // relative timer, fired by radio command
    [InlineData(0x50)] // relative timer, fired by the relative timer
    public void DropOffTimesAreRuntimesOnlyForARelativeTimerFiredByRadioOrTimer(byte status)
    {
        var drop = Read<DropOffData, DropOffPageData>(DropOffRecord(status));

        Assert.Equal(new RelativeDropTime(TimeSpan.FromSeconds(60), TimeSpan.FromSeconds(3600)), drop.DropOff);
    }

    [Theory]
    [InlineData(0x48)] // relative timer, fired by the absolute timer
    [InlineData(0x20)] // absolute timer
    public void DropOffTimesAreDatesOtherwise(byte status)
    {
        var drop = Read<DropOffData, DropOffPageData>(DropOffRecord(status));

        Assert.Equal(new AbsoluteDropTime(Date.FromSeconds(60), Date.FromSeconds(3600)), drop.DropOff);
    }

    [Fact]
    public void EightByteMortalityPageReadsItsStatusByte()
    {
        var bytes = new byte[] { 0x00, 0x00, 0x0E, 0x10, 0x05, 0, 0, 0 };
        var mortality = Read<MortilityData_8Byte, MortilityPageData_8Byte>(bytes);

        Assert.Equal(Date.FromSeconds(3600), mortality.Time);
        Assert.Equal(5, mortality.MortalityStatus);
        Assert.Equal(bytes, Write<MortilityPageData_8Byte>(mortality));

        mortality.MortalityStatus = 7;
        Assert.Equal(new byte[] { 0x00, 0x00, 0x0E, 0x10, 0x07, 0, 0, 0 }, Write<MortilityPageData_8Byte>(mortality));
    }

    /// <summary>
    /// Acceleration and magnetometer pages share the 14-byte header: a four-byte runtime in
    /// seconds at bytes 4-7 and a two's complement temperature at byte 11.
    /// </summary>
    [Fact]
    public void AccelerationAndMagnetometerPagesReadARuntimeOverNineHoursAndANegativeTemperature()
    {
        var bytes = new byte[512];
        bytes[4] = 0xA0; bytes[5] = 0x86; bytes[6] = 0x01; // runtime 100000 s, little endian
        bytes[11] = 0xF6; // -10 degrees

        var acc = Read<AccData, AccPageData>(bytes);
        var mag = Read<MagData, MagPageData>(bytes);

        Assert.Equal((100000, -10), (acc.Runtime, acc.Temperature));
        Assert.Equal((100000, -10), (mag.Runtime, mag.Temperature));
    }

    [Fact]
    public void MortalityPagesAreAlignedToTheSectorSizeTheirLayoutDeclares()
    {
        var alignment = IPageAlignment.GetAlignment(typeof(MortilityData)).Value;

        Assert.Equal(4096, alignment.PageSize);
        Assert.Equal(4, alignment.DataSize);
    }
}

/// <summary>
/// A device reports how much data it holds in fixes, pages or blocks; the download turns that
/// into pages and blocks of the data type's page layout.
/// </summary>
public class DataContentTests
{
    static readonly PageAlignment layout = new() { PageSize = 512, DataSize = 16, MinAmountPages = 64 };

    [Theory]
    [InlineData(IDataContent.unit.Fixes, 65, 3, 0)]    // 32 fixes a page: a partial page counts whole
    [InlineData(IDataContent.unit.Pages, 130, 130, 2)] // a trailing partial block is dropped
    [InlineData(IDataContent.unit.Blocks, 2, 128, 2)]
    public void ReportedAmountsAreNormalizedToPagesAndBlocks(IDataContent.unit unit, int value, int pages, int blocks)
    {
        var content = IDataContent.Create(value, global::IxdaVel.Types.VASDataType.GPS, layout, unit);

        Assert.Equal(pages, content.NormalizeToPages());
        Assert.Equal(blocks, content.NormalizeToBlock());
    }
}

/// <summary>
/// Auxiliary sensor pages hold length-prefixed records (type, length, payload); the dosimeter
/// reader walks them and keeps the dosimeter records only.
/// </summary>
public class AuxSensorPageTests
{
    [Fact]
    public void DosimeterRecordsAreTakenFromBetweenOtherSensorRecords()
    {
        var block = Enumerable.Repeat((byte)0xFF, 512).ToArray();
        byte[] records =
        [
            0x01, 0x08, 0x10, 0x0E, 0x00, 0x00, 0x2A, 0x00, 0x00, 0x03, // dosimeter: 3600 s, count 42, status 3
            0x02, 0x03, 0xAA, 0xBB, 0xCC,                               // another sensor, 3 bytes
            0x01, 0x08, 0x20, 0x1C, 0x00, 0x00, 0x00, 0x01, 0x00, 0x00, // dosimeter: 7200 s, count 256
        ];
        records.CopyTo(block, 0);

        var read = new global::LanmeDex.DataModel.DosimeterDeserializer { PageAlignment = IPageAlignment.DontCare }
            .DeserializeDosimeter(block).ToList();

        Assert.Equal(2, read.Count);
        Assert.Equal(Date.FromSeconds(3600), read[0].DebugLogTime);
        Assert.Equal(42, read[0].Counter);
        Assert.Equal(3, read[0].Status);
        Assert.Equal(Date.FromSeconds(7200), read[1].DebugLogTime);
        Assert.Equal(256, read[1].Counter);
    }
}

/// <summary>
/// IoT collars log CSQ entries (time, code): codes below 20 are transmissions, the rest system
/// events, and a composite event code takes the entry after it as its second byte.
/// </summary>
public class CollarLogTests
{
    static byte[] Entry(int time, byte code) => [.. BitConverter.GetBytes(time), code];

    [Fact]
    public void IoTLogsSplitTransmissionAndSystemEntriesAndJoinCompositeCodes()
    {
        byte[] log = [.. Entry(100, 0x05), .. Entry(200, 0x41), .. Entry(210, 0xFF), .. Entry(300, 0x20), .. Entry(400, 0x41)];

        var read = global::LanmeDex.DRANOVEXDeviceData.CollarLog.FromCSQ.SerializeIoT(log)
            .Select(l => (l.acquisitionTime, l.logType, l.value)).ToList();

        var transmission = global::LanmeDex.DRANOVEXDeviceData.CollarLog.LogType.TRANSMISSION_LOG;
        var system = global::LanmeDex.DRANOVEXDeviceData.CollarLog.LogType.SYSTEM_LOG;
        Assert.Equal(
        [
            (Date.FromSeconds(100), transmission, 0x05),
            (Date.FromSeconds(210), system, 0x41FF),
            (Date.FromSeconds(300), system, 0x20),
            (Date.FromSeconds(400), system, 0x41), // no entry left to join
        ], read);
    }
}

/// <summary>
/// A terminal's collar info packet lists how much of each data type it holds for a collar; the
/// backup reads each listed type.
/// </summary>
public class CollarInfoPacketTests
{
    [Fact]
    public void ActivityAndProximityCountsAreBothListed()
    {
        var bytes = new byte[512];
        bytes[4] = 3; // activity sectors
        bytes[8] = 5; // proximity sectors

        var stored = StoredCollarData.Deserialize(1, bytes).Value;

        Assert.Equal(new[] { 3, 5 }, stored.InfoPacket.StoredPageInfo().Select(p => p.items).Where(n => n is 3 or 5).Order());
        Assert.Equal(new[] { 3, 5 }, stored.StoredData.Values.Where(n => n is 3 or 5).Order());
    }

    [Fact]
    public void GpsByteCountIsCountedInWholeFixesRoundedUp()
    {
        var bytes = new byte[512];
        bytes[0] = 100; // GPS bytes: two fixes of 36 and part of a third

        var stored = StoredCollarData.Deserialize(1, bytes).Value;

        Assert.Equal(3, stored.StoredData[global::IxdaVel.Types.VASDataType.GPSDelta]);
    }
}
