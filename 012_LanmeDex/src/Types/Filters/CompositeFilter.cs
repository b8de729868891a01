/*
 * Combines filters with AND: an argument passes only when every contained filter accepts it, and
 * an empty composite accepts everything.
 */
using System.Linq;

namespace LanmeDex.Types.Filters
{
    public class CompositeFilter<TArg> : NorleRo.Classes.CompositeObject<IFilter<TArg>>, IFilter<TArg>
    {
        protected bool OnlyOneOfEachFilterType = false;

        public bool isSatisfied(TArg Argument)
            => base.items.Count == 0 || base.items.All(f => f.isSatisfied(Argument));

        public void Add(IFilter<TArg> filter)
        {
            // When only one filter per type is wanted, the first existing filter of the same
            // runtime type is dropped before the new one is added.
            if (OnlyOneOfEachFilterType) remove(filter);
            base.items.Add(filter);
        }

        public void Remove<TFilter>() where TFilter : IFilter<TArg>
        {
            IFilter<TArg> itemToRemove = base.items.Where(f => ((f.GetType() == typeof(TFilter)))).FirstOrDefault()!;
            if (itemToRemove != null) base.items.Remove(itemToRemove);
        }

        public void Remove<TFilter>(TFilter filter) where TFilter : IFilter<TArg> => remove(filter);
        private void remove<TFilter>(TFilter filter) where TFilter : IFilter<TArg>
        {
            // Matching is by exact runtime type, not by instance, so the first filter of the given
            // filter's type is removed even if it is a different object.
            IFilter<TArg> itemToRemove = base.items.Where(f => ((f.GetType() == filter.GetType()))).FirstOrDefault()!;
            if (itemToRemove != null) base.items.Remove(itemToRemove);
        }
    }
}
