/*
 * Tokens naming which pages of a data type to request. A token is valid only when both its page
 * number and its page count are positive. AllPageRequestToken starts at 0/0 and converts to an
 * absolute token covering every page.
 */
using IxdaVel.Types;
using LanmeDex.Data;

namespace DallaDex.Data;

public record DataRequestToken(VASDataType DataType)
    : IPage
{
    public DataRequestToken(VASDataType DataType, int pageNumber, int amountPages)
        : this(DataType)
    {
        PageNumber = pageNumber;
        AmountPages = amountPages;
    }

    public bool IsValid => PageNumber > 0 && AmountPages > 0;

    public int PageNumber { get; init; }

    public int AmountPages { get; init; }

    /// <summary>
    /// Example: page 3 with 2 pages fits a total of 5, since 3+2=5, but not a total of 4.
    /// </summary>
    public bool InRange(int TotalPages)
        => PageNumber + AmountPages <= TotalPages;
}

public record AllPageRequestToken(VASDataType DataType)
   : DataRequestToken(DataType, 0, 0)
   , IRelativeRequestToken
{
    /// <summary>
    /// The token starts at page 0 with AmountPages equal to the total, e.g. 0 and 7 for TotalPages
    /// 7.
    /// </summary>
    public DataRequestToken ToAbsolute(int TotalPages)
      => new DataRequestToken(DataType)
      {
          PageNumber = 0,
          AmountPages = TotalPages
      };

    public override string ToString()
        => "All Pages";

};
