/*
 * A page request made of a first page number and the count of pages it spans.
 */
using NorleRo.Linq;

namespace DallaDex.Data
{
    public interface IPage
    {
        int PageNumber { get; }

        int AmountPages { get; }
    }
}
