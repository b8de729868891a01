namespace DevUI.UserControls.ReadData
{
    partial class DataDisplayPanel
    {
        private System.ComponentModel.IContainer components = null;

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
            layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            batchTreePanel = new DataBatchTreePanel();
            pan_DataView = new System.Windows.Forms.Panel();
            TabControl = new System.Windows.Forms.TabControl();
            tab_onSerializedData = new System.Windows.Forms.TabPage();
            serializedDataPanel = new SerializedDataDisplayPanel();
            tab_onRawData = new System.Windows.Forms.TabPage();
            rawDataPanel = new RawDataDisplayPanel();
            panel1 = new System.Windows.Forms.Panel();
            lab_info = new System.Windows.Forms.Label();
            layoutPanel.SuspendLayout();
            pan_DataView.SuspendLayout();
            TabControl.SuspendLayout();
            tab_onSerializedData.SuspendLayout();
            tab_onRawData.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // layoutPanel
            // 
            layoutPanel.ColumnCount = 2;
            layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 350F));
            layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 884F));
            layoutPanel.Controls.Add(batchTreePanel, 0, 1);
            layoutPanel.Controls.Add(pan_DataView, 1, 1);
            layoutPanel.Controls.Add(panel1, 0, 0);
            layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutPanel.Location = new System.Drawing.Point(0, 0);
            layoutPanel.Name = "layoutPanel";
            layoutPanel.RowCount = 2;
            layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            layoutPanel.Size = new System.Drawing.Size(1354, 1078);
            layoutPanel.TabIndex = 0;
            // 
            // batchTreePanel
            // 
            batchTreePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            batchTreePanel.Location = new System.Drawing.Point(3, 31);
            batchTreePanel.Name = "batchTreePanel";
            batchTreePanel.Size = new System.Drawing.Size(344, 1044);
            batchTreePanel.TabIndex = 1;
            // 
            // pan_DataView
            // 
            pan_DataView.Controls.Add(TabControl);
            pan_DataView.Dock = System.Windows.Forms.DockStyle.Fill;
            pan_DataView.Location = new System.Drawing.Point(353, 31);
            pan_DataView.Name = "pan_DataView";
            pan_DataView.Size = new System.Drawing.Size(998, 1044);
            pan_DataView.TabIndex = 2;
            // 
            // TabControl
            // 
            TabControl.Controls.Add(tab_onSerializedData);
            TabControl.Controls.Add(tab_onRawData);
            TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            TabControl.Location = new System.Drawing.Point(0, 0);
            TabControl.Name = "TabControl";
            TabControl.SelectedIndex = 0;
            TabControl.Size = new System.Drawing.Size(998, 1044);
            TabControl.TabIndex = 2;
            // 
            // tab_onSerializedData
            // 
            tab_onSerializedData.Controls.Add(serializedDataPanel);
            tab_onSerializedData.Location = new System.Drawing.Point(4, 34);
            tab_onSerializedData.Name = "tab_onSerializedData";
            tab_onSerializedData.Padding = new System.Windows.Forms.Padding(3);
            tab_onSerializedData.Size = new System.Drawing.Size(990, 1006);
            tab_onSerializedData.TabIndex = 0;
            tab_onSerializedData.Text = "Data";
            tab_onSerializedData.UseVisualStyleBackColor = true;
            // 
            // serializedDataPanel
            // 
            serializedDataPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            serializedDataPanel.Location = new System.Drawing.Point(3, 3);
            serializedDataPanel.Margin = new System.Windows.Forms.Padding(0);
            serializedDataPanel.Name = "serializedDataPanel";
            serializedDataPanel.Size = new System.Drawing.Size(984, 1000);
            serializedDataPanel.TabIndex = 0;
            // 
            // tab_onRawData
            // 
            tab_onRawData.Controls.Add(rawDataPanel);
            tab_onRawData.Location = new System.Drawing.Point(4, 34);
            tab_onRawData.Name = "tab_onRawData";
            tab_onRawData.Padding = new System.Windows.Forms.Padding(3);
            tab_onRawData.Size = new System.Drawing.Size(990, 968);
            tab_onRawData.TabIndex = 1;
            tab_onRawData.Text = "Bytes";
            tab_onRawData.UseVisualStyleBackColor = true;
            // 
            // rawDataPanel
            // 
            rawDataPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            rawDataPanel.Location = new System.Drawing.Point(3, 3);
            rawDataPanel.Margin = new System.Windows.Forms.Padding(0);
            rawDataPanel.Name = "rawDataPanel";
            rawDataPanel.Size = new System.Drawing.Size(984, 962);
            rawDataPanel.TabIndex = 0;
            // 
            // panel1
            // 
            layoutPanel.SetColumnSpan(panel1, 2);
            panel1.Controls.Add(lab_info);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Margin = new System.Windows.Forms.Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(1354, 28);
            panel1.TabIndex = 3;
            // 
            // lab_info
            // 
            lab_info.AutoSize = true;
            lab_info.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            lab_info.Location = new System.Drawing.Point(9, 6);
            lab_info.Name = "label1";
            lab_info.Size = new System.Drawing.Size(470, 18);
            lab_info.TabIndex = 0;
            lab_info.Text = "Displaying SOME Data, 127 Pages Total,  Source: CollarStick 10V";
            // 
            // DataDisplayPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(layoutPanel);
            Name = "DataDisplayPanel";
            Size = new System.Drawing.Size(1354, 1078);
            layoutPanel.ResumeLayout(false);
            pan_DataView.ResumeLayout(false);
            TabControl.ResumeLayout(false);
            tab_onSerializedData.ResumeLayout(false);
            tab_onRawData.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel layoutPanel;
        private DataBatchTreePanel batchTreePanel;
        private System.Windows.Forms.Panel pan_DataView;
        private System.Windows.Forms.TabControl TabControl;
        private System.Windows.Forms.TabPage tab_onSerializedData;
        private System.Windows.Forms.TabPage tab_onRawData;
        private RawDataDisplayPanel rawDataPanel;
        private SerializedDataDisplayPanel serializedDataPanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lab_info;
    }
}
