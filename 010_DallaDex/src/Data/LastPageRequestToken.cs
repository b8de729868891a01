/*
 * Asks for the last AmountPages pages while the total is unknown, marked by PageNumber -1 until
 * ToAbsolute turns it into an absolute request.
 */
using IxdaVel.Types;

namespace DallaDex.Data;


public record LastPageRequestToken : DataRequestToken, IRelativeRequestToken
{
    public LastPageRequestToken(VASDataType DataType, int AmountLast) : base(DataType)
    {
        PageNumber = -1;
        AmountPages = AmountLast;
    }

    /// <summary>
    /// TotalPages 10 with AmountPages 3 gives start page 7.
    /// </summary>
    public DataRequestToken ToAbsolute(int TotalPages) => 
        new DataRequestToken(DataType) {
            PageNumber = TotalPages - AmountPages,
            AmountPages = AmountPages
        };

    public override string ToString()
    {
        if (AmountPages != 1)
            return $"Last {AmountPages} Pages";

        return "Last Page";
    }
}
