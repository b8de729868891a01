/*
 * Tab control that owner-draws every tab header, with its caption on the left and two small icons
 * on the right: a close icon at the far right edge and an enlarge icon beside it. The nested
 * helper scales each icon to a fixed square and works out where it sits inside a tab rectangle.
 * The same calculation serves both drawing and hit-testing mouse presses, so the drawn and
 * clickable areas match. A mouse press goes to the first tab whose icon or area contains the
 * point, and the close icon removes that tab page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRo.Attributes;

namespace DevUI.Controls
{
   public class ButtonTabControl : TabControl
    {
        /// <summary>
        /// Holds one resized icon and its slot, counted from the tab's right edge; slot 1 is the
        /// rightmost.
        /// </summary>
        private class myBitmap
        {
            private const int IMAGE_SIZE = 20;
            private const int PADDING_WIDTH = 5;
            private int imgOffset;
            private Bitmap image;

            public Bitmap Image { get => image; }
            
            public myBitmap(Bitmap image, int imgOffset)
            {
                this.image= new Bitmap(image, new Size(IMAGE_SIZE, IMAGE_SIZE));
                this.imgOffset = imgOffset;
            }

            public Rectangle Rectangle(Rectangle containerRectangle)
            {
                // Each slot is 25 pixels wide (a 20-pixel icon plus 5 of padding), so slot 1
                // starts 25 pixels left of the right edge and slot 2 starts 50 pixels left of it.
                // The icon is centred vertically; a 24-pixel-high tab puts it 2 pixels below the
                // top.
                return new Rectangle(containerRectangle.Right - (imgOffset * IMAGE_SIZE + (imgOffset * PADDING_WIDTH)), containerRectangle.Top + ((containerRectangle.Height - IMAGE_SIZE) / 2), IMAGE_SIZE, IMAGE_SIZE);
            }
            
            public Boolean Clicked(Rectangle containerRectangle, Point ClickLocation)
            {
                return this.Rectangle(containerRectangle).Contains(ClickLocation);
            }

        }
        private myBitmap CloseImage;
        private myBitmap EnlargeImage;
        private string NamePadding;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ButtonTabControl()
        {
            InitializeComponent();
            initButtons();  
            
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Clears any existing pages and switches to fixed owner drawing, so onDrawItem paints the
        /// headers. Each call subscribes the three handlers again, so a second call makes every
        /// event reach them twice.
        /// </summary>
        public void initButtons()
        {
            // Initialize
            this.TabPages.Clear();
            this.SizeMode = TabSizeMode.Normal;
            this.DrawMode = TabDrawMode.OwnerDrawFixed;

            // Tie in the event handlers
            this.DrawItem += new DrawItemEventHandler(this.onDrawItem);
            this.MouseDown += new MouseEventHandler(this.onMouseDown);
            this.Selecting += new TabControlCancelEventHandler(this.onSelect);
            
            CloseImage = new myBitmap(Properties.Resources.CloseImage, 1);
            EnlargeImage = new myBitmap(Properties.Resources.EnlargeImage, 2);
            NamePadding = new string(' ', 10);// Feels dirty but its honestly the easiest option

        }

        private void onSelect(object sender, TabControlCancelEventArgs e)
        {
    
        }

        /// <summary>
        /// Tabs are checked in index order. Within a tab, the close icon is tested before the
        /// enlarge icon, and a hit on either returns at once, so a press on an icon never also
        /// selects the tab. A press elsewhere inside a tab's rectangle selects that tab.
        /// </summary>
        private void onMouseDown(object sender, MouseEventArgs e)
        {
            int i = this.TabCount - 1;

            for (var j = 0; j < this.TabPages.Count; ++j)
            {
                var rect = this.GetTabRect(j);
                if (CloseImage.Clicked(rect,e.Location))
                {
                    onTabCloseClick(j);
                    return;
                }
                if (EnlargeImage.Clicked(rect, e.Location))
                {
                    onTabEnlargeClick(j);
                    return;
                }
                if (rect.Contains(e.Location))
                   this.SelectedIndex = j;
            }
        }


        /// <summary>
        /// Icons are drawn at the rectangles myBitmap computes, which are the same ones onMouseDown
        /// hit-tests. The caption is drawn left-aligned across the full tab rectangle.
        /// </summary>
        private void onDrawItem(object sender, DrawItemEventArgs e)
        {
            TabPage page = this.TabPages[e.Index];

            // Rectangle to represent current tab
            Rectangle tabRect = this.GetTabRect(e.Index);

            // Draw the text and images

            e.Graphics.DrawImage(CloseImage.Image, CloseImage.Rectangle(tabRect));
            e.Graphics.DrawImage(EnlargeImage.Image, EnlargeImage.Rectangle(tabRect));
            TextRenderer.DrawText(e.Graphics, page.Text, page.Font, tabRect, page.ForeColor, TextFormatFlags.Left);
        }

        private void onTabEnlargeClick(int i)
        {
            throw new NotSupportedException();
        }
     
        /// <summary>
        /// Removing the page drops its header, and every later tab shifts down one index.
        /// </summary>
        private void onTabCloseClick(int i)
        {
            this.TabPages.RemoveAt(i);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
