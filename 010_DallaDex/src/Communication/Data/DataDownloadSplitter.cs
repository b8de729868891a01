/*
 * Cuts a download of IDataContent into contiguous page ranges from page zero, sized per link, and
 * aligns single requests to device block rules. SplitRequest picks the cut from the CommType: BLE
 * batches of 32 half-size units, USB single pages, and otherwise up to 4096 pages per range.
 * AlignRequest widens one range.
 */
using DallaDex.Data;
using IxdaVel.Types;
using LanmeDex.Data;
using LanmeDex.DeviceConfiguration;
using NorleRo.Types;

namespace DallaDex.Communication.Data;

public sealed class DataDownloadSplitter
{
    public int PreferedAmountPages { get; set; } = 640;

    public int LimitFactor { get; init; } = 31;

    private const int SECTOR_MINIMUM = 64;
    private const int UPPER_LIMIT = 4 * 1024;
    
    private record page(int PageNumber, int AmountPages) : IPage;
    
    /// <summary>
    /// Lazily yields ranges of PageMax pages plus a shorter final remainder: PageTotal 10 with
    /// PageMax 4 gives (0,4),(4,4),(8,2), and PageTotal 0 gives nothing; PageMax must be positive
    /// for current to advance.
    /// </summary>
    private IEnumerable<IPage> splitMax(int PageTotal, int PageMax)
    {
        int current = 0;
        while (current < PageTotal)
        {
            if (PageTotal - current >= PageMax)
            {
                yield return new page(current, PageMax);
                current += PageMax;
            }
            else
            {
                yield return new page(current, PageTotal - current);
                yield break;
            }
        }
    }
    
    
    public List<IPage> SplitRequest(IDataContent content, CommType commType)
    {
        if (content.Value == 0)
        {
            return [];
        }

        if (commType == CommType.BLE)
        {
            return bleSplitter(content);
        }
        if (commType == CommType.USB)
        {
            // USB reads one page per request, so 5 pages become five ranges of one page each.
            return splitMax(content.NormalizeToPages(), 1).ToList();
        }
        
        return splitMax(content.NormalizeToPages(), UPPER_LIMIT).ToList();
        
    }

    private delegate List<IPage> SplitterDelegate(IDataContent content);
    
    /// <summary>
    /// Same cutting as splitMax but eager: a pageBatchSize of 64 over 150 pages gives
    /// (0,64),(64,64),(128,22).
    /// </summary>
    private List<IPage> split(int pageBatchSize, int pageTotal)
    {
        var total = pageTotal;
        var fileparts = new List<IPage>();

        Action<int, int> push = delegate (int start, int amount)
        {
            fileparts.Add(new page(start, amount));
            
        };
        
        var startAt = 0;
        while (total > 0)
        {
            if (total <= pageBatchSize)
            {
                push.Invoke(startAt, total);
                break;
            }
            push.Invoke(startAt, pageBatchSize);
            startAt += pageBatchSize;
            total -= pageBatchSize;

        }
        return fileparts;
    }
    
    private List<IPage> pageSplitter(IDataContent content)
    {
        var pageBatchSize = preferedPageCount(content);

        // preferedPageCount never returns less than 64, so after this cap the batch is always
        // exactly 64.
        if (pageBatchSize > SECTOR_MINIMUM)
        {
            pageBatchSize = SECTOR_MINIMUM;
        }
        return split(pageBatchSize, content.NormalizeToPages());
    }

    private int preferedPageCount(IDataContent content)
    {
        // Rounds the preference down to whole 64-page sectors: 640 gives 10 (640 pages), 1000
        // gives 15 (960), which is capped to 10 for databases, and values below 64 give 1.
        var multiplier = PreferedAmountPages / SECTOR_MINIMUM;
        if (content.DataType == VASDataType.DATABASE && multiplier > 10)
        {
            multiplier = 10;
        }

        if (multiplier < 1)
        {
            multiplier = 1;
        }


        return multiplier * SECTOR_MINIMUM;
    }
    
    private List<IPage> sectorSplitter(IDataContent content)
    {
        var pageBatchSize = preferedPageCount(content);
        // Raises the batch to the content's minimum request size, so only the last range can be
        // shorter than that.
        if (pageBatchSize < content.Alignment.MinAmountPages)
        {
            pageBatchSize = content.Alignment.MinAmountPages;
        }

        return split(pageBatchSize, content.NormalizeToPages());
    }

    private List<IPage> bleSplitter(IDataContent content)
    {
        var result = new List<IPage>();
        if (content.Value == 0)
        {
            return result;
        }
        
        var pages = content.NormalizeToPages();
        // BLE chunks count half-size units, so the page total is halved and rounded up when the
        // page total is odd.
        var adjustedToHalfSizePages = pages / 2;
        if (pages % 2 != 0)
        {
            adjustedToHalfSizePages++;
        }

        // Batches and start positions count half-size units: 65 pages become 33 units, split as
        // (0,32),(32,1); exactly 32 units give one full batch, because the check is strictly
        // less-than.
        var batchSize = 32;
        
        void push(int start, int amount)
        {
            result.Add(new page(start, amount));
        }
        
        var startAtPage = 0;
        while (adjustedToHalfSizePages > 0)
        {
            if (adjustedToHalfSizePages < batchSize)
            {
                push(startAtPage, adjustedToHalfSizePages);
                break;
            }
            
            push(startAtPage, batchSize);
            startAtPage += batchSize;
            adjustedToHalfSizePages -= batchSize;
        } 
        
        return result;
    }

    

    private IPage alignRequestBLE(IPage request)
    {
        // Halves the page count rounding up, as bleSplitter does, but keeps PageNumber unchanged:
        // (7,5) becomes (7,3).
        var amountPages = request.AmountPages / 2;
        if (request.AmountPages % 2 != 0)
        {
            amountPages++;
        }
        
        return new page(request.PageNumber, amountPages);
    }
    
    public IPage AlignRequest(IPage request, IPageAlignment alignment, CommType commType)
    {
        if (commType == CommType.BLE)
        {
            return alignRequestBLE(request);
        }
        
        var blockSize = alignment.BlockSize;
        var minAmountPages = alignment.MinAmountPages;
        if (blockSize == 1 && minAmountPages == 1)
        {
            return request;
        }
        var pageNo = request.PageNumber;
        var pageAmount = request.AmountPages;
        // Moves the start down to a multiple of MinAmountPages, growing the amount by the same
        // count so the old end stays covered, then pads up to a multiple of BlockSize: (5,10) with
        // minimum 4 and block 8 becomes (4,11), then (4,16).
        while (pageNo % minAmountPages != 0)
        {
            pageNo--;
            pageAmount++;
        }
        while (pageAmount % blockSize != 0)
        {
            pageAmount++;
        }
        return new page(pageNo, pageAmount);
    }
}
