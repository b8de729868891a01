/*
 * A tree node control that reports node IDs through an observable. A single click sends the ID
 * only while SingleClickEnabled is true, and a double click always sends it. DisplayPanel wraps a
 * function that gets a panel control and pairs it with the disposable returned by displayPanel for
 * the node's ID.
 */
using Aga.Controls.Tree;
using DevUI.Bindings;
using DevUI.Controls;

using System;
using System.ComponentModel;
using System.Windows.Forms;

using NorleRo;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace DevUI.GUI_Elements.TreeView.NodeControls;

public class NodeEditControl : PanelNodeControl
{
    private IDisposable? currentPanel;
    /// <summary>
    /// Every selected ID is pushed here, and IDSelected exposes it to subscribers.
    /// </summary>
    readonly System.Reactive.Subjects.Subject<int> selectedSubject = new();
    public IObservable<int> IDSelected => selectedSubject;

    public bool SingleClickEnabled { get; set; } = true;
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Defaults to a handler that does nothing.
    /// </summary>
    public Action<IHasID> clickHandle = new(id => { });

    public NodeEditControl() : base()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Skips InitializeComponent, so components stays null and Dispose does not touch it.
    /// </summary>
    public NodeEditControl(BindableTreeView tree, TreeViewNodeBoundaryExtractor boundaryExtractor, int index) : base(tree, boundaryExtractor, index)
    {
        return;
    }

    public NodeEditControl(IContainer container)
    {
        container.Add(this);

        InitializeComponent();
    }

    /// <summary>
    /// Nodes whose TryGetID fails are ignored.
    /// </summary>
    public void NodeClickedHandler(object sender, TreeNodeAdvMouseEventArgs args)
    {
        if (args.Node.TryGetID(out var id) && SingleClickEnabled)
        {
            selectedSubject.OnNext(id.ID);
        }
    }

    public void NodeDoubleClickedHandler(object sender, TreeNodeAdvMouseEventArgs args)
    {
        if (args.Node.TryGetID(out var id))
        {
            selectedSubject.OnNext(id.ID);
        }
    }

    /// <summary>
    /// Each access creates a new TreePanelDisplay.
    /// </summary>
    public TreePanelDisplay DisplayPanel => new(display);

    /// <summary>
    /// Calls the getter once, then returns that control together with the stop handle from
    /// displayPanel for the same control.
    /// </summary>
    private (Control value, IDisposable stop) display(IHasID id, Getter<Control> panel)
    {
        var p = panel();
        return (p, displayPanel(id.ID, p));
    }

    protected override void Dispose(bool disposing)
    {

        // Needed because the tree-bound constructor leaves components null.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new Container();
    }
}
