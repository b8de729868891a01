/*
 * Finds items in a sequence by predicate, ID or name. Get returns the first match or default.
 * TryGet wraps Get and reports success only when the match is neither null nor the type's default.
 * The ID and name lookups just build predicates and pass them to Get or TryGet.
 */
using NorleRo.Generics;
namespace NorleRo.Linq
{
    public static class LinqGetterExtensions
    {
        public static bool TryGetID<TIDone>(this IEnumerable<TIDone> self, int id, out TIDone result)
            where TIDone : Interfaces.IHasID
        => self.TryGet(p => p.ID == id, out result);
        public static bool TryGetID<TIDone, TIDtwo>(this IEnumerable<TIDone> self, TIDtwo search, out TIDone result)
            where TIDone : Interfaces.IHasID
            where TIDtwo : Interfaces.IHasID
        => self.TryGet(p => p.ID == search.ID, out result);
        public static TItem GetID<TItem>(this IEnumerable<TItem> self, Interfaces.IHasID id)
            where TItem : NorleRo.Interfaces.IHasID
        => self.Get(item => item.ID == id.ID);
        public static TItem Get<TItem>(this IEnumerable<TItem> self, Predicate<TItem> elementFinder)
        {
            // Any reads the first element, and Where then enumerates the source again from the
            // start. An empty source returns default without calling the predicate.
            var isAnyElement = self.Any();
            return isAnyElement
                ? self.Where(enumItem => elementFinder(enumItem)).FirstOrDefault()
                : default;
        }
        public static bool TryGet<TItem>(this IEnumerable<TItem> self, string name, out TItem value)
            where TItem : Interfaces.IHasName
        => self.TryGet(e => e.Name == name, out value);
        public static bool TryGet<TItem>(this IEnumerable<TItem> self, Predicate<TItem> elementFinder, out TItem element)
        {
            element = self.Get(elementFinder);
            // A match that equals the default counts as not found. For example, in ints [0, 5]
            // with predicate x == 0, element becomes 0 and the method returns false.
            return (element is not null && !EqualityComparer<TItem>.Default.Equals(element, default));
        }
        public static IEnumerable<TItem> GetAll<TItem>(this IEnumerable<TItem> self, Predicate<TItem> elementFinder)
        {
            var isAnyElement = self.Any();
            // A non-empty source gets a lazy query; an empty source gets an empty array instead.
            return isAnyElement
                ? self.Where(enumItem => elementFinder(enumItem))
                : Array.Empty<TItem>();
        }
    }
}
