/*
 * Answers structural questions about a flat list of NodeStruct records, each of which points to
 * its parent by ID. The constructor groups the nodes by Parent into a map from parent ID to
 * children. Every query then reads that map or the node list, and neither changes after
 * construction. Results are returned as Selection sets of IDs.
 */
using NorleRo.Extensions;
using NorleRo.Interfaces;


namespace NorleRo.Classes;
public sealed class TreeQuery
{
    public TreeQuery(IEnumerable<NodeStruct> nodes)
    {
        // A null input yields an empty tree rather than an exception.
        nodes ??= new List<NodeStruct>();
        parents = nodes.GroupBy(node => node.Parent).ToDictionary(group => group.Key, group => group.ToList());
        this.nodes = nodes.ToList();
    }
    /// <summary>
    /// Depth-first recursion through the children map. A node with no children yields only itself,
    /// or an empty selection when includeSelf is false. Descendants are always included, because
    /// the recursive call keeps the default of true.
    /// </summary>
    public Selection SubtreeOf(int id,bool includeSelf = true)
    {
        var selection = new Selection(Array.Empty<int>());

        if(includeSelf) selection.Add(id);

        if(!parents.TryGetValue(id, out var children)) return selection;

        foreach (var child in children)
        {
            var subtree = SubtreeOf(child.ID);
            selection = selection.Concat(subtree);
        }
        return selection;
    }

    public IEnumerable<NodeStruct> GetMissingParents(Selection selection)
    {
        return nodes.ApplySelection(GetMissingParentSelection(selection));
    }

    /// <summary>
    /// Adds parent IDs level by level until a level yields no IDs. The number of passes is capped
    /// at the number of parent groups. If that cap is reached, the selection passed in comes back
    /// unchanged instead of the widened one.
    /// </summary>
    public Selection GetMissingParentSelection(Selection selection)
    {
        var originalSelection = selection;
        selection = new Selection(Array.Empty<int>());
        selection.Add(originalSelection);
        var maxIterations = parents.Count();
        var iterationCount = 0;
        var parentSelection = originalSelection;
       do
        {
            parentSelection= _directParents(parentSelection);
            selection.Add(parentSelection);
            ++iterationCount;
        } while(parentSelection.NotEmpty && iterationCount< maxIterations);

        if (iterationCount >= maxIterations) return originalSelection;
        return selection;
    }
    private Selection _directParents(Selection selection)
    {
        return nodes.ApplySelection(selection).Select( n=>n.Parent).AsSelection();
    }
    public bool IsParent(int id) => parents.ContainsKey(id);
    /// <summary>
    /// Indexes the children of Tree.RootID directly, so it throws KeyNotFoundException when no node
    /// has that parent.
    /// </summary>
    public bool IsTopNode(int id) => parents[Tree.RootID].AsSelection().Contains(id);
    public Selection ParentNodes => parents.Keys.AsSelection();
    public Selection LeavesOf(int id)
    {
        if(!parents.TryGetValue(id, out var children)) return Selection.Empty;
        return children.AsSelection();
    }
    public Selection Leaves => nodes.AsSelection().Filter(ParentNodes);
    public Dictionary<int, Selection> Parents => parents.Cast(nodes => nodes.AsSelection());

    private Dictionary<int, List<NodeStruct>> parents;
    private List<NodeStruct> nodes;
}

public static class TreeQueryExtensions
{
    public static IEnumerable<NodeStruct> GetMissingParentNodes(this TreeQuery self, IEnumerable<IHasID> selection) => self.GetMissingParents(selection.AsSelection());
}
