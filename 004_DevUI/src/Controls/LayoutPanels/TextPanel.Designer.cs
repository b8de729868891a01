namespace DevUI.Controls.LayoutPanels
{
    partial class TextPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.pan_holder = new System.Windows.Forms.Panel();
            this.rtb_Text = new System.Windows.Forms.RichTextBox();
            this.pan_holder.SuspendLayout();
            this.SuspendLayout();
            // 
            // pan_holder
            // 
            this.pan_holder.AutoSize = true;
            this.pan_holder.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pan_holder.Controls.Add(this.rtb_Text);
            this.pan_holder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan_holder.Location = new System.Drawing.Point(0, 0);
            this.pan_holder.Margin = new System.Windows.Forms.Padding(0);
            this.pan_holder.Name = "pan_holder";
            this.pan_holder.Padding = new System.Windows.Forms.Padding(5);
            this.pan_holder.Size = new System.Drawing.Size(345, 147);
            this.pan_holder.TabIndex = 0;
            // 
            // rtb_Text
            // 
            this.rtb_Text.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtb_Text.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.rtb_Text.Location = new System.Drawing.Point(5, 5);
            this.rtb_Text.Name = "rtb_Text";
            this.rtb_Text.ReadOnly = true;
            this.rtb_Text.Size = new System.Drawing.Size(335, 137);
            this.rtb_Text.TabIndex = 0;
            this.rtb_Text.Text = "So here is my file label. If the label is too long, it will go off the screen thus" +
    " making me have to scroll.";
            // 
            // TextPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pan_holder);
            this.Name = "TextPanel";
            this.Size = new System.Drawing.Size(345, 147);
            this.pan_holder.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pan_holder;
        private System.Windows.Forms.RichTextBox rtb_Text;

    }
}
