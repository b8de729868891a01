/*
 * Collects named groups of values, where each group is a category path paired with the values
 * added under it. Every Add overload turns zero to three category strings, or any sequence of
 * them, into a CategoryAttribute and appends it to Elements together with an array of the values.
 * Because the class has Add methods and implements IEnumerable, it can be filled with
 * collection-initializer syntax. Enumerating it yields the (category, values) tuples, not the
 * individual values.
 */
using System.Collections;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace NorleRo.Structures
{
    public class TreeDefinition<TValue> : IEnumerable, IHasName where TValue : IHasName, IHasID
    {
        public List<(CategoryAttribute, IEnumerable<TValue>)> Elements { get; set; }= new();

        public string Name { get; } = "";

        public TreeDefinition() { }
        public TreeDefinition(string name) { Name = name; }

        /// <summary>
        /// With no category strings, the parameterless CategoryAttribute constructor is used.
        /// </summary>
        public void Add(params TValue[] values) => Elements.Add((new(), values.ToArray()));

        public void Add(string? cat1, params TValue[] values) => Elements.Add((new(cat1), values.ToArray()));

        public void Add(string? cat1, string? cat2, params TValue[] values) => Elements.Add((new(new string?[] { cat1, cat2 }), values.ToArray()));

        public void Add(string? cat1, string? cat2, string? cat3, params TValue[] values) => Elements.Add((new(new string?[] { cat1, cat2,cat3 }), values.ToArray()));

        public void Add(IEnumerable<string?> catTree, params TValue[] values) => Elements.Add((new CategoryAttribute(catTree.ToArray()), values.ToArray()));

        public IEnumerator GetEnumerator() => Elements.GetEnumerator();
    }
}
