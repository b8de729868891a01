namespace DevUI.UserControls.ApplyMagnet
{
    partial class ProcessingPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pan_Color = new System.Windows.Forms.Panel();
            progressBar = new System.Windows.Forms.ProgressBar();
            pan_Color.SuspendLayout();
            SuspendLayout();
            // 
            // pan_Color
            // 
            pan_Color.Controls.Add(progressBar);
            pan_Color.Dock = System.Windows.Forms.DockStyle.Fill;
            pan_Color.Location = new System.Drawing.Point(0, 0);
            pan_Color.Margin = new System.Windows.Forms.Padding(0);
            pan_Color.Name = "pan_Color";
            pan_Color.Size = new System.Drawing.Size(734, 14);
            pan_Color.TabIndex = 3;
            // 
            // progressBar
            // 
            progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            progressBar.Location = new System.Drawing.Point(0, 0);
            progressBar.Margin = new System.Windows.Forms.Padding(0);
            progressBar.MarqueeAnimationSpeed = 30;
            progressBar.Name = "progressBar";
            progressBar.Size = new System.Drawing.Size(734, 14);
            progressBar.TabIndex = 3;
            // 
            // ProcessingPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(pan_Color);
            Margin = new System.Windows.Forms.Padding(0);
            Name = "ProcessingPanel";
            Size = new System.Drawing.Size(734, 14);
            pan_Color.ResumeLayout(false);
            ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pan_Color;
        private System.Windows.Forms.ProgressBar progressBar;
    }
}
