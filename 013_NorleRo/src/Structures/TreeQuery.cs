/*
 * Answers read-only queries over a flat set of nodes in which each node stores its parent's ID,
 * and 0 means the node has no parent. Subclasses supply every node (items) and a map from each
 * parent ID to its children (parents). A key in that map marks a node as a parent. GetNode,
 * GetChildren, IsLeaf and IsParent are the lookups that the path, subtree and traversal methods
 * are built on. ApplyBottomsUp and ApplyTopsDown process the parents map in rounds and stop after
 * as many rounds as there are parent keys. AddMissingParentsToSelection, used by the filters,
 * relies on the bottom-up order.
 */
using DynamicData;
using Serilog;
using System.Collections;
using System.Data;
using System.Reactive.Linq;
using NorleRo.Types;

namespace NorleRo.Structures
{
    using NorleRo.Linq;
    /// <summary>
    /// READ ONLY SIMPLY LINKED TREE QUERY
    /// </summary>
    public abstract class TreeQuery<TContent>
    {
        protected abstract IEnumerable<NodeStruct<TContent>> items { get; }

        public IEnumerable<NodeStruct<TContent>> Items => items.AsEnumerable();

        /// <summary>
        /// ApplyTopsDown starts at key 0, so roots are visited only if this map has an entry for
        /// key 0 that lists them.
        /// </summary>
        protected abstract IReadOnlyDictionarySimple<int, IEnumerable<NodeStruct<TContent>>> parents { get; }

        protected TreeQuery() { }

        /// <summary>
        /// Leaves get an empty array instead of a lookup on a key that is not in the map.
        /// </summary>
        public IEnumerable<NodeStruct<TContent>> GetChildren(int nodeKey) => IsParent(nodeKey) ? parents.GetValue(nodeKey) : new NodeStruct<TContent>[] { };
        public IEnumerable<NodeStruct<TContent>> GetRoots() => items.Where(item => item.Parent == 0);

        public NodeStruct<TContent>? GetRoot(int nodeKey)
        {
            var path = GetPath(nodeKey);

            // The first element is the topmost ancestor found; if a parent ID does not resolve,
            // the walk stops there, and that node is returned even though its Parent is not 0.
            return path.Count() > 0 ? GetNode(path.First())! : null ;
        }

        public List<int> GetPath(int nodeKey)
        {
            var node = GetNode(nodeKey);

            if (node is null) return new List<int>();

            // Example: node 5 with parent 3, whose parent is 1 with parent 0, collects [5, 3, 1],
            // and the Reverse below gives [1, 3, 5].
            var path = new List<int>() { node.ID };

            while (node is not null && node.Parent != 0)
            {
                node = GetNode(node.Parent);
                if (node is not null)
                    path.Add(node.ID);
            }

            path.Reverse();

            return path;
        }

        public void ApplyBottomsUp(Action<NodeStruct<TContent>,IEnumerable<NodeStruct<TContent>>> UpdateActionOnParentValues)
        {
            HashSet<int> seen = new HashSet<int>();

            int counter = 0;
            // Each round handles the parents not yet seen whose children are all either already
            // handled or leaves. With a chain 0→1→2→3, the first round handles 2, then 1, then 0.
            while (seen.Count() < parents.Keys.Count())
            {
                // Key 0 resolves to GetNode's placeholder node, whose ID 0 is what gets added to
                // seen.
                parents.Entries
                .Where(e => !seen.Contains(e.Key) && e.Value.All(v => seen.Contains(v.ID) || IsLeaf(v.ID)))
                .Select(e => new KeyValuePair<NodeStruct<TContent>, IEnumerable<NodeStruct<TContent>>>(GetNode(e.Key), e.Value))
                 .ForEach(entries => {
                     UpdateActionOnParentValues(entries.Key, entries.Value);

                     seen.Add(entries.Key.ID);

                 }
                );

                // This caps the loop at one round per parent key, so an entry that never qualifies
                // ends the loop instead of repeating it forever.
                if(++counter > parents.Keys.Count())
                {
                    return;
                }
            }
        }

        public void ApplyTopsDown(Action<NodeStruct<TContent>, IEnumerable<NodeStruct<TContent>>> UpdateActionOnParentValues)
        {
            // Starts from key 0, the parent of all roots, and moves down one level per round.
            HashSet<int> toDo = new HashSet<int>() { 0 };

            int counter = 0;
            while (toDo.Count() > 0)
            {
                HashSet<int> next = new HashSet<int>();
                parents.Entries.Where(e => toDo.Contains(e.Key))
                    .Select(e => new KeyValuePair<NodeStruct<TContent>, IEnumerable<NodeStruct<TContent>>>(GetNode(e.Key), e.Value))
                    .ForEach(entries => {
                        UpdateActionOnParentValues(entries.Key, entries.Value);

                        // Only children that are parents themselves go to the next round, because
                        // leaves have no entry to process.
                        entries.Value.Where(e => IsParent(e.ID)).ForEach(e => next.Add(e.ID));
                    });

                toDo = next;

                if (++counter > parents.Keys.Count()) return;
            }
        }

        public IReadOnlyDictionary<NodeStruct<TContent>, IEnumerable<NodeStruct<TContent>>> GetParentsWithChilds()
            => parents.Entries.AsDictionary(entry => GetNode(entry.Key), entry => GetChildren(entry.Key));

        /// <summary>
        /// Example: with 1 having child 2 and 2 having child 3, excluding 2 allows [1], which gives
        /// {1, 2, 3}; removing 2's subtree {2, 3} leaves {1}.
        /// </summary>
        public IEnumerable<NodeStruct<TContent>> GetSubtreesWhereParentsAreNot(IEnumerable<int> notAllowedParents) 
        {
            var allowed = parents.Keys.ToList();
            allowed.RemoveMany(notAllowedParents);
            var excluded = GetSubtreesWhereParentsAre(notAllowedParents).Select(node => node.ID).ToHashSet();
            return GetSubtreesWhereParentsAre(allowed).Where(node => !excluded.Contains(node.ID));
        }

        public IEnumerable<NodeStruct<TContent>> GetSubtreesWhereParentsAre(IEnumerable<int> allowedParents)
        {
            IEnumerable<NodeStruct<TContent>> result = new List<NodeStruct<TContent>>();

            foreach (var parentRoot in allowedParents)
                result = result.Concat(GetSubtreeOfParent(parentRoot)).DistinctByID();

            return result;
        }

        /// <summary>
        /// Key 0 resolves to the placeholder node, so asking for 0 with includeSelf returns that
        /// node followed by the whole tree.
        /// </summary>
        public IEnumerable<NodeStruct<TContent>> GetSubtreeOfParent(int parentKey, bool includeSelf = true)
        {
            var root = GetNode(parentKey);

            if (root == null) return new NodeStruct<TContent>[] { };

            var childs = GetChildren(parentKey);

            // Keeps only the children that have children of their own; those are recursed into
            // with includeSelf false, because each of them is already in childs.
            var rootchilds = childs.Intersect(parents.Entries, child => child.ID, parent => parent.Key);

            foreach (var child in rootchilds.Select(s => s.ID))
                childs = childs.Concat(GetSubtreeOfParent(child, false));

            return (includeSelf ? new NodeStruct<TContent>[] { root } : new NodeStruct<TContent>[] { } ).Concat(childs);
        }

        public IEnumerable<NodeStruct<TContent>> AddMissingParentsToSelection(IEnumerable<NodeStruct<TContent>> selection) 
        {
            var neededParents = new List<NodeStruct<TContent>>();

            HashSet<int> parentsParents = new();

            // The bottom-up order ensures a parent is marked in parentsParents before that
            // parent's own entry is processed. Example: with the selected leaf 3 under 2 under 1,
            // entry 2 is added and marks 1; then entry 1 is added because of that mark. The result
            // is [2, 1, 3].
            ApplyBottomsUp((parent, childs) =>
            {
                if (parentsParents.Contains(parent.ID) || childs.Any(v => selection.Contains(sel => sel.ID == v.ID)))
                {
                    // ID 0 is the placeholder from GetNode, not a real node, so it is left out.
                    if (parent.ID != 0)
                        neededParents.Add(parent);

                    if (parent.Parent != 0)
                        parentsParents.Add(parent.Parent);
                }
            });
            // Ancestors come first, duplicates by ID are dropped, and the result is materialized.
            return neededParents.Concat(selection).DistinctByID().ToList();
        }

        public IEnumerable<NodeStruct<TContent>> GetNodes(Predicate<NodeStruct<TContent>> selector)
            => items.Where(node => selector(node));

        public NodeStruct<TContent> GetNode(int nodeKey)
        {
            // Key 0 always resolves to a placeholder built from DeviceConfigEntry.Empty with 0 and
            // default content, so the parents entry for key 0 can be looked up like any other.
            if (nodeKey == 0)
                return new NodeStruct<TContent>(Interfaces.DeviceConfigEntry.Empty, 0,default);

            // This is a linear scan, and the result is null when no node has that ID.
            var query = items.Where(node => node.ID == nodeKey);

            return query.FirstOrDefault();
        }

        public bool IsLeaf(int nodeKey) => !parents.ContainsKey(nodeKey);
        public bool IsParent(int nodeKey) => parents.ContainsKey(nodeKey);
        public bool IsRoot(int nodeKey)
            => GetRoots().Where(root => root.ID == nodeKey)
                .Count() > 0;
    }


    /// <summary>
    /// Picks DynamicTreeQuery for an observable cache and StaticTreeQuery for plain sequences.
    /// </summary>
    public static class TreeQueryOld
    {
        public static DynamicTreeQuery<TContent> CreateFrom<TContent>(IObservableCache<NodeStruct<TContent>, Int32> tree)
            => new DynamicTreeQuery<TContent>(tree);

        /// <summary>
        /// Non-generic nodes are wrapped with null content typed as object.
        /// </summary>
        public static StaticTreeQuery<object> CreateFrom(IEnumerable<NodeStruct> iter)
            => new StaticTreeQuery<object>(iter.Select(node => new NodeStruct<object>(node, null)));

        public static StaticTreeQuery<TContent> CreateFrom<TContent>(IEnumerable<NodeStruct<TContent>> iter)
            => new StaticTreeQuery<TContent>(iter);

        /// <summary>
        /// contentPicker is called once per node to supply that node's content.
        /// </summary>
        public static StaticTreeQuery<TContent> CreateFrom<TContent>(IEnumerable<NodeStruct> iter, Func<NodeStruct, TContent> contentPicker)
            => new StaticTreeQuery<TContent>(iter.Select(node => new NodeStruct<TContent>(node, contentPicker(node))));
    }

    public static class TreeQueryExtensions
    {
        public static TreeFilter<TContent> AsFilter<TContent>(this TreeQuery<TContent> self)
             => new TreeFilter<TContent>(self);
        public static TreeFilter<TContent> AsFilter<TContent>(this TreeQuery<TContent> self, Func<TContent, bool> predicate)
             => new TreeFilter<TContent>(self, predicate);
        public static TreeKeyFilter<TContent, TKey> AsFilter<TContent, TKey>(this TreeQuery<TContent> self, Func<TKey, Func<TContent, bool>> predicate)
             => new TreeKeyFilter<TContent, TKey>(self, predicate);
    }
}
