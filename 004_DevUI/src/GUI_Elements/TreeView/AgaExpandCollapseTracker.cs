using Aga.Controls.Tree;
using DevUI.Controls;

namespace DevUI.GUI_Elements.TreeView;

/// <summary>
/// Remembers by ID which rows the user collapsed, so a rebuilt model keeps them closed; every
/// other row counts as expanded.
/// </summary>
public class AgaExpandCollapseTracker
{
    private readonly HashSet<int> collapsed = new();
    private readonly Action onChanged;

    public AgaExpandCollapseTracker(Action onChanged)
    {
        this.onChanged = onChanged;
    }

    public void IsExpanding(TreeNodeAdv node)
    {
        if (node.TryGetID(out var id) && collapsed.Remove(id.ID))
            onChanged();
    }

    public void IsCollapsing(TreeNodeAdv node)
    {
        if (node.TryGetID(out var id) && collapsed.Add(id.ID))
            onChanged();
    }

    public bool IsExpanded(TreeNodeAdv node) => !node.TryGetID(out var id) || !collapsed.Contains(id.ID);
}
