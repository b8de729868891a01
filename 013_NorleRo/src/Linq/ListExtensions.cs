/*
 * Index-based helpers for lists: lookups by index or predicate, removal and replacement of a first
 * match, and popping from the front. Pop and its variants take element 0, so the list behaves
 * first-in-first-out, and every removal shifts later elements down by one. Most lookups return a
 * bool plus an out value, and the out value holds default or a fallback index on failure.
 */
using NorleRo.Extensions;
using NorleRo.Generics;
namespace NorleRo.Linq
{
    public static class ListExtensions
    {
        /// <summary>
        /// Returns the index where the match was removed, or -1. Breaking right after RemoveAt
        /// keeps the loop from walking the shifted indices. ReplaceWhere reuses that index to
        /// insert at the same spot.
        /// </summary>
        static internal int searchIndexAndRemove<TType>(this IList<TType> self, Predicate<TType> predicate)
        {
            int indexToRemove = -1;
            // Only the first match is taken, found by position.
            for (int i = 0; i < self.Count; i++)
            {
                if (predicate(self[i]))
                {
                    indexToRemove = i;
                    self.RemoveAt(indexToRemove);
                    break;
                }
            }
            return indexToRemove;
        }
        public static bool TryGetValueByIndex<TType>(this IReadOnlyList<TType> self, int index, out TType value)
            where TType : class
        {   // try get the value by the index
            value = default;
            // HasIndex accepts only 0 <= index < Count, so negative or too-large indices return
            // false with value left at default.
            if (self.HasIndex(index))
            {
                value = self[index];
                return true;
            }
            return false;
        }
        public static bool TryGetValue<TType>(this IReadOnlyList<TType> self, Predicate<TType> search, out TType firstFound)
            where TType : class
        {
            firstFound = default;
            foreach(var item in self)
            {
                if (search(item))
                {
                    firstFound = item;
                    return true;
                }
            }
            return false;
        }
        public static bool TryGetIndex<TType>(this IReadOnlyList<TType> self, Predicate<TType> search, out int index)
            where TType : class
        {
            // On failure index ends equal to Count, not -1. For example, 3 items with no match
            // leave index 3 and return false.
            index = 0;
            foreach (var item in self)
            {
                if (search(item))
                {
                    return true;
                }
                index++;
            }
            return false;
        }
        public static bool HasIndex<TType>(this IReadOnlyList<TType> self, int index)
        => index >= 0 && self.Count > index;

        public static int IndexOfID<TType>(this IList<TType> self, TType item)
            where TType : NorleRo.Interfaces.IHasID
        => (item is not null)
                ? self.IndexOf(v => v.ID == item.ID)
                : -1;
        public static int IndexOf<TType>(this IList<TType> self, Predicate<TType> predicate)
        {
            int ret = -1;
            int i = 0;
            // The loop does not stop at a match, so ret ends as the index of the last matching
            // item. For example, [a, b, a] matching a gives 2, and no match gives -1.
            // Pop(predicate) relies on this index.
            foreach (var item in self)
            {
                if (predicate(item))
                {
                    ret = i;
                }
                i++;
            }
            return ret;
        }
        public static TType Pop<TType>(this List<TType> self, Predicate<TType> predicate)
        {
            int index = self.IndexOf(predicate);
            if (index < 0)
                return default;
            var r = self[index];
            self.RemoveAt(index);
            return r;
        }
        public static bool TryPop<TType>(this List<TType> self, out TType next)
        {
            next = default;
            if (self.Count == 0)
                return false;
            // The item is removed even when it is null, and in that case the method returns false.
            next = self.Pop();
            return (next is not null);
        }
        public static Optional<TType> PopIfAvailable<TType>(this List<TType> self)
        => self.Any()
                ? self.Pop()
                : Optional<TType>.Empty;
        public static TType Pop<TType>(this List<TType> self)
        {
            // An empty list returns default instead of throwing.
            if (self.Count == 0)
                return default;
            var ret = self[0];
            // RemoveAt(0) shifts every remaining element, so the cost grows with Count.
            self.RemoveAt(0);
            return ret;
        }
        public static bool Peak<TType>(this List<TType> self, Predicate<TType> check)
        {
            if (self.Count == 0)
                return false;
            // Only the head is tested; the list is not changed.
            return check(self[0]);
        }
        public static bool PeakAndPop<TType>(this List<TType> self, Predicate<TType> check, out TType value)
        {
            value = default;
            // The head is removed only when it passes check, so a failing head stays in place.
            if (self.Peak(check))
            {
                value = self.Pop();
                return true;
            }
            return false;
        }
        public static void RemoveAllWhere<TType>(this List<TType> self, Predicate<TType> predicate)
        => self.RemoveAll(predicate);
        public static bool RemoveFirstWhere<TType>(this IList<TType> self, Predicate<TType> predicate)
        => self.searchIndexAndRemove(predicate) >= 0;
        public static void ReplaceWhere<TType>(this IList<TType> self, Predicate<TType> predicate, TType item)
        {
            var removeRet = self.searchIndexAndRemove(predicate);
            // The new item takes the removed element's position. With no match the list is
            // unchanged and item is not added.
            if (removeRet >= 0)
                self.Insert(removeRet, item);
        }
    }
}
