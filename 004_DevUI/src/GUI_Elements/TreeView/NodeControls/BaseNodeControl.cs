/*
 * Draws each tree node's text from a delegate keyed by the node's ID, and replaces in-place
 * editing with a single fixed empty control. The tree-and-index constructor ties the control to
 * one column position in each row. It also sets up a lookup that finds nodes by the ID in their
 * Tag, through the tree's search. setValue writes a formatted value into that column of a node's
 * row and then refreshes the tree. Invoke passes UI work to the parent tree's helper.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using DevUI.Bindings;
using DevUI.Controls;
using DevUI.Formating;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;


namespace DevUI.GUI_Elements.TreeView.NodeControls;

// to disable all other events in CreateEditor(Node) etc
public class BaseNodeControl : BaseTextControl
{
    
    /// <summary>
    /// -1 means no column; setValue writes only when Index is between 0 and the row's column count
    /// minus one, so the default never writes.
    /// </summary>
    public int Index {private get; set;} = -1;
    /// <summary>
    /// Only the tree-and-index constructor sets this, so Invoke needs that constructor to have run,
    /// while setValue's null-conditional Refresh simply skips without it.
    /// </summary>
    protected BindableTreeView parentTree = null!;

    /// <summary>
    /// The same instance is returned as the editor every time, and CalculateEditorSize reports its
    /// size.
    /// </summary>
    private Control emptyPanel = new Control();

    protected System.Windows.Forms.Control mainThread {get;} = new System.Windows.Forms.Control();

    /// <summary>
    /// Returns null for every ID until the tree-and-index constructor replaces it with a search of
    /// the tree.
    /// </summary>
    private System.Func<int,TreeNodeAdv?> getNode = id => null;


    /// <summary>
    /// Maps a node's ID to formatted text; the default gives every node an empty string.
    /// </summary>
    internal TextProvider<IHasID> ContentProvider = _ => string.Empty;

    public BaseNodeControl ()
    {
        InitializeComponent();
    }


    public BaseNodeControl(IContainer container)
    {
        container.Add(this);
        InitializeComponent();
    }
    public BaseNodeControl(BindableTreeView tree, int index) : this()
    {
        parentTree = tree;
        Index = index;

        // A node matches only when its Tag implements IHasID with the requested ID; nodes with no
        // tag, or a tag of another type, never match.
        getNode = id => tree.SearchForNode(node => 
        {
            if (node.Tag is not null && node.Tag is IHasID hasId)
                return hasId.ID == id;
            return false;
        });

        DrawText += (ss, ee) => 
        {
            // fallback behaviour for BaseTextControl
        };
    }

    public override System.Drawing.Size MeasureSize(TreeNodeAdv node, DrawContext context)
    {
        // Width is fixed at 50 regardless of the text, and height follows the context font, so a
        // font 15 pixels high gives a 50 by 15 cell.
        return new System.Drawing.Size(50, context.Font.Height);
    }


    protected override void OnDrawText(Aga.Controls.Tree.NodeControls.DrawEventArgs args)
    {
        // extraktion der eigentlichen daten
        var node = args.Node;
        // Nodes whose ID can't be read fall through and get empty text.
        if (node.TryGetID(out var id))
        {


            var text = ContentProvider(id);

            // text is still not multiformat
            if (text.Formating.HasValue)
            {
                // Only the parts that carry a value override args, so a formatting with a color
                // but no font keeps the default font.
                text.Formating.Font.OnValue(f => args.Font = f);
                text.Formating.FontColor.OnValue(c => args.TextColor = c);
            }
            args.Text = (string)text;
            return;
        }

        args.Text = string.Empty;
    }

    /// <summary>
    /// Writes only when the node's row has a column at Index, and refreshes the tree when one is set.
    /// </summary>
    protected void setValue(TreeNodeAdv? node, FormatedString value)
    {
        if (node is not null)
            if (node.Tag is ITreeRow row)
                if (Index >= 0 && Index < row.Columns.Count)
                    row.Columns[Index] = value;

        // The refresh runs even when nothing was written, for example for a null node or an
        // out-of-range Index.
        parentTree?.Refresh();
    }

    protected void Invoke(Action action)
    {
        parentTree.InvokeOrCallOrWhatever(action);
    }

    protected virtual TreeNodeAdv? GetNode(int id)
    {
        // Virtual, so a derived control can replace the ID-based lookup.
        return getNode(id);
    }














    // is not visible
    protected override void DoApplyChanges(Aga.Controls.Tree.TreeNodeAdv node, System.Windows.Forms.Control editor)
    {

    }
    /// <summary>
    /// Left empty because CreateEditor hands out the same emptyPanel each time; disposing it here
    /// would leave later edits with a disposed control.
    /// </summary>
    protected override void DisposeEditor(Control editor)
    {
        
    }

    protected override Control? CreateEditor(TreeNodeAdv node)
    {
        // emptyPanel
        return emptyPanel;
    }
    protected override Size CalculateEditorSize(EditorContext context)
    {
        return emptyPanel.Size;
    }
    private IContainer components = null;
 
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();

    }
    #endregion

    private class textWriter(Action<FormatedString> writeAction)
    {
        public void Write(FormatedString s)
        {
            writeAction(s);
        }
    }
}
