// Stand-in for the Manina.Windows.Forms tab control (not served by any registry): a small working
// replacement on WinForms with the members 009_RTA calls. A strip of tab headers on top; the selected
// tab fills the rest; a click on a header selects its tab.
using System.Drawing;
using System.Windows.Forms;

namespace Manina.Windows.Forms
{
    public class TabControl : Control
    {
        private int selectedIndex = -1;

        public TabControl()
        {
            Tabs = new TabCollection(this);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public TabCollection Tabs { get; }

        public Padding TabPadding { get; set; } = new Padding(4);

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                selectedIndex = Tabs.Count == 0 ? -1 : Math.Clamp(value, 0, Tabs.Count - 1);
                for (int i = 0; i < Tabs.Count; i++)
                    Tabs[i].Visible = i == selectedIndex;
                LayoutTabs();
                Invalidate();
            }
        }

        private int HeaderHeight => Font.Height + TabPadding.Vertical;

        private Rectangle HeaderBounds(int index)
        {
            int x = 0;
            for (int i = 0; i < index; i++)
                x += HeaderWidth(Tabs[i]);
            return new Rectangle(x, 0, HeaderWidth(Tabs[index]), HeaderHeight);
        }

        private int HeaderWidth(Tab tab) => TextRenderer.MeasureText(tab.Text ?? "", Font).Width + TabPadding.Horizontal;

        internal void LayoutTabs()
        {
            foreach (Tab tab in Tabs)
                tab.Bounds = new Rectangle(0, HeaderHeight, Width, Math.Max(0, Height - HeaderHeight));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutTabs();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < Tabs.Count; i++)
            {
                var bounds = HeaderBounds(i);
                if (i == selectedIndex)
                    e.Graphics.FillRectangle(SystemBrushes.ControlLightLight, bounds);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                TextRenderer.DrawText(e.Graphics, Tabs[i].Text, Font, bounds, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            for (int i = 0; i < Tabs.Count; i++)
                if (HeaderBounds(i).Contains(e.Location))
                    SelectedIndex = i;
        }

        public class TabCollection : System.Collections.ObjectModel.Collection<Tab>
        {
            private readonly TabControl owner;

            internal TabCollection(TabControl owner) => this.owner = owner;

            protected override void InsertItem(int index, Tab item)
            {
                base.InsertItem(index, item);
                if (!owner.Controls.Contains(item))
                    owner.Controls.Add(item);
                owner.SelectedIndex = owner.selectedIndex < 0 ? 0 : owner.selectedIndex;
            }

            protected override void RemoveItem(int index)
            {
                var tab = this[index];
                base.RemoveItem(index);
                owner.Controls.Remove(tab);
                owner.SelectedIndex = owner.selectedIndex;
            }
        }
    }
}
