/*
 * A UserControl that wraps one child control in an inner panel whose padding and back color form a
 * colored border. AddControl replaces the child, docks it to fill, and makes the outer control 10
 * pixels larger in each dimension. BorderColor, ClearBorderColor and ShowBoarder change the inner
 * panel through the invoker obtained at construction.
 */
using System.Drawing;
using NorleRo.Threading;
using DevUI.Controls;

namespace DevUI.GUI_Elements.LayoutPanels
{
    public class BorderControlPanel : System.Windows.Forms.UserControl, IBorderControlPanel
    {
        private Color defaultColor;
        private readonly Invoker invoker;
        private System.Windows.Forms.Panel pan_Boarder;
        private System.ComponentModel.IContainer components = null;

        public BorderControlPanel()
        {
            InitializeComponent();

            invoker = this.GetInvoker();
            // Until a child is added, clearing the border restores the control's own back color.
            defaultColor = BackColor;
        }

        public BorderControlPanel(System.Windows.Forms.Control c) : this()
        {
            AddControl(c);
        }

        public void AddControl(System.Windows.Forms.Control c)
        {
            pan_Boarder.Controls.Clear();

            c.Dock = System.Windows.Forms.DockStyle.Fill;
            c.BackColor = SystemColors.Control;

            // The extra 10 pixels show only once ShowBoarder sets the padding. For example, a
            // padding of 5 fits a 100x50 child into a 110x60 control.
            Size = new Size(c.Size.Width+10, c.Size.Height+10);
            pan_Boarder.Controls.Add(c);

            // Because of the assignment above, this is always SystemColors.Control, so
            // ClearBorderColor makes the border match the child.
            defaultColor = c.BackColor;
        }

        public void BorderColor(Color Color)
            => invoker.Invoke( new System.Action( ()=> pan_Boarder.BackColor = Color));
        public void ClearBorderColor() => BorderColor(defaultColor);
        
        public void ShowBoarder(int pixelSize)
            => invoker.Invoke(new System.Action(() => pan_Boarder.Padding = new System.Windows.Forms.Padding(pixelSize)));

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
            this.pan_Boarder = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pan_Boarder
            // 
            this.pan_Boarder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan_Boarder.Location = new System.Drawing.Point(0, 0);
            this.pan_Boarder.Margin = new System.Windows.Forms.Padding(0);
            this.pan_Boarder.Name = "pan_Boarder";
            this.pan_Boarder.Size = new System.Drawing.Size(849, 701);
            this.pan_Boarder.TabIndex = 0;
            // 
            // BorderControlPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pan_Boarder);
            this.Name = "BorderControlPanel";
            this.Size = new System.Drawing.Size(849, 701);
            this.ResumeLayout(false);
        }
    }
}
