/*
 * Builds a tree model from a flat tree of entries that carry an ID, a parent ID and an index. Each
 * entry is wrapped in an EntryNode. update attaches child nodes to their parent's node in Index
 * order and puts entries with parent 0 under the root. Those root children are then copied into
 * the model's Nodes. SaveConstructor runs construction under a 20 ms limit and returns a failure
 * instead of a model when it times out or yields no model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Aga.Controls.Tree;
using DevUI.Bindings;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Linq;
using NorleRo.Reactive;
using static NorleRo.Threading.Timers;
using NorleRo.Types;

namespace DevUI.GUI_Elements.TreeView;

public class SimpleTreeModel : TreeModel
{
    public static Failable<SimpleTreeModel> SaveConstructor(Tree tree)
    {
        SimpleTreeModel? model = null;
        // A true result is treated as a timeout; model also stays null if the construction
        // delegate never completed.
        var bTimeOut = TimeoutCall(TimeSpan.FromMilliseconds(20), () =>
        {
            model = new SimpleTreeModel(tree);
        });

        // The Exception is returned as the failed result, and the model as the successful one.
        if (bTimeOut || model is null)
            return new Exception("Couldn't Construct Tree Model");
        return model;
    }
    
    private TreeRowNode _root = TreeRowNode.Root;
    
    public SimpleTreeModel(Tree tree)
    {
        update(tree
            .Select(node => node.AddValue(new EntryNode(node)))
            .AsTree());

        Nodes.Clear();
        // ToList takes a separate list first, so the loop doesn't enumerate _root.Nodes itself
        // while the nodes are added.
        AddRange(Nodes, _root.Nodes.ToList());
    }

    private void update(Tree<EntryNode> tree)
    {
        var cache = tree.AsDictionary(a=>a.ID);
        // Groups entries by parent ID and drops parent 0, because root entries are handled below;
        // entries (ID 1, parent 0), (2, 1), (3, 1) give one group, key 1, holding 2 and 3.
        var _withChilds = tree
            .GroupBy(item => item.Parent)
            .Where(p=> p.Key != 0)
            .ToList();

        foreach (var part in _withChilds)
        {
             // A parent ID with no matching entry skips only that group; later groups and the
             // root list are still filled.
             if (!cache.TryGetValue(part.Key, out var node))
                continue;
             

            // Cleared first so a rebuild replaces a parent's children instead of appending
            // duplicates.
            node.Value.Nodes.Clear();
            // Children are added by ascending Index; siblings with Index 2 and 0 end up in the
            // order 0, 2.
            var _newNodes = part.OrderBy(item => item.Index)
                .Select(item => cache[item.ID].Value)
                .ToList();
            
            AddRange(node.Value.Nodes, _newNodes);
        }

        // update root

        _root.Nodes.Clear();
        
        // Only entries with parent 0 become top-level nodes, also ordered by Index.
        AddRange(_root.Nodes, tree
            .Where(i => i.Parent == 0)
            .OrderBy(item => item.Index).Select(item => cache[item.ID].Value));
    }
    
    public void AddRange(Collection<Node> coll, IEnumerable<Node> range)
    {
        foreach (var obj in range)
        {
            coll.Add(obj);
        }
    }
}
