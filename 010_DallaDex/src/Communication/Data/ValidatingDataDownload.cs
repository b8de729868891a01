/*
 * Downloads a device's data content part by part through device access, in two versions: one reads
 * each part once, the other reads each part at least twice and settles disagreements by a per-page
 * majority vote. Both overloads split the request with downloadSplitter from a resume sector and
 * set the sink's Resume progress from the starting part to the part count. Each may emit a
 * generated file header first, then pushes every part's bytes through a ProgressSink that feeds
 * both the returned stream and the caller's optional callback. The work is wrapped in a
 * DeviceAccessFunction, passed to StartTask, and the stream is started with the resulting task.
 */
#region

using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using DallaDex.Processing;
using IxdaVel.API;
using IxdaVel.Types;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Threading;
using NorleRo.Types;

#endregion

namespace DallaDex.Communication.Data;

public class ValidatingDataDownload : DataDownload
{
    /// <summary>
    /// Reads the same page range twice and reports the first read if both match byte for byte.
    /// Otherwise it takes a third read and picks each 32768-byte page where any two reads agree.
    /// Any failed read returns its exception at once, and nothing is reported for this part.
    /// </summary>
    private async Task<Failable> downloadWithValidation(IDeviceAccess access,
                                                        VASDataType type,
                                                        IPage page,
                                                        ProgressSink<ByteArray> sink,
                                                        ValidationTracker tracker)
    {
        var sampleA = await access.Access(api => api.ReadData((HardwareIdentifier) access.Device, type, page.PageNumber,
                                                              page.AmountPages));

        if (sampleA.Failed) return sampleA.Exception;

        var sampleB = await access.Access(api => api.ReadData((HardwareIdentifier) access.Device, type, page.PageNumber,
                                                              page.AmountPages));

        if (sampleB.Failed) return sampleB.Exception;

        if (sampleB.Value.SequenceEqual(sampleA.Value))
        {
            sink.Increment(sampleA.Value);
            return true;
        }

        var sampleC = await access.Access(api => api.ReadData((HardwareIdentifier) access.Device, type, page.PageNumber,
                                                              page.AmountPages));

        if (sampleC.Failed) return sampleC.Exception;

        ByteArrayVector buffer = new();
        // Stands in for a page on which all three reads differ. It is 32768 bytes of 0xFF, the
        // same length as a real page, so later offsets in the flattened buffer stay aligned.
        ByteArray       error  = new ByteList(0).SetLength(32768, (byte) 0xFF);

        for (int round = 0;
             round < page.AmountPages;
             round++)
        {
            // Absolute page number for the tracker. With PageNumber 10, round 1 slices bytes 32768
            // to 65535 and records page 11 if no two reads agree.
            int secA = round + page.PageNumber;
            int secs = 32768;

            ByteArray sectorA = sampleA.Value.Slice(round * secs, secs);
            ByteArray sectorB = sampleB.Value.Slice(round * secs, secs);
            ByteArray sectorC = sampleC.Value.Slice(round * secs, secs);

            // Pairs are tried in the order A=B, B=C, C=A and the first match supplies the page, so
            // one bad read out of three is outvoted.
            if (sectorA.SequenceEqual(sectorB))
                buffer.Add(sectorA);
            else if (sectorB.SequenceEqual(sectorC))
                buffer.Add(sectorB);
            else if (sectorC.SequenceEqual(sectorA))
                buffer.Add(sectorC);
            else
            {
                tracker.VolatileSectors.Add(secA);
                buffer.Add(error);
            }
        }

        // The whole part goes out as one increment, only after every page in it has been decided.
        sink.Increment(buffer.Flatten());
        return true;
    }

    /// <summary>
    /// Validating overload. A null tracker is replaced by a new one, which is attached to the
    /// returned stream as Validations and collects the unresolved page numbers.
    /// </summary>
    public IDownloadStream DownloadData(IDeviceIdentifier id,
                                        IDataContent content,
                                        int resumeSector,
                                        Action<ByteArray>? sink,
                                        ValidationTracker? tracker)
    {
        tracker = tracker ?? new ValidationTracker();

        DownloadStream downloader = new(new CancelTokenSource(), id) {Validations = tracker};

        ProgressSink<ByteArray> _sink = new(downloader.OnNext, sink);

        // currentIndex comes back as the part index for resumeSector, and the parts before it are
        // skipped.
        var parts = downloadSplitter.SplitRequest(content, id.CommType, resumeSector, out var currentIndex);
        var headerSent = false;

        _sink.Resume = new Progress
        {
            Start = 00,
            Current = currentIndex,
            End = parts.Count
        };

        // currentIndex and headerSent live in this closure. Another invocation of the same
        // function therefore starts at the part that was in progress and does not send the header
        // a second time.
        DeviceAccessFunction task = async access =>
        {
            // A header is produced only when the download begins at the first part, so a resumed
            // download never gets one.
            if (!headerSent && currentIndex == 0 && IncludeFileHeader && BinaryFileHeaderCreator.DataTypeWithHeader(content.DataType))
            {
                var header = await headerAccess.GenerateDataHeader(content.DataType).InvokeTraced(access);
                if (header.Failed) return new Exception("Error generating header data", header.Exception);

                _sink.ReportProgress(0, header);
                headerSent = true;
            }

            for (int i = currentIndex;
                 i < parts.Count;
                 i++)
            {
                currentIndex = i;

                var current = parts[i];

                var fail = await downloadWithValidation(access, content.DataType, current, _sink, tracker);
                if (fail.Failed) return fail.Exception;
            }

            return true;
        };

        downloader.Start(StartTask(id, task, $"Download {content.DataType} from {id.FriendlyName()}"));

        return downloader;
    }

    /// <summary>
    /// Plain overload: each part is read once and reported as read, with no comparison, tracker or
    /// filler pages.
    /// </summary>
    [SuppressMessage("ReSharper", "MergeIntoPattern")]
    public IDeviceStream DownloadData(IDeviceIdentifier id,
                                      IDataContent content,
                                      int resumeSector,
                                      Action<ByteArray>? sink)
    {
        DeviceStream downloader = new(new CancelTokenSource(), id);

        ProgressSink<ByteArray> _sink = new(downloader.OnNext, sink);

        var parts = downloadSplitter.SplitRequest(content, id.CommType, resumeSector, out var currentIndex);
        var headerSent = false;

        _sink.Resume = new Progress
        {
            Start = 00,
            Current = currentIndex,
            End = parts.Count
        };

        DeviceAccessFunction access = async access =>
        {
            Failable<ByteArray> fail;

            if (!headerSent && currentIndex == 0 && IncludeFileHeader && BinaryFileHeaderCreator.DataTypeWithHeader(content.DataType))
            {
                fail = await headerAccess.GenerateDataHeader(content.DataType).InvokeTraced(access);
                if (fail.Failed) return new Exception("Error generating header data", fail.Exception);

                _sink.ReportProgress(0, fail);
                headerSent = true;
            }

            for (int i = currentIndex;
                 i < parts.Count;
                 i++)
            {
                currentIndex = i;

                var current = parts[i];

                fail = await access.Access(api => api.ReadData(
                                               (HardwareIdentifier) access.Device,
                                               content.DataType,
                                               current.PageNumber,
                                               current.AmountPages));

                if (fail.Failed(out var error)) return error;

                _sink.Increment(fail);
            }

            return true;
        };

        // Unlike the validating overload, this returns the value from Start instead of the stream
        // object itself.
        return downloader.Start(StartTask(id, access, $"Download {content.DataType} from {id.FriendlyName()}"));
    }
}
