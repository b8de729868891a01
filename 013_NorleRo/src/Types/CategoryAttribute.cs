/*
 * Attribute naming a category and its chain of parent categories; it can be repeated on any
 * target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Interfaces;

namespace NorleRo.Types
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    [System.Diagnostics.DebuggerDisplay("{Name}")]
    public class CategoryAttribute : System.Attribute, IEntry
    {

        /// <summary>
        /// Hashes the category followed by the parents with no separator, so category "xa" under
        /// "b" and category "x" under "a","b" both hash the string "xab".
        /// </summary>
        public int ID => (Category + string.Join("", ParentCategories)).GetHashCode();
        public bool IsValid => Category != "";

        public string Name { get => Category; set => Category = value; }

        public List<string> ParentCategories { get; set; } = new List<string>();
        public string Category { get; set; } = "";

        public CategoryAttribute() { }

        public CategoryAttribute(string Category) => this.Category = Category;

        ///<summary>params string[] CatTree
        /// <para>last range starts the subrange</para>
        /// <para>many parents can be stacked</para>
        ///</summary>
        public CategoryAttribute(params string[] CatTree)
        {
            // One element sets only Category. With several, the last is the category and the
            // earlier ones, in order, are the parents, so ("A","B","C") gives C under [A, B]. An
            // empty array reaches the else branch, where Last throws.
            if (CatTree.Length == 1)
                Category = CatTree.FirstOrDefault();
            else
            {
                Category = CatTree.Last();
                ParentCategories = CatTree.SkipLast(1).ToList();
            }
        }
    }
}
