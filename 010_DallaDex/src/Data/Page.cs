/*
 * Page stands for one page and PageRange for AmountPages consecutive pages from PageNumber. Create
 * chooses between them by count, and the Selection overload makes one Page per number and merges
 * them through Optimize. IDs keep the two apart: a single page sets the sign bit, so its ID is
 * negative, while a range packs the count above bit 16 and the start below.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using IxdaVel.Types;
using LanmeDex.Data;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Types.Integer;

namespace DallaDex.Data;


public record Page : IHasID, IPage
{
    public Page(int PageNumber)
    {
        this.PageNumber = PageNumber;
        this.ID = idContructor(PageNumber);
    }

    /// <summary>
    /// Any amount other than 1, zero or negative included, yields a PageRange.
    /// </summary>
    public static Page Create(int page, int amount)
    {
        if (amount != 1)
            return new PageRange(page, amount);
        else
            return new Page(page);
    }

    
    /// <summary>
    /// Create a list of Pages from a selection. 
    /// </summary>
    /// <param name="sel"></param>
    /// <returns></returns>
    public static IEnumerable<IPage> Create(Selection sel) => 
        sel.Select(s => new Page(s))
            .Optimize();

    /// <summary>
    /// Construct the ID of the page.
    /// </summary>
    /// <param name="pageNumber"></param>
    /// <returns></returns>
    static int idContructor(int pageNumber) =>
        int.MinValue | pageNumber;

    public int PageNumber { get; init; }
    public virtual int ID { get; }
    public virtual int AmountPages { get; init; } = 1;


    public override string ToString() => $"Page {PageNumber}";

    public void Deconstruct(out int PageNumber) => PageNumber = this.PageNumber;
}

public record PageRange : Page
{

    public override int AmountPages { get; init; }

    /// <summary>
    /// Start 3 with count 2 gives (2 &lt;&lt; 16) | 3 = 131075.
    /// </summary>
    static int idContructor(int PageNo, int AmountPages) => 
        (AmountPages << 16) | PageNo;

    public override int ID { get; }

    public override string ToString() => $"Pages {PageNumber} - {PageNumber + AmountPages - 1}";

    public PageRange(int pageno, int Amount) : base(pageno) 
    {
        this.AmountPages = Amount;
        this.ID = idContructor(this.PageNumber, this.AmountPages);
    }

    /// <summary>
    /// One past the last page: start 3 with count 2 gives 5, while ToString prints Pages 3 - 4.
    /// </summary>
    public int MaxPage => PageNumber + AmountPages;
}
