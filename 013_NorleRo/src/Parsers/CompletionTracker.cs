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
        foreach (var list in Order)
        {
            if (list.@enum.Equals(value))
                return list.condition();

            if (!list.condition())
                return false;
        }

        return true;
    }

    /// <summary>
    /// Gives the first step in Order whose condition is still false.
    /// </summary>
    public bool IsNotDone(out TEnum current)
    {
        current = default;

        foreach (var list in Order)
        {
            if (!list.condition())
            {
                current = list.@enum;
                return true;
            }
        }

        return false;
    }
}
