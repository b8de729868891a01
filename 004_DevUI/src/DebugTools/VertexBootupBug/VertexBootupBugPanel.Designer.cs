namespace DevUI.DebugTools.VertexBootupBug
{
    partial class VertexBootupBugPanel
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
            tableLayoutPanel1 = new TableLayoutPanel();
            scrollingRichTextBox1 = new DevUI.WinForms.ScrollingRichTextBox();
            panel1 = new Panel();
            lab_Connected = new Label();
            btn_telemetry = new Button();
            btn_GPS = new Button();
            btn_Identify = new Button();
            tableLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(scrollingRichTextBox1, 0, 1);
            tableLayoutPanel1.Controls.Add(panel1, 0, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new System.Drawing.Size(1089, 815);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // scrollingRichTextBox1
            // 
            scrollingRichTextBox1.Dock = DockStyle.Fill;
            scrollingRichTextBox1.Location = new System.Drawing.Point(3, 159);
            scrollingRichTextBox1.Name = "scrollingRichTextBox1";
            scrollingRichTextBox1.Size = new System.Drawing.Size(1083, 653);
            scrollingRichTextBox1.TabIndex = 0;
            scrollingRichTextBox1.Text = "";
            // 
            // panel1
            // 
            panel1.Controls.Add(btn_Identify);
            panel1.Controls.Add(btn_GPS);
            panel1.Controls.Add(btn_telemetry);
            panel1.Controls.Add(lab_Connected);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new System.Drawing.Point(3, 3);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(1083, 150);
            panel1.TabIndex = 1;
            // 
            // lab_Connected
            // 
            lab_Connected.AutoSize = true;
            lab_Connected.Font = new System.Drawing.Font("Segoe UI Semibold", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            lab_Connected.Location = new System.Drawing.Point(36, 23);
            lab_Connected.Name = "lab_Connected";
            lab_Connected.Size = new System.Drawing.Size(70, 30);
            lab_Connected.TabIndex = 0;
            lab_Connected.Text = "label1";
            // 
            // btn_telemetry
            // 
            btn_telemetry.Location = new System.Drawing.Point(28, 71);
            btn_telemetry.Name = "btn_telemetry";
            btn_telemetry.Size = new System.Drawing.Size(254, 56);
            btn_telemetry.TabIndex = 1;
            btn_telemetry.Text = "Read Telemetry";
            btn_telemetry.UseVisualStyleBackColor = true;
            // 
            // btn_GPS
            // 
            btn_GPS.Location = new System.Drawing.Point(621, 71);
            btn_GPS.Name = "btn_GPS";
            btn_GPS.Size = new System.Drawing.Size(251, 56);
            btn_GPS.TabIndex = 2;
            btn_GPS.Text = "Read GPS Data";
            btn_GPS.UseVisualStyleBackColor = true;
            // 
            // btn_Identify
            // 
            btn_Identify.Location = new System.Drawing.Point(331, 71);
            btn_Identify.Name = "btn_Identify";
            btn_Identify.Size = new System.Drawing.Size(251, 56);
            btn_Identify.TabIndex = 3;
            btn_Identify.Text = "Identify";
            btn_Identify.UseVisualStyleBackColor = true;
            // 
            // VertexBootupBugPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Name = "VertexBootupBugPanel";
            Size = new System.Drawing.Size(1089, 815);
            tableLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private TableLayoutPanel tableLayoutPanel1;
        private DevUI.WinForms.ScrollingRichTextBox scrollingRichTextBox1;
        private Panel panel1;
        private Button btn_Identify;
        private Button btn_GPS;
        private Button btn_telemetry;
        private Label lab_Connected;
    }
}
