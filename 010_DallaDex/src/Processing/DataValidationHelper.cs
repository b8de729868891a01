/*
 * Holds the sector geometry of one device/file pair and reads and compares sectors from both
 * sides. The constructor derives the file's sector count and whether a 512-byte header precedes
 * the data from the file length alone. Device reads go through the hardware API in page units,
 * file reads through a FileReader in byte offsets shifted past any header. Each compare method
 * accepts a caller's open reader and leaves it open, or opens and disposes its own when given
 * null.
 */
using System.Collections.Frozen;
using IxdaVel.API;
using IxdaVel.Types;
using LanmeDex;

using LanmeDex.Data;
using LanmeDex.DeviceConfiguration;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Formatters;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Logging;
using NorleRo.Types;


namespace DallaDex.Processing;

public class DataValidationHelper
{
    readonly IDataContent content;
    readonly FilePath filePath;
    readonly DeviceAccess access;
    public int FileMaxSector;
    const int HeaderSize = 512;

    public DRANOVEXDevice Device { get; private set; }
    VASDataType type => content.DataType;
    IPageAlignment alignment => content.Alignment;

    public bool HasHeader { get; private set; }

    public int SectorLength => alignment.MinAmountPages * alignment.PageSize;

    public DataValidationHelper(DRANOVEXDevice device, IDataContent content, FilePath filePath)
    {
        Device = device;
        this.content = content;
        this.filePath = filePath;
        access = new(device);
        var fileLength = filePath.FileLength();
        // With 64 pages of 512 bytes, a file of 3,277,312 bytes gives 100 sectors (integer
        // division drops the header) and, since 3,277,312 % 32768 is 512, HasHeader is true.
        FileMaxSector = (int)(fileLength / alignment.MinAmountPages / alignment.PageSize);
        HasHeader = fileLength % (32768) == HeaderSize;
    }

    public DataValidationHelper(DataValidationHelper other)
    {//Perform copy construction
        content = other.content;
        Device = other.Device;
        access = other.access;
        filePath = other.filePath;
        FileMaxSector = other.FileMaxSector;
        HasHeader = other.HasHeader;
    }

    public async Task<ByteArray> ReadDeviceSector(int start, int amount)
    {
        //Position to start sector for the device read
        var offset = start * alignment.MinAmountPages;

        //Reads a sector of data from device using device API (Slow)
        return await HardwareDeviceAccess.Access(access, api => api.ReadData(Device, type, offset, alignment.MinAmountPages * amount), nameof(ReadDeviceSector));
    }
   
    public ByteArray ReadFileSector(int start, int amount, FileReader reader)
    {
        //Position to start sector for the file read
        var filePosition = (long)start * SectorLength;
        var filePageAmount = amount * SectorLength;
        if (HasHeader) filePosition += HeaderSize;//Skip the header

        // The log is static, so entries from every instance accumulate in one list that is never
        // cleared here.
        fileReadLog.Add((start, $"{start} : {filePosition} -> {filePageAmount}"));

        return reader.ReadSlice(filePosition, filePageAmount);
    }
    public static List<(int, string)> fileReadLog = new();

    public async Task<(int delta, bool valid)[]> ValidateSectorRange(int sector, int delta, FileReader reader)
    {
        var openedReader = reader ?? FileReader.TryOpen(filePath);
        // Centres the window on the sector and clamps at zero; e.g. sector 7 with delta 10 reads
        // the 11 sectors 2 to 12.
        var start = sector - delta / 2;
        if (start < 0) start = 0;
        var deviceSample = await ReadDeviceSector(start, ++delta);

        List<(int delta, bool valid)> errors = new();
        // Each 32768-byte batch of the device read is compared with the file sector at the same
        // index; the first tuple element holds that sector number.
        foreach (var deviceUInt16Arr in deviceSample.Batch(32768))
        {
            var fileData = ReadFileSector(start, 1, openedReader);
            errors.Add((start, deviceUInt16Arr.SequenceEqual(fileData)));
            start++;
        }

        if (reader is null) openedReader.Dispose();
        return errors.ToArray();
    }

    public async Task<(ByteArray device, ByteArray file)> ReadOutSector(int sector, FileReader? reader = null)
    {

        var openedReader = reader ?? FileReader.TryOpen(filePath);
        var deviceSample = await ReadDeviceSector(sector, 1);
        var fileData = ReadFileSector(sector, 1, openedReader);

        if (reader is null) openedReader.Dispose();
        return (deviceSample, fileData);

    }

    public async Task<bool> ValidateSector(int sector, FileReader? reader = null, int sectorAmount = 1)
    {
        // A zero or negative amount is treated as a single sector.
        if (sectorAmount <= 0) sectorAmount = 1;
        var notProvidedReader = reader is null;

        var openedReader = reader ?? FileReader.TryOpen(filePath);

        var deviceSample = await ReadDeviceSector(sector, sectorAmount);
        var fileData = ReadFileSector(sector, sectorAmount, openedReader);

        if (notProvidedReader)
        {
            openedReader.Dispose();
        }

        var match = deviceSample.SequenceEqual(fileData);
        if (!match)
            deviceSample.AnalyzeEquality(fileData);
        return match;
    }

    /// <summary>
    /// Zero-based index of the device's last sector.
    /// </summary>
    public int DeviceMaxSector => content.NormalizeToBlock() - 1;


    /// <summary>
    /// Steps by (end - start) / TotalSamples, at least 1, starting at start; end is yielded only if
    /// a step lands on it, and up to TotalSamples + 1 values can result.
    /// </summary>
    public IEnumerable<int> Enumerate(int start, int end, int TotalSamples)
    {
        var range = end - start;
        var increment = range / TotalSamples;
        if (increment <= 0) increment = 1;
        var current = start;
        while (current <= end)
        {
            yield return current;
            current += increment;
        }
    }



}
