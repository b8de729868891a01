/*
 * Attributes carrying page-alignment settings for a target. The abstract base starts PageSize,
 * MinAmountPages and BlockSize from one shared default PageAlignment. Each subclass overwrites
 * only the values its constructor takes, through the init setters. AllowMultiple is set, so one
 * target can carry several of these attributes.
 */
using LanmeDex.Data;

namespace LanmeDex.Types.Attributes;


[AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = true)]
public abstract class SectorInfoAttribute : Attribute,IPageAlignment
{
    private static PageAlignment DefaultAlignment = new();
    public int DataSize { get; set; }
    public int PageSize { get; init; } = DefaultAlignment.PageSize;
    public int MinAmountPages { get; init; } = DefaultAlignment.MinAmountPages;
    public int BlockSize { get; init; } = DefaultAlignment.BlockSize;
    protected SectorInfoAttribute() { }
}

public class SectorSizeAttribute : SectorInfoAttribute
{
    /// <summary>
    /// A DataSize of 0 leaves DataSize unchanged.
    /// </summary>
    public SectorSizeAttribute(int MinAmountPages, int PageSize = 512,int DataSize = 0)
    {
        this.MinAmountPages = MinAmountPages;
        // PageSize is always overwritten here, with 512 when the argument is omitted, so the
        // shared default never survives.
        this.PageSize = PageSize;
        if (DataSize != 0)
            this.DataSize = DataSize;
    }
}

public class PageSizeAttribute : SectorInfoAttribute { 
    public PageSizeAttribute(int PageSize) { 
        this.PageSize = PageSize;
    }
}
public class BlockSizeAttribute : SectorInfoAttribute,IPageAlignment
{
    /// <summary>
    /// Blocks sets BlockSize, and MinAmountPages keeps the shared default; PageSize again falls
    /// back to 512 rather than the default alignment.
    /// </summary>
    public BlockSizeAttribute(int Blocks, int PageSize = 512)
    {
        BlockSize = Blocks;
        this.PageSize = PageSize;
    }
}
