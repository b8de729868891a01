/*
 * An attribute that can be repeated on any target and names a category with its chain of parent
 * categories; Name reads and writes Category.
 */
using System.Diagnostics;
using NorleRo.Interfaces;

namespace NorleRo.Types;

[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
[DebuggerDisplay("{debugger()}")]
public class TreeCategoryAttribute : Attribute, IEntry, IHasName, IHasID
{
    /// <summary>
    /// The hash covers Category followed by the parents with no separator, so "AB" with no parents
    /// and "A" under parent "B" get the same ID.
    /// </summary>
    public int ID => (Category + string.Join("", ParentCategories)).GetHashCode();
    public bool IsValid => Category != "";
    public string Name { get => Category; set => Category = value; }
    public List<string> ParentCategories { get; set; } = new List<string>();
    public string Category { get; set; } = "";
    public TreeCategoryAttribute() : base() { }
    internal string debugger() {
        List<string> CatTree = ParentCategories.ToList();
        CatTree.Add(Category);
        return string.Join('>',CatTree);
    }
    public TreeCategoryAttribute(string Category) : this()
    {
        this.Category = Category;
    }
    /// <summary>
    /// With ["A","B","C"], Category becomes "C" and the parents become ["A","B"]; with an empty
    /// array, Last() throws.
    /// </summary>
    public TreeCategoryAttribute(params string[] CatTree) : this()
    {

        if (CatTree.Length == 1)
        {
            Category = CatTree.FirstOrDefault()!;
            return;
        }
        Category = CatTree.Last();
        ParentCategories = CatTree.SkipLast(1).ToList();
    }
}
