namespace DevUI.UserControls.ReadData
{
    partial class ReadDataPanel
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
            layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            pan_Available = new System.Windows.Forms.Panel();
            cb_availableData = new System.Windows.Forms.ComboBox();
            lab_Available = new System.Windows.Forms.Label();
            batchTreePanel = new DataBatchTreePanel();
            pan_DataView = new System.Windows.Forms.Panel();
            TabControl = new System.Windows.Forms.TabControl();
            tab_onSerializedData = new System.Windows.Forms.TabPage();
            serDataPanel = new SerializedDataPanel();
            tab_onRawData = new System.Windows.Forms.TabPage();
            rawDataPanel = new RawDataPanel();
            layoutPanel.SuspendLayout();
            pan_Available.SuspendLayout();
            pan_DataView.SuspendLayout();
            TabControl.SuspendLayout();
            tab_onSerializedData.SuspendLayout();
            tab_onRawData.SuspendLayout();
            SuspendLayout();
            // 
            // layoutPanel
            // 
            layoutPanel.ColumnCount = 2;
            layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 350F));
            layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 884F));
            layoutPanel.Controls.Add(pan_Available, 0, 0);
            layoutPanel.Controls.Add(batchTreePanel, 0, 1);
            layoutPanel.Controls.Add(pan_DataView, 1, 1);
            layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutPanel.Location = new System.Drawing.Point(0, 0);
            layoutPanel.Name = "layoutPanel";
            layoutPanel.RowCount = 2;
            layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.122449F));
            layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 93.87755F));
            layoutPanel.Size = new System.Drawing.Size(1354, 1078);
            layoutPanel.TabIndex = 0;
            // 
            // pan_Available
            // 
            layoutPanel.SetColumnSpan(pan_Available, 2);
            pan_Available.Controls.Add(cb_availableData);
            pan_Available.Controls.Add(lab_Available);
            pan_Available.Dock = System.Windows.Forms.DockStyle.Fill;
            pan_Available.Location = new System.Drawing.Point(3, 3);
            pan_Available.Name = "pan_Available";
            pan_Available.Size = new System.Drawing.Size(1348, 60);
            pan_Available.TabIndex = 0;
            // 
            // cb_availableData
            // 
            cb_availableData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cb_availableData.FormattingEnabled = true;
            cb_availableData.Location = new System.Drawing.Point(203, 13);
            cb_availableData.Name = "cb_availableData";
            cb_availableData.Size = new System.Drawing.Size(345, 33);
            cb_availableData.TabIndex = 1;
            // 
            // lab_Available
            // 
            lab_Available.AutoSize = true;
            lab_Available.Location = new System.Drawing.Point(15, 16);
            lab_Available.Name = "lab_Available";
            lab_Available.Size = new System.Drawing.Size(182, 25);
            lab_Available.TabIndex = 0;
            lab_Available.Text = "Available Device Data";
            // 
            // batchTreePanel
            // 
            batchTreePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            batchTreePanel.Location = new System.Drawing.Point(3, 69);
            batchTreePanel.Name = "batchTreePanel";
            batchTreePanel.Size = new System.Drawing.Size(344, 1006);
            batchTreePanel.TabIndex = 1;
            // 
            // pan_DataView
            // 
            pan_DataView.Controls.Add(TabControl);
            pan_DataView.Dock = System.Windows.Forms.DockStyle.Fill;
            pan_DataView.Location = new System.Drawing.Point(353, 69);
            pan_DataView.Name = "pan_DataView";
            pan_DataView.Size = new System.Drawing.Size(998, 1006);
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
            TabControl.Size = new System.Drawing.Size(998, 1006);
            TabControl.TabIndex = 2;
            // 
            // tab_onSerializedData
            // 
            tab_onSerializedData.Controls.Add(serDataPanel);
            tab_onSerializedData.Location = new System.Drawing.Point(4, 34);
            tab_onSerializedData.Name = "tab_onSerializedData";
            tab_onSerializedData.Padding = new System.Windows.Forms.Padding(3);
            tab_onSerializedData.Size = new System.Drawing.Size(990, 968);
            tab_onSerializedData.TabIndex = 0;
            tab_onSerializedData.Text = "Data";
            tab_onSerializedData.UseVisualStyleBackColor = true;
            // 
            // serDataPanel
            // 
            serDataPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            serDataPanel.Location = new System.Drawing.Point(3, 3);
            serDataPanel.Margin = new System.Windows.Forms.Padding(0);
            serDataPanel.Name = "serDataPanel";
            serDataPanel.Size = new System.Drawing.Size(984, 962);
            serDataPanel.TabIndex = 0;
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
            // ReadDataPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(layoutPanel);
            Name = "ReadDataPanel";
            Size = new System.Drawing.Size(1354, 1078);
            layoutPanel.ResumeLayout(false);
            pan_Available.ResumeLayout(false);
            pan_Available.PerformLayout();
            pan_DataView.ResumeLayout(false);
            TabControl.ResumeLayout(false);
            tab_onSerializedData.ResumeLayout(false);
            tab_onRawData.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel layoutPanel;
        private System.Windows.Forms.Panel pan_Available;
        private System.Windows.Forms.Label lab_Available;
        private DataBatchTreePanel batchTreePanel;
        private System.Windows.Forms.Panel pan_DataView;
        private System.Windows.Forms.TabControl TabControl;
        private System.Windows.Forms.TabPage tab_onSerializedData;
        private System.Windows.Forms.TabPage tab_onRawData;
        private RawDataPanel rawDataPanel;
        private SerializedDataPanel serDataPanel;

        public IBatchTreePanel BatchTreePanel => batchTreePanel;
        public IRawDataPanel ViewRawData => rawDataPanel;
        public ISerializedDataPanel ViewSerializedData => serDataPanel;
        private System.Windows.Forms.ComboBox cb_availableData;

        public DevUI.WinForms.IComboBox AvailableDataSelect { get; }
    }
}
