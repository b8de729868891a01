/*
 * A start and end date span, plus labels for kinds of overlap between spans.
 */
namespace NorleRo.Classes;
public interface IDateRange
{
    DateTime StartDate { get; }
    DateTime EndDate { get; }

}
public enum DateRangeOverlap
{
    Starts,
    Ends,
    Contains,
    None,
}
