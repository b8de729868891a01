/*
 * Two EventArgs types for tree-view node controls. One pairs any element with its checked state,
 * and the other pairs a TreeNodeAdv with its changed value. Both are set only in their
 * constructors and are read-only afterwards.
 */
using System;
using Aga.Controls.Tree;

namespace DevUI.GUI_Elements.TreeView.NodeControls
{
    public class ItemCheckedEventArgs : EventArgs {
        public object Element { get; }
        public bool CheckedState { get; }

        public ItemCheckedEventArgs(object Element, bool CheckedState) {
            this.Element = Element;
            this.CheckedState = CheckedState;
        }
    }

    public class NodeValueChangedEvent : EventArgs {
        public TreeNodeAdv Node { get; }
        public object NodeValue { get; }
        public NodeValueChangedEvent(TreeNodeAdv node, object NodeValue) {
            this.Node = node;
            this.NodeValue = NodeValue;
        }
    }
}
