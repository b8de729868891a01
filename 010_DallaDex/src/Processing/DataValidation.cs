/*
 * Checks a data file against the data currently on a device by comparing a sample of fixed-size
 * sectors read from both. A validation run first rejects empty, unopenable, wrongly sized or
 * unfilled files, then walks the sampled sectors through DataValidationHelper, rereading each
 * mismatch and testing whether the device itself returns unstable data. The run stops early when
 * nearly every sampled sector fails. Failures are gathered into a ValidationReport with a
 * per-sector neighbourhood comparison and the raw bytes from both sides.
 */
using System.Collections.Frozen;
using System.Runtime.CompilerServices;
using Serilog;
using IxdaVel.API;
using LanmeDex;

using LanmeDex.Data;
using LanmeDex.DeviceConfiguration;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Formatters;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Logging;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.Processing;
public sealed class DataValidation
{
    DataValidationHelper helper;
    readonly DRANOVEXDevice device;
    readonly IDataContent content;
    readonly FilePath filePath;
    /// <summary>
    /// Used as the divisor in helper.Enumerate, so a value of zero makes the sampling step throw.
    /// </summary>
    public int SampleSize { get; init; } = 30;

    public DataValidation(DRANOVEXDevice device, IDataContent content, FilePath filePath)
    {
        helper = new(device, content, filePath);

        this.device = device;
        this.content = content;
        this.filePath = filePath;
    }

    /// <summary>
    /// The progress value passed to the sink is ignored; the sink's callback only invokes isAlive,
    /// so the caller gets a heartbeat rather than a percentage.
    /// </summary>
    public Task<ValidationReport> Validate(Action? isAlive = null)
    {
        var sink = new ProgressSink(_ =>
        {
            isAlive?.Invoke();
        });
        return Validate(sink);
    }


    string[] reportHeader()
    {
        return [
                $"Device: {device}",
                $"{content.DataType} Data: {content.FriendlyValue()} [{content.FriendlyFileSize()}]",
                $"File: {filePath}"
            ];
    }
 
    public async Task<ValidationReport> Validate(ProgressSink sink,
        Selection? requiredChecks = null)
    {
        // A null selection becomes empty so that sample.Add below always has something to merge.
        requiredChecks ??= [];
        // The total of 100 covers only the pre-checks; it is reset to the sample count once
        // sampling starts.
        sink.SetTotal(100, nameof(Validate));

        ValidationReport returnEmpty(string msg) => new(false) {
            ReportHeader = reportHeader(),
            Result = ValidationReport.result.Empty,
            Message = msg,
            Summary = "",
        };

        if (filePath.FileLength() == 0)
        {
            return returnEmpty("EmptyFile");

        }
        sink.Increment();
        var file = FileReader.TryOpen(filePath);
        if (file.Failed)
        {
            return returnEmpty("Error opening file");
        }
        var reader = file.Value;
        
        using (reader)
        {
            // DeviceMaxSector is a zero-based index, so adding one gives the device's sector
            // count, which the file must match exactly.
            var deviceSectors = helper.DeviceMaxSector + 1;
            var amount = helper.FileMaxSector;
            if (deviceSectors != amount)
            {
                if (amount < deviceSectors)
                {
                    // Each missing sector is 64 * 512 = 32768 bytes; e.g. a device with 100
                    // sectors and a file with 98 reports 65536 bytes missing.
                    var size = (deviceSectors - amount) * 64 * 512;
                    return returnEmpty("File is missing " + Friendly.FileSize(size) + " of data");
                }
                return returnEmpty("File size is larger than device data content");
                
            }

            var unfilledPages = UnfilledPageCheck.CheckForUnfilledPages(filePath, helper.HasHeader, null);
            if (!unfilledPages.Success)
            {
                return returnEmpty(unfilledPages.Message);
            }

            Selection invalidSectors = [];
            Selection volatileSectors = [];
            Selection checkedSectors = [];

            // With SampleSize 30 and 1000 file sectors, the step is 999 / 30 = 33, sampling
            // sectors 0, 33, …, 990 (31 positions).
            var sample = helper.Enumerate(0, amount - 1, SampleSize).AsSelection();

            sample.Add(requiredChecks);

            sink.SetTotal(sample.Count, nameof(Validate));
            var abortedFlag = false;
            int count = 0;
            foreach (var sector in sample)
            {

                count++;
                checkedSectors.Add(sector);
                sink.Increment();

                // A mismatch is read a second time; if the second comparison matches, the sector
                // is counted as checked but not invalid.
                if (!await helper.ValidateSector(sector, reader, sectorAmount: 1))
                {
                    if (await helper.ValidateSector(sector, reader, 1))
                    {
                        continue;
                    }
                    if (helper.DeviceMaxSector + 1 == sector)
                    {
                        continue;
                    }
                    invalidSectors.Add(sector);

                    // Only sectors already recorded as invalid are tested for volatility, by
                    // reading the device twice.
                    if (await IsVolatile(sector))
                    {
                        volatileSectors.Add(sector);
                    }
                }

                // A volatile sector is also in invalidSectors, so it counts twice here; e.g. 11
                // invalid sectors out of 12 give 91.7% and abort, since more than 10 were checked.
                double ratio = (invalidSectors.Count + volatileSectors.Count) / (double)count * 100;

                if (count > 10 && ratio > 90)
                {
                    abortedFlag = true;
                    break;
                }
            }
            if (invalidSectors.Any())
            {

                List<ValidationReport.ErrorSample> invalidSamples = [];
                // Volatile sectors are reported first; for each, the 11 sectors around it are
                // compared and the raw device and file bytes are kept.
                foreach (var sector in volatileSectors)
                {
                    var delta = await helper.ValidateSectorRange(sector, 10, reader);
                    (var onDevice, var onFile) = await helper.ReadOutSector(sector, reader);
                    invalidSamples.Add(new(sector) { Delta = delta, Volatile = true, Data = new() { OnDevice = onDevice, OnFile = onFile } });
                }
                // The remaining invalid sectors, filtered against volatileSectors, get the same
                // detail but are flagged as not volatile.
                foreach (var sector in invalidSectors.Filter(volatileSectors))
                {
                    var delta = await helper.ValidateSectorRange(sector, 10, reader);
                    (var onDevice, var onFile) = await helper.ReadOutSector(sector, reader);
                    invalidSamples.Add(new(sector) { Delta = delta, Volatile = false, Data = new() { OnDevice = onDevice, OnFile = onFile } });
                }
                string summary = $@"Sampling results in {invalidSectors.Count} invalid positions out of {checkedSectors.Count}";

                if (volatileSectors.Any())
                {
                    summary += "\nThere are missmatches detected between file and device. A defect SD card might be the cause";
                    summary += "\n\t Following sectors were sampled with this error: [ " + string.Join(",", volatileSectors) + " ]";
                }

                // Errors are sorted by sector number, so the two loops above do not dictate report
                // order.
                var result = new ValidationReport.result(checkedSectors)
                {
                    Errors = [.. invalidSamples.OrderBy(i => i.ID)],
                };

                return new(false)
                {
                    ReportHeader = reportHeader(),
                    Message = $"{invalidSectors.Count} invalid sectors",
                    Summary = summary,
                    Result = result,
                    TooManyErrorsAbort = abortedFlag,
                };
            }
            // Reached only when every sampled sector matched, either on the first read or on the
            // reread.
            return new(true) { ReportHeader = reportHeader(), Result = new(checkedSectors), };
        }
    }
    /// <summary>
    /// Reads the same pages of one sector twice from the device; differing results mean the device
    /// itself returns unstable data for that position.
    /// </summary>
    public async Task<Validation> IsVolatile(int position)
    {
        var pageNo = position * content.Alignment.MinAmountPages;
        var amount = content.Alignment.MinAmountPages;
        var firstSample = await HardwareDeviceAccess.Call(device, api => api.ReadData(device, content.DataType, pageNo, amount));
        var secondSample = await HardwareDeviceAccess.Call(device, api => api.ReadData(device, content.DataType, pageNo, amount));

        return !firstSample.Value.SequenceEqual(secondSample);
    }
    /// <summary>
    /// A single static instance serves every DataValidation object.
    /// </summary>
    public static DallaDex.DataValidation.UnfilledPagesCheck UnfilledPageCheck { get; } = new();
}
