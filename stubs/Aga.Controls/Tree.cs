// Stand-in for Aga.Controls (TreeViewAdv, the tree-with-columns control for Windows Forms), which no
// registry serves. A small working tree view written from its callers in 004_DevUI and 009_RTA: a
// model of Nodes, TreeNodeAdv rows that expand and collapse, columns, node controls that draw and
// take clicks. Only the members the callers use, plus what drawing and clicking need.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Aga.Controls.Tree.NodeControls;

namespace Aga.Controls.Tree
{
    public enum GridLineStyle { None = 0, Horizontal = 1, Vertical = 2, HorizontalAndVertical = 3 }

    public enum TreeSelectionMode { Single, Multi, MultiSameParent }

    /// <summary>Shows a tooltip for a cell.</summary>
    public interface IToolTipProvider
    {
        string GetToolTip(TreeNodeAdv node, NodeControl nodeControl);
    }

    /// <summary>An entry of a TreeModel; its children are in Nodes.</summary>
    public class Node
    {
        public Collection<Node> Nodes { get; } = new();
    }

    /// <summary>A model whose top level entries are Nodes.</summary>
    public class TreeModel
    {
        public Node Root { get; } = new();
        public Collection<Node> Nodes => Root.Nodes;
    }

    public class TreeViewAdvEventArgs : EventArgs
    {
        public TreeNodeAdv Node { get; }
        public TreeViewAdvEventArgs(TreeNodeAdv node) => Node = node;
    }

    public class TreeViewRowDrawEventArgs : EventArgs
    {
        public TreeNodeAdv Node { get; }
        public Rectangle RowRect { get; }
        public TreeViewRowDrawEventArgs(TreeNodeAdv node, Rectangle rowRect)
        {
            Node = node;
            RowRect = rowRect;
        }
    }

    public class TreeNodeAdvMouseEventArgs : MouseEventArgs
    {
        public TreeNodeAdv Node { get; }
        public NodeControl Control { get; }
        public bool Handled { get; set; }
        public TreeNodeAdvMouseEventArgs(MouseEventArgs args, TreeNodeAdv node, NodeControl control)
            : base(args.Button, args.Clicks, args.X, args.Y, args.Delta)
        {
            Node = node;
            Control = control;
        }
    }

    /// <summary>One row of the view: the model object in Tag, its child rows, its expansion.</summary>
    public class TreeNodeAdv
    {
        private readonly List<TreeNodeAdv> children = new();
        private bool isExpanded;

        public object Tag { get; }
        public TreeNodeAdv Parent { get; private set; }
        public IReadOnlyList<TreeNodeAdv> Children => children;
        public int Level => Parent == null ? -1 : Parent.Level + 1;

        public event EventHandler<TreeViewAdvEventArgs> Expanded;
        public event EventHandler<TreeViewAdvEventArgs> Collapsed;

        public TreeNodeAdv(object tag) => Tag = tag;

        public bool IsExpanded
        {
            get => isExpanded;
            set
            {
                if (isExpanded == value) return;
                isExpanded = value;
                (value ? Expanded : Collapsed)?.Invoke(this, new TreeViewAdvEventArgs(this));
            }
        }

        internal void SetExpanded(bool value) => isExpanded = value;

        public void Expand() => IsExpanded = true;
        public void Collapse() => IsExpanded = false;

        internal void Add(TreeNodeAdv child)
        {
            child.Parent = this;
            children.Add(child);
        }
    }

    public class TreeColumn : Component
    {
        public string Header { get; set; } = "";
        public int Width { get; set; } = 50;
        public TreeColumn() { }
        public TreeColumn(string header, int width)
        {
            Header = header;
            Width = width;
        }
    }

    /// <summary>
    /// Owner-drawn tree with optional columns. Rows come from Model; each node control of NodeControls
    /// draws one cell of a row (in its ParentColumn when UseColumns is on).
    /// </summary>
    public class TreeViewAdv : Control
    {
        private TreeModel model;
        private TreeNodeAdv selectedNode;
        private int _columnHeaderHeight = 20;
        private int updateCount;
        /// <summary>
        /// Only a vertical bar exists here, whereas TreeViewAdv also scrolls sideways with a
        /// horizontal bar when rows are wider than the view.
        /// </summary>
        private readonly VScrollBar scrollBar = new() { Dock = DockStyle.Right, Visible = false };
        private TextBoxEditing editing;

        public TreeViewAdv()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            Root = new TreeNodeAdv(null) { IsExpanded = true };
            Controls.Add(scrollBar);
            scrollBar.ValueChanged += (ss, ee) => Invalidate();
        }

        private int ColumnHeaderHeight => UseColumns ? _columnHeaderHeight : 0;

        public TreeNodeAdv Root { get; private set; }
        public Collection<TreeColumn> Columns { get; } = new();
        public Collection<NodeControl> NodeControls { get; } = new();

        public bool UseColumns { get; set; }
        public GridLineStyle GridLineStyle { get; set; }
        /// <summary>
        /// Stored but never read: a single SelectedNode is kept in every mode, unlike TreeViewAdv,
        /// whose Multi modes keep several selected nodes.
        /// </summary>
        public TreeSelectionMode SelectionMode { get; set; }
        public bool FullRowSelect { get; set; }
        public bool HideSelection { get; set; }
        public bool AutoRowHeight { get; set; }
        /// <summary>
        /// Stored but never read, so no tooltip is shown; TreeViewAdv asks this provider for a
        /// cell's text when the mouse rests on it.
        /// </summary>
        public IToolTipProvider DefaultToolTipProvider { get; set; }
        public Color DragDropMarkColor { get; set; } = Color.Black;
        public Color LineColor { get; set; } = SystemColors.ControlDark;
        public int Indent { get; set; } = 19;
        /// <summary>
        /// Not read by OnPaint, so no connecting lines are drawn between rows, whereas TreeViewAdv
        /// draws them when this is on.
        /// </summary>
        public bool ShowLines { get; set; } = true;
        public float TopEdgeSensivity { get; set; } = 0.3f;
        public int RowHeight { get; set; } = 16;
        public BorderStyle BorderStyle { get; set; }

        public event EventHandler SelectionChanged;
        public event EventHandler<TreeNodeAdvMouseEventArgs> NodeMouseClick;
        public event EventHandler<TreeNodeAdvMouseEventArgs> NodeMouseDoubleClick;
        public event EventHandler<TreeViewAdvEventArgs> Expanded;
        public event EventHandler<TreeViewAdvEventArgs> Collapsed;
        public event EventHandler<TreeViewRowDrawEventArgs> RowDraw;

        /// <summary>Setting a model rebuilds every row from it; rows start collapsed.</summary>
        public TreeModel Model
        {
            get => model;
            set
            {
                // Rows are built only when Model is set. Nodes added to the model afterwards do
                // not show until Model is assigned again, while TreeViewAdv follows the model's
                // change events.
                model = value;
                Root = new TreeNodeAdv(null) { IsExpanded = true };
                if (value != null)
                    addChildren(Root, value.Root);
                SelectedNode = null;
                refresh();
            }
        }

        private void addChildren(TreeNodeAdv parent, Node node)
        {
            foreach (var child in node.Nodes)
            {
                var row = new TreeNodeAdv(child);
                row.Expanded += (ss, ee) => { Expanded?.Invoke(this, ee); refresh(); };
                row.Collapsed += (ss, ee) => { Collapsed?.Invoke(this, ee); refresh(); };
                parent.Add(row);
                addChildren(row, child);
            }
        }

        public TreeNodeAdv SelectedNode
        {
            get => selectedNode;
            set
            {
                if (selectedNode == value) return;
                selectedNode = value;
                SelectionChanged?.Invoke(this, EventArgs.Empty);
                refresh();
            }
        }

        public void BeginUpdate() => updateCount++;

        public void EndUpdate()
        {
            if (updateCount > 0) updateCount--;
            refresh();
        }

        /// <summary>Opens every row at once; the Expanded events are for single rows, so none is raised.</summary>
        public void ExpandAll()
        {
            foreach (var node in all(Root))
                node.SetExpanded(true);
            refresh();
        }

        private static IEnumerable<TreeNodeAdv> all(TreeNodeAdv node)
        {
            foreach (var child in node.Children)
            {
                yield return child;
                foreach (var c in all(child))
                    yield return c;
            }
        }

        private IEnumerable<TreeNodeAdv> visibleRows(TreeNodeAdv node)
        {
            foreach (var child in node.Children)
            {
                yield return child;
                if (child.IsExpanded)
                    foreach (var c in visibleRows(child))
                        yield return c;
            }
        }

        private void refresh()
        {
            if (updateCount > 0) return;
            var rows = visibleRows(Root).Count();
            var shown = Math.Max(1, (Height - ColumnHeaderHeight) / rowHeight);
            scrollBar.Visible = rows > shown;
            scrollBar.Maximum = Math.Max(0, rows - 1);
            scrollBar.LargeChange = shown;
            if (!scrollBar.Visible) scrollBar.Value = 0;
            Invalidate();
        }

        private int rowHeight => AutoRowHeight ? Math.Max(RowHeight, Font.Height + 4) : RowHeight;
        private int contentWidth => Width - (scrollBar.Visible ? scrollBar.Width : 0);

        /// <summary>The cell of the node control within a row.</summary>
        private IEnumerable<(NodeControl control, Rectangle bounds)> cells(TreeNodeAdv node, Rectangle row, Graphics g)
        {
            int x = row.X + (node.Level + 1) * Indent;
            foreach (var nc in NodeControls)
            {
                Rectangle bounds;
                int column = nc.ParentColumn == null ? -1 : Columns.IndexOf(nc.ParentColumn);
                if (UseColumns && column >= 0)
                {
                    int left = Columns.Take(column).Sum(c => c.Width);
                    int start = column == 0 ? Math.Max(left, x) : left;
                    bounds = new Rectangle(start, row.Y, Math.Max(0, left + Columns[column].Width - start), row.Height);
                }
                else
                {
                    var size = nc.MeasureSize(node, new DrawContext { Graphics = g, Font = Font, Bounds = row });
                    bounds = new Rectangle(x, row.Y, size.Width, row.Height);
                    x += size.Width;
                }
                yield return (nc, bounds);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            using var linePen = new Pen(LineColor);
            if (ColumnHeaderHeight > 0)
            {
                int x = 0;
                foreach (var column in Columns)
                {
                    var rect = new Rectangle(x, 0, column.Width, ColumnHeaderHeight);
                    g.FillRectangle(SystemBrushes.Control, rect);
                    TextRenderer.DrawText(g, column.Header, Font, rect, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    g.DrawRectangle(linePen, rect);
                    x += column.Width;
                }
            }

            int y = ColumnHeaderHeight;
            foreach (var node in visibleRows(Root).Skip(scrollBar.Value))
            {
                if (y > Height) break;
                var row = new Rectangle(0, y, contentWidth, rowHeight);
                RowDraw?.Invoke(this, new TreeViewRowDrawEventArgs(node, row));
                bool selected = node == selectedNode && !(HideSelection && !Focused);
                if (selected && FullRowSelect)
                    g.FillRectangle(SystemBrushes.Highlight, row);
                if (node.Children.Count > 0)
                {
                    var box = new Rectangle(node.Level * Indent + 4, y + rowHeight / 2 - 4, 8, 8);
                    g.DrawRectangle(linePen, box);
                    g.DrawLine(Pens.Black, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
                    if (!node.IsExpanded)
                        g.DrawLine(Pens.Black, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
                }
                foreach (var (nc, bounds) in cells(node, row, g))
                    nc.Draw(node, new DrawContext { Graphics = g, Bounds = bounds, Font = Font, DrawSelection = selected, Enabled = Enabled });
                if (GridLineStyle is GridLineStyle.Horizontal or GridLineStyle.HorizontalAndVertical)
                    g.DrawLine(linePen, 0, row.Bottom - 1, row.Right, row.Bottom - 1);
                y += rowHeight;
            }
            if (UseColumns && GridLineStyle is GridLineStyle.Vertical or GridLineStyle.HorizontalAndVertical)
            {
                int x = 0;
                foreach (var column in Columns)
                {
                    x += column.Width;
                    g.DrawLine(linePen, x - 1, ColumnHeaderHeight, x - 1, Height);
                }
            }
            base.OnPaint(e);
        }

        /// <summary>Row bounds of a node in client coordinates; empty when the node is not in view.</summary>
        public Rectangle GetNodeBounds(TreeNodeAdv node)
        {
            int y = ColumnHeaderHeight;
            foreach (var row in visibleRows(Root).Skip(scrollBar.Value))
            {
                if (y > Height) break;
                if (row == node) return new Rectangle(0, y, contentWidth, rowHeight);
                y += rowHeight;
            }
            return Rectangle.Empty;
        }

        private (TreeNodeAdv node, Rectangle row) rowAt(Point p)
        {
            if (p.Y < ColumnHeaderHeight) return (null, Rectangle.Empty);
            int index = (p.Y - ColumnHeaderHeight) / rowHeight;
            var node = visibleRows(Root).Skip(scrollBar.Value + index).FirstOrDefault();
            return (node, new Rectangle(0, ColumnHeaderHeight + index * rowHeight, contentWidth, rowHeight));
        }

        private TreeNodeAdvMouseEventArgs hit(MouseEventArgs e, out Rectangle cell)
        {
            cell = Rectangle.Empty;
            var (node, row) = rowAt(e.Location);
            if (node == null) return null;
            using var g = CreateGraphics();
            NodeControl control = null;
            foreach (var (nc, bounds) in cells(node, row, g))
                if (bounds.Contains(e.Location))
                {
                    control = nc;
                    cell = bounds;
                }
            return new TreeNodeAdvMouseEventArgs(e, node, control);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (scrollBar.Visible)
            {
                int max = Math.Max(0, scrollBar.Maximum - scrollBar.LargeChange + 1);
                scrollBar.Value = Math.Clamp(scrollBar.Value - Math.Sign(e.Delta) * 3, 0, max);
            }
            base.OnMouseWheel(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            Focus();
            var args = hit(e, out var cell);
            if (args != null)
            {
                int expander = args.Node.Level * Indent;
                if (args.Node.Children.Count > 0 && e.X >= expander && e.X < expander + Indent)
                {
                    args.Node.IsExpanded = !args.Node.IsExpanded;
                }
                else
                {
                    SelectedNode = args.Node;
                    NodeMouseClick?.Invoke(this, args);
                    if (!args.Handled && args.Control != null)
                        args.Control.MouseClick(args, cell);
                    Invalidate();
                }
            }
            base.OnMouseClick(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            var args = hit(e, out var cell);
            if (args != null)
            {
                NodeMouseDoubleClick?.Invoke(this, args);
                if (!args.Handled && args.Control is EditableControl editable && editable.EditEnabled)
                    beginEdit(editable, args.Node, cell);
            }
            base.OnMouseDoubleClick(e);
        }

        /// <summary>Shows the node control's editor over its cell until it loses focus.</summary>
        private void beginEdit(EditableControl control, TreeNodeAdv node, Rectangle cell)
        {
            editing?.End();
            var editor = control.BeginEdit(node);
            if (editor == null) return;
            var size = control.EditorSize(new EditorContext { CurrentNode = node, Editor = editor, Owner = control, Bounds = cell, DrawContext = new DrawContext { Bounds = cell, Font = Font } });
            editor.Bounds = new Rectangle(cell.Location, new Size(Math.Max(size.Width, cell.Width), Math.Max(size.Height, cell.Height)));
            Controls.Add(editor);
            editing = new TextBoxEditing(this, control, node, editor);
            editor.Focus();
        }

        private sealed class TextBoxEditing
        {
            private readonly TreeViewAdv tree;
            private readonly EditableControl control;
            private readonly TreeNodeAdv node;
            private readonly Control editor;
            private bool ended;

            public TextBoxEditing(TreeViewAdv tree, EditableControl control, TreeNodeAdv node, Control editor)
            {
                this.tree = tree;
                this.control = control;
                this.node = node;
                this.editor = editor;
                // Losing focus is the only way an edit ends here, and it always applies the text.
                // The TreeViewAdv text editor also ends on Enter and drops the change on Escape.
                editor.LostFocus += (ss, ee) => End();
            }

            public void End()
            {
                if (ended) return;
                ended = true;
                control.EndEdit(node, editor);
                tree.Controls.Remove(editor);
                tree.editing = null;
                tree.Invalidate();
            }
        }
    }
}
