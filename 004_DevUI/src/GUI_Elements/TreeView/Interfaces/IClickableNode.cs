/*
 * Node that handles single and double mouse clicks raised by an Aga tree view, with a settable
 * flag for single-click handling.
 */
using Aga.Controls.Tree;

namespace DevUI.GUI_Elements.TreeView.Interfaces
{
    public interface IClickableNode
    {
        public void NodeClickedHandler(object? sender, TreeNodeAdvMouseEventArgs args);
        public void NodeDoubleClickedHandler(object? sender, TreeNodeAdvMouseEventArgs args);
        public bool SingleClickEnabled { get; set; }

    }
}
