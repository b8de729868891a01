/*
 * Turns an object's public properties into a tree of named entries. Parse emits one node for each
 * property result, optionally under a node for the object itself, and prepare re-types a tree's
 * content to object. ExpandLeaves swaps each valued node for the properties of its value by
 * running a child parser. IDs come from IDGen.Next and sibling order comes from the Index counter,
 * so parsers that share these produce distinct IDs and rising indexes.
 */
using Serilog;
using System.Reflection;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Parsers;

namespace NorleRo.Reflexion;
public sealed class PublicPropTreeParser
{

    public IDGenerator IDGen { get; set; } = new();
    private PropertyParser propParser = new();
    public int RootID { get; set; }
    public int Index { get; set; }

    private string getName(object o)
    {
        string name = "";
        if (o is IHasName m && m.Name != "")
            name = m.Name;
        else
            name = o.ToString();
        return name;
    }
    /// <summary>
    /// A named value with a non-empty Name uses that name; otherwise the label is the property's
    /// declared name rather than the value's ToString.
    /// </summary>
    private string getName<TSomeType>(PropertyResult<TSomeType> prop)
    {
        if (prop.Value is IHasName m && m.Name != "")
            return m.Name;
        else
            return prop.PropertyInfo.Name;
    }

    public Tree<INullableEntry<TSearchType>> Parse<TSearchType>(object instance, bool instanceIsRoot = true)
    {
        List<NodeStruct<INullableEntry<TSearchType>>> entries = [];
        int rootID = RootID;
        // With instanceIsRoot, the object gets its own node under RootID and becomes the parent of
        // its properties; otherwise the properties attach directly to RootID. The root keeps a
        // value only when the instance is a TSearchType.
        if (instanceIsRoot == true)
        {
            INullableEntry<TSearchType> entry = (instance is TSearchType t)
                    ? new NullableEntry<TSearchType>(IDGen.Next, getName(instance), t)
                    : new NullableEntry<TSearchType>(IDGen.Next, getName(instance));

            entries.Add(entry.AsNode(rootID, Index++));

            rootID = entry.ID;
        }

        propParser.ParsePublicProperties<TSearchType>(instance)
            .ForEach(prop =>
            {
                INullableEntry<TSearchType> propEntry = new NullableEntry<TSearchType>(IDGen.Next, getName(prop), prop.Value);
                entries.Add(propEntry.AsNode(rootID, Index++));
            });

        return entries.AsTree();
    }

    public Tree<INullableEntry<object>> prepare<TOld>(Tree<INullableEntry<TOld>> input)
    {
        return input.Select(node =>
        {
            return node.TransformContent<INullableEntry<TOld>, INullableEntry<object>>(c =>
            {
                if (!c.HasValue)
                    return new NullableEntry<object>(c.ID, c.Name);
                return new NullableEntry<object>(c.ID, c.Name, c.Value);
            });
        }).AsTree();
    }
    
    public Tree<INullableEntry<TSearchType>> ExpandLeaves<TSearchType>(Tree<INullableEntry<object>> inputTree)
    {
        IEnumerable<NodeStruct<INullableEntry<object>>> withObject, withoutObject;
        inputTree.SplitOnPredicate(node => node.Value.HasValue, out withObject, out withoutObject);

        // preprare entry converter
        var withoutValue = INullableEntry<TSearchType> (IEntry e) => new NullableEntry<TSearchType>(e.ID, e.Name);

        // convert entries from other tree
        List<NodeStruct<INullableEntry<TSearchType>>> entries = withoutObject
            .Select(node => node.TransformContent(c => withoutValue.Invoke(c)))
            .ToList();

        // get sub entries
        foreach (var node in withObject)
        {
            // The child parser shares IDGen, starts at the current Index and parents its nodes to
            // the valued node's ID. Passing false to Parse adds no extra node for the value
            // itself.
            PublicPropTreeParser subParser = new() { IDGen = IDGen, Index = Index, RootID = node.ID };

            var subEntries = subParser.Parse<TSearchType>(node.Value.Value, false);
            // A valued node is kept, stripped to a valueless entry at its old parent and index,
            // only when its value yields properties; otherwise it is dropped.
            if (subEntries.Count() > 0)
            {
                entries.Add(withoutValue.Invoke(node.Value).AsNode(node.Parent, node.Index));
                entries.AddRange(subEntries);
            }

            // Index moves past the child's entries even when they are discarded. For example, it
            // goes from 5 to 8 after three entries at 5, 6 and 7.
            Index = subParser.Index;
        }
        return entries.OrderBy(node => node.Index).AsTree();
    }
}
