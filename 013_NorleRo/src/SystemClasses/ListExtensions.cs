/*
 * List helpers for predicate-based removal, lookup and popping from the front. The private
 * removedAtIndex removes the first match and reports its index, which RemoveFirstWhere turns into
 * a bool and ReplaceWhere uses to insert the new item in the same slot. Pop, TryPop and Peak treat
 * index 0 as the front, so a list used with them behaves as a queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Interfaces;

namespace NorleRo.SystemClasses;

public static class ListExtensions
{
    static int removedAtIndex<TType>(this IList<TType> self, Predicate<TType> predicate)
    {
        var removedAtIndex = -1;
        for (var i = 0; i < self.Count; i++)
        {
            if (!predicate(self[i])) continue;
            // A matching null entry stops the scan without being removed, so -1 comes back and
            // ReplaceWhere inserts nothing.
            if (self[i] != null)
            {
                // The slot of the first match is the one removed.
                removedAtIndex = i;
                self.RemoveAt(removedAtIndex);
            }
            break;
        }

        return removedAtIndex;
    }

    public static bool HasIndex<TType>(this List<TType> self, int index) =>index >= 0 && self.Count > index;

    public static int IndexOfID<TType>(this List<TType> self,TType? item) where TType : IHasID
        => item == null ? -1 : self.IndexOf(v => v.ID == item!.ID);
    
    /// <summary>
    /// The scan does not stop at a match, so the last match wins: for [3, 5, 5] and v == 5 the
    /// result is 2, and Pop with a predicate removes that last match.
    /// </summary>
    public static int IndexOf<TType>(this List<TType> self, Predicate<TType> predicate)
    {
        var index = -1;
        var i = 0;
        foreach (var item in self)
        {
            if (predicate(item)) index = i;
            i++;
        }

        return index;
    }

    public static TType? Pop<TType>(this List<TType> self, Predicate<TType> predicate) {
        var index = self.IndexOf(predicate);
        if (index < 0) return default(TType);
        var item = self[index];
        self.RemoveAt(index);
        return item;
    }

    public static bool TryPop<TType>(this List<TType> self, out TType? next) {
        next = default;
        // A null item at the front is still removed, yet TryPop returns false for it.
        return self.Count > 0 && (next = self.Pop()) != null;
    }

    public static TType? Pop<TType>(this List<TType> self) {
        if (self.Count == 0) return default(TType);
        var first = self[0];
        self.RemoveAt(0);
        return first;
    }

    public static bool Peak<TType>(this List<TType> self, Predicate<TType> check) {
        if(self.Count == 0) 
            return false;
        return check(self[0]);
    }

    public static bool PeakAndPop<TType>(this List<TType> self, Predicate<TType> check, out TType? value) {
        value = default(TType);
        if(self.Peak(check)) {
            value = self.Pop();
            return true;
        }
        return false;
    }

    public static void RemoveAllWhere<TType>(this List<TType> self, Predicate<TType> predicate)=> self.RemoveAll(predicate);

    public static bool RemoveFirstWhere<TType>(this IList<TType> self, Predicate<TType> predicate)
        => self.removedAtIndex(predicate) >= 0;

    public static void ReplaceWhere<TType>(this IList<TType> self, Predicate<TType> predicate, TType item)
    {
        var index = self.removedAtIndex(predicate);
        if (index >= 0) self.Insert(index, item);
    }
}
