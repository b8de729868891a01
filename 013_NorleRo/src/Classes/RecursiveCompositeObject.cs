/*
 * A CompositeObject over TInterface that can tell whether its items are themselves composites.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Reflexion;

namespace NorleRo.Classes
{
    public class RecursiveCompositeObject<TInterface> : CompositeObject<TInterface>, IRecursiveCompositeInterface<TInterface>
    {
        public void Add(params TInterface[] items) => AddRange(items);

        /// <summary>
        /// Checks only the runtime type of the first item and returns false when the list is empty.
        /// </summary>
        public bool ContainsSomeMore => items.Count() > 0 && items.First().GetType().HasBaseType<CompositeObject<TInterface>>();

        private bool deepCheck()
        {
            if (items.Count() <= 0) return false;

            var firstItemType = items.First().GetType();
            if (!firstItemType.HasBaseType<CompositeObject<TInterface>>()) return false;

            // Compares only type names, so types with the same name in different namespaces count
            // as equal.
            return items.All(item => item.GetType().Name == firstItemType.Name);
        }

        public RecursiveCompositeObject() : base(Array.Empty<TInterface>()) { }
        public RecursiveCompositeObject(params TInterface[] args) : base(args) { }
        public RecursiveCompositeObject(IEnumerable<TInterface> args) : base(args) { }
    }
}
