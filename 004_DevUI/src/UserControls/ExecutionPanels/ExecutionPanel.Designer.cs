namespace DevUI.UserControls.ExecutionPanels
{
    partial class ExecutionPanel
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
            pan_Boarder = new System.Windows.Forms.Panel();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            pan_ProgressBar = new System.Windows.Forms.Panel();
            progressBar1 = new System.Windows.Forms.ProgressBar();
            pan_Step = new System.Windows.Forms.Panel();
            lab_Title = new System.Windows.Forms.Label();
            pan_info = new System.Windows.Forms.Panel();
            lab_Info = new System.Windows.Forms.Label();
            pan_Button = new System.Windows.Forms.Panel();
            btn_Action = new System.Windows.Forms.Button();
            pan_image = new System.Windows.Forms.Panel();
            pan_Boarder.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            pan_ProgressBar.SuspendLayout();
            pan_Step.SuspendLayout();
            pan_info.SuspendLayout();
            pan_Button.SuspendLayout();
            SuspendLayout();
            // 
            // pan_Boarder
            // 
            pan_Boarder.Controls.Add(tableLayoutPanel1);
            pan_Boarder.Dock = System.Windows.Forms.DockStyle.Fill;
            pan_Boarder.Location = new System.Drawing.Point(0, 0);
            pan_Boarder.Margin = new System.Windows.Forms.Padding(2);
            pan_Boarder.Name = "pan_Boarder";
            pan_Boarder.Size = new System.Drawing.Size(648, 61);
            pan_Boarder.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.Controls.Add(pan_ProgressBar, 1, 0);
            tableLayoutPanel1.Controls.Add(pan_Step, 1, 1);
            tableLayoutPanel1.Controls.Add(pan_info, 1, 2);
            tableLayoutPanel1.Controls.Add(pan_Button, 2, 1);
            tableLayoutPanel1.Controls.Add(pan_image, 0, 1);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            tableLayoutPanel1.Size = new System.Drawing.Size(648, 61);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // pan_ProgressBar
            // 
            tableLayoutPanel1.SetColumnSpan(pan_ProgressBar, 2);
            pan_ProgressBar.Controls.Add(progressBar1);
            pan_ProgressBar.Dock = System.Windows.Forms.DockStyle.Top;
            pan_ProgressBar.Location = new System.Drawing.Point(51, 0);
            pan_ProgressBar.Margin = new System.Windows.Forms.Padding(0);
            pan_ProgressBar.Name = "pan_ProgressBar";
            pan_ProgressBar.Size = new System.Drawing.Size(597, 8);
            pan_ProgressBar.TabIndex = 1;
            // 
            // progressBar1
            // 
            progressBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            progressBar1.Location = new System.Drawing.Point(0, 0);
            progressBar1.Margin = new System.Windows.Forms.Padding(2);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new System.Drawing.Size(597, 8);
            progressBar1.TabIndex = 0;
            // 
            // pan_Step
            // 
            pan_Step.Controls.Add(lab_Title);
            pan_Step.Dock = System.Windows.Forms.DockStyle.Fill;
            pan_Step.Location = new System.Drawing.Point(51, 8);
            pan_Step.Margin = new System.Windows.Forms.Padding(0);
            pan_Step.Name = "pan_Step";
            pan_Step.Size = new System.Drawing.Size(481, 35);
            pan_Step.TabIndex = 2;
            // 
            // lab_Title
            // 
            lab_Title.AutoSize = true;
            lab_Title.Dock = System.Windows.Forms.DockStyle.Fill;
            lab_Title.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            lab_Title.Location = new System.Drawing.Point(0, 0);
            lab_Title.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lab_Title.Name = "lab_Title";
            lab_Title.Size = new System.Drawing.Size(196, 19);
            lab_Title.TabIndex = 0;
            lab_Title.Text = "1. Do something with ID 5554";
            // 
            // pan_info
            // 
            pan_info.Controls.Add(lab_Info);
            pan_info.Dock = System.Windows.Forms.DockStyle.Fill;
            pan_info.Location = new System.Drawing.Point(51, 43);
            pan_info.Margin = new System.Windows.Forms.Padding(0);
            pan_info.Name = "pan_info";
            pan_info.Size = new System.Drawing.Size(481, 18);
            pan_info.TabIndex = 3;
            // 
            // lab_Info
            // 
            lab_Info.AutoSize = true;
            lab_Info.Dock = System.Windows.Forms.DockStyle.Fill;
            lab_Info.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point);
            lab_Info.Location = new System.Drawing.Point(0, 0);
            lab_Info.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lab_Info.Name = "lab_Info";
            lab_Info.Size = new System.Drawing.Size(123, 15);
            lab_Info.TabIndex = 1;
            lab_Info.Text = "Please Attach Magnet";
            // 
            // pan_Button
            // 
            pan_Button.Controls.Add(btn_Action);
            pan_Button.Dock = System.Windows.Forms.DockStyle.Right;
            pan_Button.Location = new System.Drawing.Point(532, 8);
            pan_Button.Margin = new System.Windows.Forms.Padding(0);
            pan_Button.Name = "pan_Button";
            tableLayoutPanel1.SetRowSpan(pan_Button, 2);
            pan_Button.Size = new System.Drawing.Size(116, 53);
            pan_Button.TabIndex = 4;
            // 
            // btn_Action
            // 
            btn_Action.Location = new System.Drawing.Point(2, 7);
            btn_Action.Margin = new System.Windows.Forms.Padding(2);
            btn_Action.Name = "btn_Action";
            btn_Action.Size = new System.Drawing.Size(113, 20);
            btn_Action.TabIndex = 0;
            btn_Action.Text = "Search Device";
            btn_Action.UseVisualStyleBackColor = true;
            // 
            // pan_image
            // 
            pan_image.Dock = System.Windows.Forms.DockStyle.Left;
            pan_image.Location = new System.Drawing.Point(2, 10);
            pan_image.Margin = new System.Windows.Forms.Padding(2);
            pan_image.Name = "pan_image";
            tableLayoutPanel1.SetRowSpan(pan_image, 2);
            pan_image.Size = new System.Drawing.Size(47, 49);
            pan_image.TabIndex = 0;
            // 
            // ExecutionPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(pan_Boarder);
            Margin = new System.Windows.Forms.Padding(2);
            Name = "ExecutionPanel";
            Size = new System.Drawing.Size(648, 61);
            pan_Boarder.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            pan_ProgressBar.ResumeLayout(false);
            pan_Step.ResumeLayout(false);
            pan_Step.PerformLayout();
            pan_info.ResumeLayout(false);
            pan_info.PerformLayout();
            pan_Button.ResumeLayout(false);
            ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pan_Boarder;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pan_ProgressBar;
        private System.Windows.Forms.Panel pan_Step;
        private System.Windows.Forms.Panel pan_info;
        private System.Windows.Forms.Panel pan_Button;
        private System.Windows.Forms.Panel pan_image;
        private System.Windows.Forms.Button btn_Action;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lab_Title;
        private System.Windows.Forms.Label lab_Info;
    }
}
