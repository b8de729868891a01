/*
 * Name-based counterparts of the ID helpers. The query extensions test for or fetch an item by
 * Name on any IEnumerable. The list extensions add, replace or remove by Name, or key a dictionary
 * by Name. Names are compared with string ==, which is ordinal and case-sensitive, so "Item" and
 * "item" are different entries. The overloads taking an IHasName just forward its Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Extensions;
using NorleRo.Interfaces;

namespace NorleRo.Linq
{
    public static class IHasNameQueryExtensions
    {
        public static bool ContainsName<TSource>(this IEnumerable<TSource> self, string name) where TSource : IHasName => self.Any(source => source.Name == name);
        public static bool ContainsName<TType>(this IEnumerable<TType> self, IHasName item) where TType : IHasName => ContainsName(self, item.Name);
        public static bool TryGetName<TType>(this IEnumerable<TType> self, IHasName name, out TType item) where TType : IHasName => TryGetName(self, name.Name, out item);
        public static bool TryGetName<TType>(this IEnumerable<TType> self, string name, out TType item) where TType : IHasName => self.TryGet(f => f.Name == name, out item);
    }

    public static class IHasNameListExtensions
    {
        /// <summary>
        /// The dictionary key is taken from value.Name at this call, so an item whose Name changes
        /// later stays under its old key until it is added again.
        /// </summary>
        public static void AddOrUpdateName<TValue>(this IDictionary<string, TValue> self, TValue value) where TValue : IHasName => self.AddOrUpdate(value.Name, value);
        public static void RemoveName<TType>(this IList<TType> self, IHasName item) where TType : IHasName => self.RemoveFirstWhere(t => t.Name == item.Name);
        public static void AddOrReplaceByName<TType>(this IList<TType> self, TType item) where TType : IHasName
        {
            self.AddOrReplaceByName(item, self.Add);
        }
        /// <summary>
        /// Same flow as AddOrReplacebyID: replace in place when any element has the same Name,
        /// otherwise hand the item to addDelegate.
        /// </summary>
        public static void AddOrReplaceByName<TType>(this IList<TType> self, TType item, Action<TType> addDelegate) where TType : IHasName
        {
            if (self.ContainsName(item))
            {
                self.ReplaceName(item);
            }
            else
            {
                addDelegate(item);
            }
        }
        public static void ReplaceName<TType>(this IList<TType> self, TType item) where TType : IHasName
        {
            int s_index = self.searchIndexAndRemove(i => i.Name == item.Name);
            //Insert on last found index idx in ins
            if (s_index >= 0) self.Insert(s_index, item);
        }
    }
}
