/*
 * Combines filter delegates with AND: the argument passes when every delegate returns true, or
 * when there are no delegates.
 */
using System.Linq;

namespace LanmeDex.Types.Filters
{
    public class CompositeFilterDelegate<TArg> : NorleRo.Classes.CompositeObject<FilterDelegate<TArg>>, IFilter<TArg>
    {
        public bool isSatisfied(TArg Argument)
            => base.items.Count == 0 || base.items.All(delegateFilter => delegateFilter.Invoke(Argument));
    }

    public class wateer
    {
    }
}
