/*
 * Contract for a tree control that is bound to a TreeViewBinding under a TreeViewDefinition,
 * refreshed, or given a Tree of nodes directly.
 */
using System;
using System.Windows.Forms;
using Aga.Controls.Tree;
using DevUI.UserControls;
using NorleRo.Classes;

namespace DevUI.Bindings
{
    public interface ITreeView
    {
        IDisposable Bind(TreeViewBinding binding, TreeViewDefinition definition);
        void SetDefinition(TreeViewDefinition definition);
        void RefreshTree();

        void Push(Tree nodes);
    }
}
