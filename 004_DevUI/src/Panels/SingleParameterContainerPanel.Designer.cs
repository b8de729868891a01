namespace DevUI.Panels
{
    partial class SingleParameterContainerPanel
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ll_close = new System.Windows.Forms.LinkLabel();
            this.lab_title = new System.Windows.Forms.Label();
            this.pan_EditControl = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lab_Pname = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pan_EditControl.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(372, 64);
            this.panel1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pan_EditControl, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(372, 64);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel2, 2);
            this.panel2.Controls.Add(this.ll_close);
            this.panel2.Controls.Add(this.lab_title);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(372, 20);
            this.panel2.TabIndex = 0;
            // 
            // ll_close
            // 
            this.ll_close.AutoSize = true;
            this.ll_close.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.ll_close.LinkColor = System.Drawing.Color.Black;
            this.ll_close.Location = new System.Drawing.Point(347, -5);
            this.ll_close.Name = "ll_close";
            this.ll_close.Size = new System.Drawing.Size(33, 25);
            this.ll_close.TabIndex = 1;
            this.ll_close.TabStop = true;
            this.ll_close.Text = "[x]";
            this.ll_close.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lab_title
            // 
            this.lab_title.AutoSize = true;
            this.lab_title.Font = new System.Drawing.Font("Tahoma", 6F);
            this.lab_title.Location = new System.Drawing.Point(3, 4);
            this.lab_title.Name = "lab_title";
            this.lab_title.Size = new System.Drawing.Size(152, 14);
            this.lab_title.TabIndex = 0;
            this.lab_title.Text = "SOME SUBSYSTEM (0x14)";
            // 
            // pan_EditControl
            // 
            this.pan_EditControl.Controls.Add(this.textBox1);
            this.pan_EditControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan_EditControl.Location = new System.Drawing.Point(203, 25);
            this.pan_EditControl.Margin = new System.Windows.Forms.Padding(5);
            this.pan_EditControl.Name = "pan_EditControl";
            this.pan_EditControl.Size = new System.Drawing.Size(164, 34);
            this.pan_EditControl.TabIndex = 1;
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(164, 31);
            this.textBox1.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lab_Pname);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(3, 23);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(192, 38);
            this.panel4.TabIndex = 2;
            // 
            // lab_Pname
            // 
            this.lab_Pname.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lab_Pname.AutoSize = true;
            this.lab_Pname.Font = new System.Drawing.Font("Segoe UI Semibold", 8.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.lab_Pname.Location = new System.Drawing.Point(5, 5);
            this.lab_Pname.Name = "lab_Pname";
            this.lab_Pname.Size = new System.Drawing.Size(215, 23);
            this.lab_Pname.TabIndex = 0;
            this.lab_Pname.Text = "Example Device Parameter";
            // 
            // SingleParameterContainerPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panel1);
            this.Name = "SingleParameterContainerPanel";
            this.Size = new System.Drawing.Size(372, 64);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pan_EditControl.ResumeLayout(false);
            this.pan_EditControl.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel pan_EditControl;
        private System.Windows.Forms.Label lab_title;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lab_Pname;
        private System.Windows.Forms.LinkLabel ll_close;
    }
}
