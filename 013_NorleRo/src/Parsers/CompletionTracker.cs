/*
 * Checks an ordered list of enum steps, each with a condition, to tell whether a step and all
 * steps before it hold, or which step is the first to fail.
 */
namespace NorleRo.Parsers;

///<summary>
///last item is the final tracker, when all is done
///</summary>
public class CompletionTracker<TEnum>
    where TEnum : Enum
{
    public required (TEnum @enum, Func<bool> condition)[] Order = [];

    public bool IsDone(TEnum value)
    {
        foreach (var step in Order)
        {
            // Later steps are never checked; a value not in the list needs every step to hold.
            if (step.@enum.Equals(value))
                return step.condition();

            if (!step.condition())
                return false;
        }

        return true;
    }

    public bool IsNotDone(out TEnum current)
    {
        current = default;

        foreach (var step in Order)
        {
            if (!step.condition())
            {
                current = step.@enum;
                return true;
            }
        }

        return false;
    }
}
