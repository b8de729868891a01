using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Structures;

[DebuggerDisplay("{Data.Count} Nodes")]
public class Tree : IEnumerable<NodeStruct>{

    public static int RootID;
    public IEntry Get(IHasID id) => Data.TryGetID(id, out var node) ? node : DeviceConfigEntry.Empty;
    public Tree() : this(new List<NodeStruct>()) { }

    List<NodeStruct> Data = new();
    /// <summary>
    /// Removes nodes whose parent is absent from the set, repeating until a pass removes none, so
    /// whole orphaned branches go.
    /// </summary>
    public Tree(IEnumerable<NodeStruct> data)
    {
        bool valid;
        // Each pass filters the result of the last, until a pass removes no parent.
        do {
            (data, valid) = validate(data);
        }while(!valid);
        Data = data.ToList();
    }
    

    (IEnumerable<NodeStruct> data, bool valid) validate(IEnumerable<NodeStruct> data)
    {
        // done is set inside the Where lambda, which runs before the result is returned; top nodes
        // hang under RootID, which no node needs to carry.
        bool done = true;
        Selection parents = data.Select(d => d.Parent).AsSelection();
        // Parent IDs with no node of that ID in the set.
        Selection notIncluded = parents.Filter(data.AsSelection());
        var found = data.Where(node => {
            if(node.Parent != RootID && notIncluded.Contains(node.Parent))
            {
                // The removed node is itself a parent, so its children must go in another pass.
                if(parents.Contains(node))
                    done = false;
                return false;
            }
            return true;
        }).ToList();

        return (found, done);
    }

    public static Tree<TContent> CreateFrom<TContent>(IEnumerable<NodeStruct> nodeStructs,
        Func<NodeStruct, TContent> transformFunc)=>nodeStructs
        .Select(node=>new NodeStruct<TContent>(node, transformFunc(node)))
        .AsTree();


    public IEnumerator<NodeStruct> GetEnumerator() => Data.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
