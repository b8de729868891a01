/*
 * Keeps a parameter checkbox tree and a root pre-selection tree in step through four selection
 * editors. Checking or unchecking roots in the pre-selection tree adds or removes them in the
 * parameter selection and expands or collapses them. Collapsing a node puts its whole subtree into
 * the ignored set, which ParameterSelection removes from its result. A change to a parent node in
 * the parameter tree cascades to its subtree, and Changed reports parameter selection edits
 * throttled to 50 ms.
 */
using System.Reactive.Linq;
using DevUI.Bindings;
using DevUI.Formating;
using DevUI.GUI_Elements;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Structures;
using static DevUI.WinForms.ControlHelper;


namespace DevUI.UserControls;

public partial class SelectionView_Legacy : BaseView, ICanChange
{
    private SelectionEditor ignoredNodes;
    private SelectionEditor parameterSelection;
    private SelectionEditor rootselection;
    private SelectionEditor collapsedNodes;

    /// <summary>
    /// Limits the checked nodes to known parameters, then drops every node under a collapsed
    /// branch; Filter removes its argument's nodes, which the root inversion also relies on.
    /// </summary>
    public Selection ParameterSelection => AllParameter.IntersectSelections(parameterSelection).Filter(ignoredNodes);
    public ISignal Changed { get; }

    public SelectionView_Legacy(ISelectionPanel panel) 
    {
        // All of these except ignoredNodes are replaced below; ignoredNodes stays the editor fed
        // by collapse events.
        ignoredNodes = new();
        parameterSelection = new();
        rootselection = new();
        collapsedNodes = new();
        IDisposable throttleHandle = default;

        {
            parameterSelection = initParameterSelection(panel.SelectionTree, out collapsedNodes);
            rootselection = initRootTree(panel.PreSelectionTree);

            Changed = parameterSelection.Changed.Throttle(TimeSpan.FromMilliseconds(50), ref throttleHandle);

            //Pre Selection:
            panel.InvertPreSelection.OnClickHandler = () =>
                {
                    // Filtering the checked roots out of all roots leaves the unchecked ones, e.g.
                    // roots {1,2,3} with {2} checked become {1,3}.
                    Selection rootinverted = AllRoots.Filter((Selection)rootselection);
                    rootselection.Set(rootinverted);
                };

            LanmeDex.Types.TreeQuery treeQuery = ParameterTreeQuery.Query;
            // Turns a set of nodes into the union of their subtrees, so collapsing a group ignores
            // every descendant.
            Func<Selection, Selection> getBranches = nodes =>
            {
                Selection[] tree = nodes.Select(node => treeQuery.SubtreeOf(node)).ToArray();
                return Selection.Flatten(tree);
            };

            // Root checks drive the parameter tree: an added root is expanded and selected, a
            // removed one is collapsed and deselected, and those collapse edits in turn update
            // ignoredNodes.
            DisposableComposite selectionBindings = Disposables.Collect(
                   collapsedNodes.Added.Select(getBranches).Subscribe(ignoredNodes.Add),
                   collapsedNodes.Removed.Select(getBranches).Subscribe(ignoredNodes.Remove),

                   rootselection.Added.Subscribe(roots =>
                   {
                       collapsedNodes.Remove(roots);
                       parameterSelection.Add(roots);
                   }),

                   rootselection.Removed.Subscribe(roots =>
                   {
                       collapsedNodes.Add(roots);
                       parameterSelection.Remove(roots);
                   })
                   );

			//Update: children on parent selection, and parent on child selection
			bool updating = false;
			// The flag stops the Add and Remove calls below, which change parameterSelection
			// again, from re-entering this handler.
			IDisposable cascadSelection = parameterSelection.Changes.Subscribe(changed =>
			{
				if (updating)
					return;
				updating = true;
				// Only parents in a change spread: a selected parent selects its subtree and is
				// expanded, while an unselected one clears its subtree and is collapsed.
				foreach (int parent in changed.Where(treeQuery.IsParent))
				{
					if (parameterSelection.IsSelected(parent))
					{
						parameterSelection.Add(treeQuery.SubtreeOf(parent, false));
						collapsedNodes.Remove(parent);
					}
					else
					{
						parameterSelection.Remove(treeQuery.SubtreeOf(parent, false));
						collapsedNodes.Add(parent);
					}
				}

				updating = false;
			});
		}
	}


    /// <summary>
    /// Adds to sel, which is modified in place, each parent whose listed non-parent children are
    /// all in sel, then replaces the parameter selection. E.g. a parent 5 listing {6,7,8}, where 8
    /// is itself a parent, is added when sel holds 6 and 7.
    /// </summary>
    public void SetParameterSelection(Selection sel)
    {
        var tree = ParameterTreeQuery.Query;
        Selection parents = tree.Parents.Select((KeyValuePair<int, Selection> p) => p.Key).AsSelection();

        foreach (var kvp in tree.Parents)
        {
            var filtered = kvp.Value.Filter(parents);
            if (sel.Contains(filtered))
                sel.Add(kvp.Key);
        }

        this.parameterSelection.Set(sel);
    }

    /// <summary>
    /// Binds the selection tree to every parameter with a checkbox column: the checked nodes are
    /// the parameter selection, and the tree's collapsed nodes are handed out.
    /// </summary>
    private SelectionEditor initParameterSelection(ITreeView tree, out SelectionEditor collapsed)
    {
        var definition = new TreeViewDefinition();
        var checkbox = definition.AddCheckboxCollumn();
        definition.AddColumn("Parameter", nodeName);
        // The tree's collapse state is handed out so the constructor can turn collapsed nodes into
        // ignored subtrees.
        collapsed = definition.CollapsedSelection;

        TreeViewBinding binding = tree.Bind(definition);
        binding.PushParameterSelection(AllParameter);
        AddComponents(binding);
        return checkbox.CheckedSelection;
    }

    /// <summary>
    /// Binds the pre-selection tree to the top-level roots; its checked nodes are the root
    /// selection.
    /// </summary>
    private SelectionEditor initRootTree(ITreeView tree)
    {
        var definition = new TreeViewDefinition();
        var checkbox = definition.AddCheckboxCollumn();
        definition.AddColumn("Group", nodeName);

        TreeViewBinding binding = tree.Bind(definition);
        binding.PushParameterSelection(AllRoots);
        AddComponents(binding);
        return checkbox.CheckedSelection;
    }

    private static ParameterTree parameterTree = new();
    /// <summary>
    /// Nodes missing from the parameter tree get an empty name.
    /// </summary>
    private static FormatedString nodeName(IHasID id) => parameterTree.TryGetID(id, out var node) ? node.Name : "";

    /// <summary>
    /// The children listed under the tree root, read once when the type is initialised.
    /// </summary>
    private static Selection AllRoots = ParameterTreeQuery.Query.Parents[NorleRo.Structures.Tree.RootID];
    private static Selection AllParameter = ParameterLookup.Selections.All;

}
