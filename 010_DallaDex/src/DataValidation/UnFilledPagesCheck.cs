/*
 * Scans a file in 32 KB sectors of 512-byte pages, reading at most 2949120 bytes, which is 90
 * sectors. A sector counts as invalid when its first page is all 0xFF bytes. A page counts as
 * blank when every byte is 0x00. CheckForUnfilledPages turns the two counts into a message string
 * or true.
 */
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Linq;

namespace DallaDex.DataValidation;

public sealed class UnfilledPagesCheck
{
    private const int PageSize = 512;
    private const int SectorSize = 32 * 1024;                   // 32 KB
    private const int Around3MB = 2949120;

    public Validation CheckForUnfilledPages(FilePath filePath, bool hasHeader, Action isAlive = null)
    {
        isAlive ??= () => { };

        var result = checkFile(filePath, hasHeader, isAlive);

        int invalid = result.invalidSectors;
        int blank = result.blankPages;

        // The case order decides the text. Invalid 2 and blank 3 gives "2 invalid sectors, 3
        // sectors are blank (0x00)". Invalid 0 and blank 3 gives "3 blank sectors". Only when both
        // counts are zero is the result true.
        return invalid switch
        {
            > 0 and var _ when blank > 0 => $"{invalid} invalid sectors, {blank} sectors are blank (0x00)",
            > 0 => $"{invalid} invalid sectors",
            _ when blank > 0 => $"{blank} blank sectors",
            _ => true

        };
    }

    private (int invalidSectors, int blankPages) checkFile(FilePath filePath, bool HasHeader, Action isAlive = null)
    {
        isAlive ??= () => { };

        // Get file length
        var length = filePath.FileLength();

        // Calculate how much to check (up to ~3MB max limit)
        int maxCheck = length < Around3MB ? (int)length : Around3MB;

        int invalidSectors = 0;
        int blankPages = 0;

        // With a header the first page, which holds the header, is skipped.
        var streamSource = HasHeader ?
            filePath.StreamBytes(maxCheck, SkipFirstNBytes: PageSize) :
            filePath.StreamBytes(maxCheck, SkipFirstNBytes: 0);

        List<int> pages = [];

        int i = 0;
        foreach (var chunk in streamSource)
        {
            foreach (var sector in chunk.Batch(SectorSize, false, false))
            {
                // Check for incorrectly saved pages
                if (sector.Slice(0, PageSize).AllFF())
                {
                    invalidSectors++;
                }

                // A 32 KB sector holds 64 pages. The counter i runs across every sector, so each
                // page gets a running index from the start of the checked data.
                foreach (var page in sector.Batch(PageSize, false, false))
                {
                    if (page.All00())
                    {
                        pages.Add(i);
                        blankPages++;
                    }
                    i++;
                }
            }
        }
        
        return (invalidSectors, blankPages);
    }
   
    static UnfilledPagesCheck instance = new UnfilledPagesCheck();
}
