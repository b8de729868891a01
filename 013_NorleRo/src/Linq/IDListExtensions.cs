/*
 * Extension methods that treat an IList of IHasID items as keyed by ID, comparing IDs with ==.
 * AddOrReplace calls AddOrReplacebyID with the list's own Add. That method checks ContainsID, then
 * either swaps the matching entry in place through ReplaceID or passes the item to the add
 * delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Interfaces;

namespace NorleRo.Linq
{
    //Replacement by ID using IHasID
    public static class IDListExtensions
    {
        public static void RemoveID<TType>(this IList<TType> self, TType item) where TType : IHasID => self.RemoveFirstWhere(t => t.ID == item.ID);
        public static bool ContainsID<TType>(this IList<TType> self, IHasID item) where TType : IHasID => self.Any(l => l.ID == item.ID);
        public static void AddOrReplace<TType>(this IList<TType> self, TType item) where TType : IHasID => self.AddOrReplacebyID(item, self.Add);
        /// <summary>
        /// addDelegate runs only when no element shares the item's ID, so callers can route new
        /// items through their own add logic.
        /// </summary>
        public static void AddOrReplacebyID<TType>(this IList<TType> self, TType item, Action<TType> addDelegate) where TType : IHasID
        {
            if (self.ContainsID(item))
            {
                self.ReplaceID(item);
            }
            else
            {
                addDelegate(item);
            }
        }
        /// <summary>
        /// Returns the position of the first element whose ID equals the item's ID, found through
        /// the list's own IndexOf, or -1 when no ID matches.
        /// </summary>
        public static int IndexOf<TType>(this IList<TType> self, TType item) where TType : IHasID
        {
            int idx = -1;
            var match = self.Where(i => i.ID == item.ID).FirstOrDefault();
            if (match != null) idx = self.IndexOf(match);
            return idx;
        }
        public static void ReplaceIndex<TType>(this IList<TType> self, int index, TType item) where TType : IHasID
        {
            if (self.Count <= index)
            {
                self.Add(item);

            }
            self.RemoveAt(index);
            self.Insert(index, item);
        }
        public static void ReplaceID<TType>(this IList<TType> self, TType item) where TType : IHasID
        {
            // The index reported by searchIndexAndRemove is reused so the new item takes the old
            // entry's position; a negative index inserts nothing.
            int s_index = self.searchIndexAndRemove(i => i.ID == item.ID);
            //Insert on last found index idx in ins
            if (s_index >= 0) self.Insert(s_index, item);
        }
    }
}
