namespace LanmeDex.Types.Filters
{
    /// <summary>
    /// A filter condition given as a method.
    /// </summary>
    public delegate bool FilterDelegate<TArg>(TArg Argument);
}
