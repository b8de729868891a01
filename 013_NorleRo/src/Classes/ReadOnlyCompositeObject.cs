/*
 * Keeps items in a list and hands them out through enumeration. Every add path, the constructors
 * included, ends in the virtual Add(TObj), so an override sees each item.
 */
using MoreLinq;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Testing;

namespace NorleRo.Classes
{
    [System.Diagnostics.DebuggerStepThrough]
    [TestNote.UntestedDebuggerSkip]
    public class ReadOnlyCompositeObject<TObj> : ICompositeObject<TObj>
    {
        protected List<TObj> items = new List<TObj>();
        public ReadOnlyCompositeObject() { }

        public ReadOnlyCompositeObject(params TObj[] args)
        {
            foreach (var comp in args)
                Add(comp);
        }
        /// <summary>
        /// The sequence is enumerated once, into an array, before the items are added.
        /// </summary>
        public ReadOnlyCompositeObject(IEnumerable<TObj> args) : this(args.ToArray()) { }

        public virtual void Add(TObj item) => items.Add(item);

        /// <summary>
        /// The parameter hides the field, so ForEach walks the argument and not the stored list.
        /// </summary>
        public void AddRange(IEnumerable<TObj> items) => items.ForEach(Add);

        public void Add(params TObj[] items) => items.ForEach(Add);


        public bool IsEmpty() => items.Count == 0;

        /// <summary>Gibt einen Enumerator zurück, der die Auflistung durchläuft.</summary>
        /// <returns>Ein <see cref="T:System.Collections.Generic.IEnumerator`1" />-Enumerator, der die Auflistung durchläuft.</returns>
        public System.Collections.Generic.IEnumerator<TObj> GetEnumerator() => items.GetEnumerator();

        /// <inheritdoc />
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
