// Stand-in for Aga.Controls.Tree.NodeControls (the cell controls of TreeViewAdv), which no registry
// serves: text cells, check box cells, values read from the model object, and editors. Written from
// the callers in 004_DevUI; see Tree.cs.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Aga.Controls.Tree.NodeControls
{
    public class DrawContext
    {
        public Graphics Graphics { get; set; }
        public Rectangle Bounds { get; set; }
        public Font Font { get; set; }
        public bool DrawSelection { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public class EditorContext
    {
        public TreeNodeAdv CurrentNode { get; set; }
        public Control Editor { get; set; }
        public NodeControl Owner { get; set; }
        public Rectangle Bounds { get; set; }
        public DrawContext DrawContext { get; set; }
    }

    public class NodeEventArgs : EventArgs
    {
        public TreeNodeAdv Node { get; }
        public NodeEventArgs(TreeNodeAdv node) => Node = node;
    }

    /// <summary>The text a text cell is about to draw; handlers may change text, font and colour.</summary>
    public class DrawEventArgs : NodeEventArgs
    {
        public DrawContext Context { get; }
        public NodeControl Control { get; }
        public string Text { get; set; }
        public Font Font { get; set; }
        public Color TextColor { get; set; }

        public DrawEventArgs(TreeNodeAdv node, NodeControl control, DrawContext context, string text) : base(node)
        {
            Control = control;
            Context = context;
            Text = text;
            Font = context.Font;
            TextColor = context.DrawSelection ? SystemColors.HighlightText : SystemColors.ControlText;
        }
    }

    /// <summary>Draws one cell of a row; ParentColumn places it when the tree uses columns.</summary>
    public abstract class NodeControl : Component
    {
        public TreeColumn ParentColumn { get; set; }

        public abstract Size MeasureSize(TreeNodeAdv node, DrawContext context);
        public abstract void Draw(TreeNodeAdv node, DrawContext context);

        /// <summary>A click on this cell that no NodeMouseClick handler took.</summary>
        internal protected virtual void MouseClick(TreeNodeAdvMouseEventArgs args, Rectangle cell) { }
    }

    /// <summary>Reads and writes the cell value as the property DataPropertyName of the node's model object.</summary>
    public abstract class BindableControl : NodeControl
    {
        public string DataPropertyName { get; set; } = "";

        public virtual object GetValue(TreeNodeAdv node)
        {
            var property = node.Tag?.GetType().GetProperty(DataPropertyName);
            return property?.GetValue(node.Tag);
        }

        public virtual void SetValue(TreeNodeAdv node, object value)
        {
            var property = node.Tag?.GetType().GetProperty(DataPropertyName);
            if (property != null && property.CanWrite)
                property.SetValue(node.Tag, value);
        }
    }

    public abstract class InteractiveControl : BindableControl
    {
        public bool EditEnabled { get; set; }
    }

    /// <summary>A cell the user may edit in place: the tree shows CreateEditor's control over the cell.</summary>
    public abstract class EditableControl : InteractiveControl
    {
        protected abstract Control CreateEditor(TreeNodeAdv node);
        protected abstract Size CalculateEditorSize(EditorContext context);
        protected abstract void DoApplyChanges(TreeNodeAdv node, Control editor);
        protected virtual void DisposeEditor(Control editor) => editor.Dispose();

        internal Control BeginEdit(TreeNodeAdv node) => CreateEditor(node);
        internal Size EditorSize(EditorContext context) => CalculateEditorSize(context);

        internal void EndEdit(TreeNodeAdv node, Control editor)
        {
            DoApplyChanges(node, editor);
            DisposeEditor(editor);
        }
    }

    /// <summary>A text cell: the value's text, passed through DrawText before it is drawn.</summary>
    public abstract class BaseTextControl : EditableControl
    {
        public event EventHandler<DrawEventArgs> DrawText;

        protected virtual void OnDrawText(DrawEventArgs args) => DrawText?.Invoke(this, args);

        private DrawEventArgs text(TreeNodeAdv node, DrawContext context)
        {
            var args = new DrawEventArgs(node, this, context, GetValue(node)?.ToString() ?? "");
            OnDrawText(args);
            return args;
        }

        public override Size MeasureSize(TreeNodeAdv node, DrawContext context)
        {
            var args = text(node, context);
            return TextRenderer.MeasureText(args.Text, args.Font);
        }

        public override void Draw(TreeNodeAdv node, DrawContext context)
        {
            var args = text(node, context);
            TextRenderer.DrawText(context.Graphics, args.Text, args.Font, context.Bounds, args.TextColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        protected override Control CreateEditor(TreeNodeAdv node) => new TextBox { Text = GetValue(node)?.ToString() ?? "" };
        protected override Size CalculateEditorSize(EditorContext context) => context.Bounds.Size;
        protected override void DoApplyChanges(TreeNodeAdv node, Control editor) => SetValue(node, editor.Text);
    }

    /// <summary>A check box cell; a click on it toggles the value when EditEnabled.</summary>
    public class NodeCheckBox : InteractiveControl
    {
        private const int size = 13;

        public bool ThreeState { get; set; }

        public event EventHandler<TreeViewAdvEventArgs> CheckStateChanged;

        protected CheckState GetCheckState(TreeNodeAdv node) => GetValue(node) switch
        {
            CheckState state => state,
            bool b => b ? CheckState.Checked : CheckState.Unchecked,
            _ => CheckState.Unchecked
        };

        public override Size MeasureSize(TreeNodeAdv node, DrawContext context) => new(size, size);

        public override void Draw(TreeNodeAdv node, DrawContext context)
        {
            var state = GetCheckState(node) switch
            {
                CheckState.Checked => CheckBoxState.CheckedNormal,
                CheckState.Indeterminate => CheckBoxState.MixedNormal,
                _ => CheckBoxState.UncheckedNormal
            };
            var b = context.Bounds;
            CheckBoxRenderer.DrawCheckBox(context.Graphics, new Point(b.X, b.Y + (b.Height - size) / 2), state);
        }

        /// <summary>
        /// A click is the only way to toggle here; the TreeViewAdv check box also toggles the value
        /// with the Space key.
        /// </summary>
        internal protected override void MouseClick(TreeNodeAdvMouseEventArgs args, Rectangle cell)
        {
            if (!EditEnabled) return;
            var next = GetCheckState(args.Node) switch
            {
                CheckState.Unchecked => CheckState.Checked,
                CheckState.Checked when ThreeState => CheckState.Indeterminate,
                _ => CheckState.Unchecked
            };
            SetValue(args.Node, GetValue(args.Node) is bool ? next == CheckState.Checked : next);
            CheckStateChanged?.Invoke(this, new TreeViewAdvEventArgs(args.Node));
        }
    }
}
