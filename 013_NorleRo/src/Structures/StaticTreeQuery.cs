/*
 * Answers tree queries over a fixed node sequence: the constructor groups the nodes by Parent
 * once, and SimpleReadOnlyDictionary serves that grouping as the parent lookup.
 */
using System.Collections.Generic;
using System.Linq;
using NorleRo.Extensions;

namespace NorleRo.Structures; 


public class StaticTreeQuery<TContent> : TreeQuery<TContent>
{
    protected override IEnumerable<NodeStruct<TContent>> items { get; }
    protected override IReadOnlyDictionarySimple<int, IEnumerable<NodeStruct<TContent>>> parents { get; }

    public StaticTreeQuery(IEnumerable<NodeStruct<TContent>> items)
    {
        this.items = items;
        // Each key is a parent ID and its value holds that parent's direct children in source
        // order; a leaf node gets no key, so ContainsKey is false for it.
        var groups = items.GroupBy(node => node.Parent).ToList();
        var childrenByParent =
            groups.ToDictionary(group => group.Key, group => group.AsEnumerable());

        parents = new SimpleReadOnlyDictionary<int, IEnumerable<NodeStruct<TContent>>>(childrenByParent);
    }
}

public class SimpleReadOnlyDictionary<TKey, TValue>:IReadOnlyDictionarySimple<TKey, TValue> {
    public IEnumerable<TKey> Keys => dict.Keys;
    public IEnumerable<KeyValuePair<TKey, TValue>> Entries 
    {
        get
        {
            return dict.AsEnumerable();
        }

    }
    
    
    Dictionary<TKey, TValue> dict;
    public bool ContainsKey(TKey key)=>dict.ContainsKey(key);
    public TValue GetValue(TKey key)=>DictionaryExt.GetValueOrDefault(dict, key);
    public SimpleReadOnlyDictionary(Dictionary<TKey, TValue> lookupDict) {
        dict = lookupDict;
    }
}
