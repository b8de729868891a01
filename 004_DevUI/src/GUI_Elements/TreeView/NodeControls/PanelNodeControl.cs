using DevUI.Controls;
using NorleRo.CleanUp;

namespace DevUI.GUI_Elements.TreeView.NodeControls;

/// <summary>
/// Text cell that can also lay a panel over its cell of a row.
/// </summary>
public class PanelNodeControl : BaseNodeControl
{
    private readonly TreeViewNodeBoundaryExtractor boundaryExtractor;
    private readonly int index = -1;

    public PanelNodeControl() : base()
    {
    }

    public PanelNodeControl(BindableTreeView tree, TreeViewNodeBoundaryExtractor boundaryExtractor, int index) : base(tree, index)
    {
        this.boundaryExtractor = boundaryExtractor;
        this.index = index;
    }

    /// <summary>
    /// Shows the panel over the cell of the row with this ID until the result is disposed; a row
    /// that is not in view gets no panel.
    /// </summary>
    protected IDisposable displayPanel(int id, Control panel)
    {
        var node = GetNode(id);
        if (node is null || boundaryExtractor is null || !boundaryExtractor.TryGetBounds(node, index, out var bounds))
            return Disposables.DoNothing;

        Invoke(() =>
        {
            panel.Bounds = bounds;
            parentTree.Controls.Add(panel);
            panel.BringToFront();
        });
        return Disposables.Do(() => Invoke(() => parentTree.Controls.Remove(panel)));
    }
}
