/*
 * Downloads device data as byte chunks, one device read per page range from the shared splitter,
 * feeding each chunk through a ProgressSink to both the returned stream and the caller's sink. An
 * optional file header goes first on a fresh download. A resume maps a sector to a part index and
 * trims that part to start at the sector's first page.
 */
using IxdaVel.API;
using IxdaVel.Communication;
using IxdaVel.Exceptions;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Tracing;
using NorleRo.Types;
using DallaDex.Data;
using DallaDex.Processing;

namespace DallaDex.Communication.Data;

public class DataDownloadTask : DeviceAccessControl
{
    /// <summary>
    /// One splitter instance is shared by every DataDownloadTask.
    /// </summary>
    private static DataDownloadSplitter downloadSplitter = new DataDownloadSplitter {
        PreferedAmountPages = 640
    };
    
    
    private static BinaryFileHeaderCreator headerAccess = new BinaryFileHeaderCreator();
    
    public bool IncludeFileHeader { get; init; }
    
    public IDeviceStream DownloadData(IDeviceIdentifier id, IDataContent content, int resumeSector, Action<ByteArray> sink)
    {

        var source = IEventSource.Create("Download Data");
        var _stream = new DeviceStream(source, id);
        
        var _sink = new ProgressSink<ByteArray>(_stream.OnNext, sink);
        
        var parts = downloadSplitter.SplitRequest(content, id.CommType, resumeSector, out var resumeIndex);
        // Progress counts part indexes, so a resumed download already counts resumeIndex parts as
        // done.
        _sink.Resume = new Progress { Start = 0, Current = resumeIndex, End = parts.Count };

        var currentIndex = resumeIndex;
        // currentIndex and headerSent live outside doDownload, so if the delegate runs again it
        // continues at the last attempted part and does not resend the header.
        var headerSent = false;
        
        async Task<Failable> doDownload(IDeviceAccess access)
        {
            if (!headerSent && currentIndex == 0 && IncludeFileHeader && BinaryFileHeaderCreator.DataTypeWithHeader(content.DataType))
            {
                var fileheader = await HardwareDeviceAccess.InvokeTraced(headerAccess.GenerateDataHeader(content.DataType), access, "DownloadData", "headerAccess.GenerateDataHeader(content.DataType)");
                if (fileheader.Failed)
                {
                    return new Exception("Error generating header data", fileheader.Exception);
                }
                // The header is reported without advancing the part count.
                _sink.ReportProgress(0, (ByteArray)fileheader);
                headerSent = true;
            }
            

            for (var i = currentIndex; i < parts.Count; i++)
            {
                if (source.CancelationRequested)
                {
                    return new OperationCanceledException("Data download has been canceled by user");
                }
                // Stored before the read, so a failed part is the one a later run starts with.
                currentIndex = i;
                var current = parts[i];

                var dataread = await access.Access(api => api.ReadData((HardwareIdentifier)access.Device, content.DataType, current.PageNumber, current.AmountPages),"DownloadData");
                    
                // The first failed read ends the download with its exception; later parts are not
                // read.
                if(dataread.Failed(out var ex)) return ex;

                _sink.Increment((ByteArray)dataread);
            }

            return true;
        }

        return _stream.Start(StartTask(id, doDownload, $"Download {content.DataType} from {id.FriendlyName()}", "DownloadData"));
    }

    
    public IDeviceStream DownloadData(IDeviceIdentifier id, IDataContent content, Action<ByteArray> sink)
        => DownloadData(id, content, 0, sink);
}

public class DownloadSplitterRevised
{
    
}

public static class DataDownloadSplitterExtensions
{
    
    public static List<IPage> SplitRequest(this DataDownloadSplitter self, IDataContent content, CommType commtype, int resumeSector, out int resumeIndex)
    {
        var list = self.SplitRequest(content, commtype);
        
        if (resumeSector == 0)
        {
            resumeIndex = 0;
            return list;
        }
        
        // The resume page is resumeSector times MinAmountPages: sector 2 with a minimum of 40
        // gives page 80.
        var resumePage = resumeSector * content.Alignment.MinAmountPages;
        resumeIndex = 0;
        // Finds the last part starting at or before the resume page: with parts
        // (0,64),(64,64),(128,22) and page 80 the loop stops at index 2, then steps back to 1.
        while (resumeIndex < list.Count)
        {
            if (list[resumeIndex].PageNumber > resumePage)
            {
                break;
            }

            resumeIndex++;
        }
        
        resumeIndex--;

        if (resumeIndex >= list.Count)
        {
            return list;
        }
        
        if (list[resumeIndex].PageNumber == resumePage)
        {
            return list;
        }

        var entry = list[resumeIndex];
        var resEnd = entry.PageNumber + entry.AmountPages;
        if (resEnd <= resumePage)
        {
            resumeIndex += 10;
            return list;
        }

        // A resume inside a part replaces it with a range from the resume page to the part's old
        // end, so (64,64) becomes (80,48).
        var resumeEntry = new PageRange(resumePage, resEnd - resumePage);
        list[resumeIndex] = resumeEntry;

        return list;
    }
}
