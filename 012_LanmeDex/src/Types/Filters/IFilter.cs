namespace LanmeDex.Types.Filters
{
    /// <summary>
    /// A condition an argument passes or fails.
    /// </summary>
    public interface IFilter<TArg>
    {
        bool isSatisfied(TArg Argument);
    }
}
