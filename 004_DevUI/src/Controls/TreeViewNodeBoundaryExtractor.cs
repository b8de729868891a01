using Aga.Controls.Tree;

namespace DevUI.Controls;

/// <summary>
/// Finds where a row's cell is drawn in the tree, so a control can be laid over it.
/// </summary>
public class TreeViewNodeBoundaryExtractor
{
    private readonly BindableTreeView tree;

    public TreeViewNodeBoundaryExtractor(BindableTreeView tree)
    {
        this.tree = tree;
    }

    /// <summary>
    /// Bounds of the cell in column index, in the tree's client coordinates; the whole row when the
    /// tree has no such column, false when the row is not in view.
    /// </summary>
    public bool TryGetBounds(TreeNodeAdv node, int index, out Rectangle bounds)
    {
        bounds = tree.GetNodeBounds(node);
        if (bounds.IsEmpty)
            return false;

        if (index >= 0 && index < tree.Columns.Count)
        {
            var left = tree.Columns.Take(index).Sum(c => c.Width);
            bounds = new Rectangle(left, bounds.Y, tree.Columns[index].Width, bounds.Height);
        }
        return true;
    }
}
