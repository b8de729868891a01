/*
 * A two-state checkbox node control whose checked state and visibility come from a replaceable
 * TreeColumnCheckboxHandle, queried by the node's ID. SetHandle disposes the subscription to the
 * previous handle's selection. It then subscribes to the new selection so that each change redraws
 * the parent tree. ToogleCheckState passes straight to the current handle's selection. Nodes
 * without an ID, or hidden by the handle's predicate, draw no checkbox.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using DevUI.Bindings;
using DevUI.Controls;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.GUI_Elements.TreeView.NodeControls;

public partial class NodeCheckBoxFixed : NodeCheckBox
{
    private readonly BindableTreeView parentTree;

    /// <summary>
    /// Starts as a no-op disposable so the first SetHandle can dispose it without a null check.
    /// </summary>
    private IDisposable currentHandleSubscription = 
        Disposables.DoNothing;

    private Dictionary<int, bool> cache = new();

    public void Reset() => cache = new();

    public bool MirrorParents {get;set;} = true;
    public int Index {private get; set;}

    private System.Func<int, TreeNodeAdv?> getNode = id => null;
    /// <summary>
    /// A fresh handle until SetHandle replaces it, so GetValue and Draw have something to query
    /// before any handle is set.
    /// </summary>
    private TreeColumnCheckboxHandle handle = new();

    public NodeCheckBoxFixed()
    {
        InitializeComponent();
        // Two states only; toAgaValue maps each boolean to Checked or Unchecked and never gives
        // Indeterminate.
        ThreeState  = false;
        EditEnabled = true;
    }

    public NodeCheckBoxFixed(IContainer container) 
        : this()
    {
        container.Add(this);
    }

    public NodeCheckBoxFixed(BindableTreeView tree, int index) 
        : this()
    {
        parentTree = tree;
        Index = index;

        getNode = id => tree.SearchForNode(node => 
        {
            if (node.Tag is not null && node.Tag is IHasID hasId)
                return hasId.ID == id;
            return false;
        });
    }

    private bool _getValue(TreeNodeAdv node)
    {
       // Short-circuits to unchecked when the node has no ID, so the handle is asked only about
       // real IDs.
       return node.TryGetID(out var id) && handle.IsChecked(id);
    }
    public override object GetValue(Aga.Controls.Tree.TreeNodeAdv node)
    {
        // not actually cached
        return toAgaValue(_getValue(node));
    }

    internal void ToogleCheckState(IHasID id)
    {
        handle.CheckedSelection.Toogle(id);
    }

    public override void Draw(TreeNodeAdv node, DrawContext context)
    {
        // When the ID is missing or the predicate returns false, nothing is drawn in this column
        // for that node.
        if (node.TryGetID(out var id) && handle.ShowCheckboxPredicate(id))
        {
            base.Draw(node, context);
        }
    }

    CheckState toAgaValue(bool val)
    {
        if (val is true)
            return CheckState.Checked;

        return CheckState.Unchecked;
    }
    private void Invoke(System.Action action)
    {
        parentTree.InvokeOrCallOrWhatever(action);
    }

    internal void SetHandle(TreeColumnCheckboxHandle _handle)
    {
        // Disposed first so the old handle's selection can no longer trigger refreshes after it
        // has been replaced.
        currentHandleSubscription.Dispose();

        handle = _handle;

        // refreshTree then runs on each change of the new handle's selection.
        currentHandleSubscription = _handle.CheckedSelection.OnChanged(refreshTree, true);
    }

    /// <summary>
    /// Redraws the tree when the checked selection changes.
    /// </summary>
    private void refreshTree() => parentTree?.RefreshTree();

    private IContainer components = null;
 
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Private members
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();

    }
    #endregion
}
