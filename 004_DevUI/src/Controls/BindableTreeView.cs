/*
 * Tree-grid control that builds its columns from a TreeViewDefinition and its rows from a Tree
 * pushed by a binding. _setDefinition creates one node control for each recognised column and
 * registers a click handler at that column's index. OnClick maps a clicked node control back to
 * that index and calls the handler with a ClickEvent. Push swaps in a new SimpleTreeModel, expands
 * it and refreshes, while onRowDraw reapplies the expansion state that the tracker collected from
 * Expanded and Collapsed events. Clicks that hit no row reach the bound EmptyCellClick through
 * EmptyClick and the nodeClicked flag.
 */
#nullable enable
using System.ComponentModel;
using DevUI.Bindings;
using DevUI.GUI_Elements;
using DevUI.GUI_Elements.TreeView;
using DevUI.GUI_Elements.TreeView.NodeControls;
using DevUI.GUI_Elements.TreeView.Types;
using DevUI.Logging;
using DevUI.UserControls;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Helpers;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.SystemClasses;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using DevUI.Extensions;

namespace DevUI.Controls;

public partial class BindableTreeView : TreeViewAdv, ITreeView
{
    private TreeViewNodeBoundaryExtractor boundaryProvider;
    private AgaExpandCollapseTracker expansionTracker;
    /// <summary>
    /// The getter reads the base control's private member ColumnHeaderHeight and the setter writes
    /// its private field _columnHeaderHeight, both through reflection helpers; init sets 0 and
    /// ShowHeader sets 30.
    /// </summary>
    private int headerHeight
    {
        get => this.GetPrivatePropertyValue<int>("ColumnHeaderHeight");
        set => this.SetPrivateFieldValue<int>("_columnHeaderHeight", value);
    }
    private NodeCheckBox unboundCheckbox;
    private IContainer? components;
    public int HeaderHeight
    {
        get => headerHeight;
        set => headerHeight = value;
    }
    public override Size MinimumSize => new Size(0, 20);
    public Size InitialSize { get; private set; } = new Size(0, 1000);
    private LoggedPerformance timer = new LoggedPerformance("TreeView");

    /// <summary>
    /// Shared counter that gives each instance's timer its own name: Tree1, Tree2 and so on.
    /// </summary>
    private static int id = 1;
    public Predicate<IHasID> _showNode = id => true;

    /// <summary>
    /// Maps each node control built by _setDefinition to its position in ClickHandlers, so OnClick
    /// can find the handler for the clicked column.
    /// </summary>
    private Dictionary<BindableControl,int> columnIndices = new();
    private List<Action<IHasID>> ClickHandlers = new();
    private int pushID;
    /// <summary>
    /// OnClick sets this flag and EmptyClick reads and clears it, so a click on a row is not also
    /// reported as an empty click.
    /// </summary>
    private bool nodeClicked = false;

    private Action emptyClick = () => { };

    public BindableTreeView() : base()
    {
        InitializeComponent();
        timer.Named($"Tree{id++}");
        init();
    }
    private void onNodeChanged(IHasID id)
    {
        RefreshTree();
    }
    private void init()
    {
        // The tracker gets RefreshTree as its callback, so changes it records can trigger a
        // repaint.
        expansionTracker = new AgaExpandCollapseTracker(RefreshTree);
        headerHeight = 0;
        UseColumns = true;
        GridLineStyle = GridLineStyle.Vertical;
        SelectionMode = TreeSelectionMode.Single;
        FullRowSelect = true;
        HideSelection = true;
        // HideSelection was set just above, so every selection change is cleared at once and no
        // row stays selected.
        if (HideSelection)
        {
           SelectionChanged += (ss, ee) =>
                SelectedNode = null;
        }
        
        this.Resize += (ss,ee) =>
            resizeColumns();
        
        
        
        NodeMouseClick += OnClick;
        NodeMouseDoubleClick += OnClick;
        
        this.Click += EmptyClick;

        // Expand and collapse events feed the tracker, which onRowDraw consults for each row it
        // draws.
        Expanded += (ss, ee) =>
            expansionTracker.IsExpanding(ee.Node);

        Collapsed += (ss, ee) =>
            expansionTracker.IsCollapsing(ee.Node);
        this.RowDraw += onRowDraw;
        
        
        boundaryProvider = new TreeViewNodeBoundaryExtractor(this);
    }
    
    public void ShowHeader()
    {
        headerHeight = 30;
    }
    protected override void OnPaint(PaintEventArgs e)
    {
        try
        {
            base.OnPaint(e);
        }
        catch
        {
            
        }
        
    }

    private void onRowDraw(object? sender, TreeViewRowDrawEventArgs e)
    {
        // Setting this on every row draw makes each drawn row's expansion follow the tracker
        // rather than the ExpandAll call in Push.
        e.Node.IsExpanded = expansionTracker.IsExpanded(e.Node);
    }

    private void resizeColumns()
    {
        // The last column takes the width left after the other columns and a 30-pixel margin. For
        // example, Width 500 with columns of 100 and 150 gives the last column 500 - 100 - 30 =
        // 370. With no columns nothing changes.
        var colCount = Columns.Count;

        if (colCount == 1)
        {
            Columns.Last().Width =Width-30;
        }
        else if (colCount > 1)
        {
            Columns.Last().Width = Width - Columns.Take(colCount-1).Sum(column => column.Width) - 30;
        }
        
        
    }

    public BindableTreeView(IContainer container) : this()
    {
        container.Add(this);
    }

    public TreeNodeAdv? SearchForNode(Predicate<TreeNodeAdv> predicate)
    {
        return _searchNode(Root, predicate);
    }

    /// <summary>
    /// Depth-first search that tests a node before its children; it returns the first match in that
    /// order, or null if no node matches.
    /// </summary>
    TreeNodeAdv? _searchNode(TreeNodeAdv parent, Predicate<TreeNodeAdv> predicate)
    {
        if (predicate(parent))
        {
            return parent;
        }
        else
        {
            foreach (var child in parent.Children)
            {
                var output = _searchNode(child, predicate);
                if (output != null)
                    return output;
            }

            return null;
        }
    }
    
    /// <summary>
    /// A direct call that fails off the UI thread is retried once through the UI-thread invoker.
    /// </summary>
    public void SetDefinition(TreeViewDefinition definition)
    {
        try
        {
            _setDefinition(definition);
        }
        catch when (InvokeRequired)
        {
            Invoke(()=>_setDefinition(definition));
        }
        
    }
    
    void Invoke(Action action)
    {
        try
        {
            
            this.InvokeOrCallOrWhatever(action);
        }
        catch
        {
        }
    }
    /// <summary>
    /// Shows the definition's columns and every tree the binding holds; a click off any row goes
    /// to the binding's EmptyCellClick. Disposing ends the updates and the empty-cell forwarding.
    /// </summary>
    public IDisposable Bind(TreeViewBinding binding, TreeViewDefinition definition)
    {
        SetDefinition(definition);
        emptyClick = () => binding.EmptyCellClick.Notify();
        // Shows the current tree before subscribing; the subscription then pushes each later
        // value.
        Push(binding.Binding.Value);
        var updates = binding.Binding.Subscribe(Push);

        return NorleRo.CleanUp.Disposables.Do(() =>
        {
            updates.Dispose();
            emptyClick = () => { };
        });
    }

    /// <summary>
    /// One tree column and node control per definition column, in order: a check box column toggles
    /// its selection on click, a text column reports clicks through IsClicked and lays panels over
    /// its cells through DisplayPanel.
    /// </summary>
    private void _setDefinition(TreeViewDefinition definition)
    {
        BeginUpdate();
        NodeControls.Clear();
        Columns.Clear();
        columnIndices.Clear();
        ClickHandlers.Clear();
        _showNode = definition.ShowNodePredicate;

        foreach (var column in definition.Columns)
        {
            // Index counts only columns that got a control, because unknown column types skip via
            // continue. For checkbox, unknown, text, the text column gets index 1, matching its
            // slot in ClickHandlers.
            var index = ClickHandlers.Count;
            BindableControl control;
            switch (column)
            {
                case TreeColumnCheckboxHandle checkbox:
                    var box = new NodeCheckBoxFixed(this, index);
                    box.SetHandle(checkbox);
                    ClickHandlers.Add(box.ToogleCheckState);
                    control = box;
                    break;
                case TreeColumnHandle handle:
                    var text = new NodeEditControl(this, boundaryProvider, index) { ContentProvider = handle.contentProvider };
                    handle.DisplayPanel = text.DisplayPanel;
                    ClickHandlers.Add(id => handle.IsClicked.OnNext(id));
                    control = text;
                    break;
                default:
                    continue;
            }

            var treeColumn = new TreeColumn(column.Name, column.Width);
            Columns.Add(treeColumn);
            control.ParentColumn = treeColumn;
            NodeControls.Add(control);
            columnIndices[control] = index;
        }

        // Refits the last column to the new column set before EndUpdate.
        resizeColumns();
        EndUpdate();
    }

    public void RefreshTree()
    {
        Invoke(()=>Refresh());
    }

    public void Push(Tree nodes)
    {
        // Each push takes a new id; an action whose id is no longer the latest returns without
        // replacing the model.
        var myID = ++pushID;
        Action action =()=>
        {
            if (myID != pushID)
            {
                return; //overtaken
            }

            SimpleTreeModel? model;
            // Equal counts are taken as unique node IDs. Otherwise a warning is logged and
            // SaveConstructor is used instead; a failed result leaves model null, so the current
            // model stays.
            var clean =nodes.AsSelection().Count == nodes.Count;
            if (!clean)
            {
                Log.Warning($"Tree of {nodes.Count} nodes failed to update due to Nodes ID doublicates");
                SimpleTreeModel.SaveConstructor(nodes).IsSuccess(out model);
            }
            else
                model = new SimpleTreeModel(nodes);

            if (model == null)
                return;
            
            // The model swap and ExpandAll run inside one update block; RefreshTree then repaints
            // through the UI-thread invoker.
            BeginUpdate();
            Model = model;
            this.ExpandAll();
            EndUpdate();
            
            RefreshTree();
        };

        UnsafeAction.Try(action);
    }

    async void EmptyClick(object? sender, EventArgs? e)
    {
        // The short delay lets a row click handled in the meantime set nodeClicked first. The
        // bound empty-click action runs only if no row was hit, and the flag is reset either way.
        await Task.Delay(1);
        if (!nodeClicked)
        {
            emptyClick();
        }

        nodeClicked = false;
    }
    private void OnClick(object? sender, TreeNodeAdvMouseEventArgs? e)
    {
        // Set before the checks below, so a click on a row without a bound control still does not
        // count as empty.
        nodeClicked = true;
        if (e?.Node.Tag is null || e.Control is null || e.Control is not BindableControl)
            return;
        
        // Only a control registered by _setDefinition, with a handler at its index, on a node
        // whose Tag has an ID, raises the handler. Double clicks arrive here too and are marked by
        // Clicks above 1; right clicks are marked by the button.
        if ( e.Control is not null &&
            columnIndices.TryGetValue((e.Control as BindableControl)!, out var index))
            if (ClickHandlers.Count > index)
                if (e.Node.Tag is IHasID tag)
                {
                    var click = new ClickEvent(tag.ID, MousePosition)
                    {
                        IsDoubleClick = e.Clicks > 1,
                        IsRightClick = e.Button == MouseButtons.Right
                    };
                    ClickHandlers[index](click);
                    e.Handled = true;
                }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
    }
}
