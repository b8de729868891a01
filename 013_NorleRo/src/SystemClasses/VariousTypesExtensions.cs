/*
 * Small checks on Range, TimeSpan and generic values, plus cancellation exception builders.
 */
using System.Dynamic;

namespace NorleRo.SystemClasses;

public static class VariousTypesExtensions
{
    /// <summary>
    /// Counts both ends: 2..5 gives 4. Only the index values are read, so from-end markers are not
    /// honored.
    /// </summary>
    public static int Count(this Range range) => range.End.Value - range.Start.Value + 1;

    /// <summary>
    /// Zero and negative spans both count as undefined.
    /// </summary>
    public static bool IsDefined(this TimeSpan span) => span.TotalMilliseconds > 0;

    /// <summary>
    /// Null gives false, and so does the type's default: 0 for int returns false.
    /// </summary>
    public static bool NotNullOrDefault<TItem>(this TItem element)
    {
        TItem defaultValue = default;

        if (element != null)
            return !element.Equals(defaultValue);

        return false;
    }
}


/// <summary>
/// Both methods build the same OperationCanceledException, e.g. "Operation has been canceled by
/// user."
/// </summary>
public static class CancelFeedbackExtension
{
    private static OperationCanceledException userCancelException(string what) => new($"{what} has been canceled by user.");

    public static Exception AsException(this Threading.ICancelRequest self,string whatHasBeenCanceled = "Operation") => userCancelException( whatHasBeenCanceled );

    public static Exception CancelException(this CancellationToken self, string whatHasBeenCanceled = "Operation") => userCancelException(whatHasBeenCanceled);

}
