namespace DevUI.UserControls.ReadData
{
    partial class SerializedDataPanel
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
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pan_Display = new System.Windows.Forms.Panel();
            this.virtualTabControl = new System.Windows.Forms.TabControl();
            this.tab_Data = new System.Windows.Forms.TabPage();
            this.dataTableGrid = new DevUI.Controls.BindableDataGrid(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.pan_Display.SuspendLayout();
            this.virtualTabControl.SuspendLayout();
            this.tab_Data.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.pan_Display, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1415, 1353);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // pan_Display
            // 
            this.pan_Display.Controls.Add(this.virtualTabControl);
            this.pan_Display.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan_Display.Location = new System.Drawing.Point(0, 0);
            this.pan_Display.Margin = new System.Windows.Forms.Padding(0);
            this.pan_Display.Name = "pan_Display";
            this.pan_Display.Size = new System.Drawing.Size(1415, 1353);
            this.pan_Display.TabIndex = 0;
            // 
            // virtualTabControl
            // 
            this.virtualTabControl.Controls.Add(this.tab_Data);
            this.virtualTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.virtualTabControl.Location = new System.Drawing.Point(0, 0);
            this.virtualTabControl.Name = "virtualTabControl";
            this.virtualTabControl.SelectedIndex = 0;
            this.virtualTabControl.Size = new System.Drawing.Size(1415, 1353);
            this.virtualTabControl.TabIndex = 0;
            // 
            // tab_Data
            // 
            this.tab_Data.Controls.Add(this.dataTableGrid);
            this.tab_Data.Location = new System.Drawing.Point(4, 34);
            this.tab_Data.Name = "tab_Data";
            this.tab_Data.Size = new System.Drawing.Size(1407, 1315);
            this.tab_Data.TabIndex = 0;
            this.tab_Data.Text = "OnDataTable";
            // 
            // dataTableGrid
            // 
            this.dataTableGrid.AllowUserToAddRows = false;
            this.dataTableGrid.AllowUserToOrderColumns = true;
            this.dataTableGrid.AllowUserToResizeRows = false;
            this.dataTableGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataTableGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Single;
            this.dataTableGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataTableGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataTableGrid.Location = new System.Drawing.Point(0, 0);
            this.dataTableGrid.MultiSelect = false;
            this.dataTableGrid.Name = "dataTableGrid";
            this.dataTableGrid.ReadOnly = true;
            this.dataTableGrid.RowHeadersVisible = false;
            this.dataTableGrid.RowHeadersWidth = 62;
            this.dataTableGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataTableGrid.Size = new System.Drawing.Size(1407, 1315);
            this.dataTableGrid.TabIndex = 0;
            this.dataTableGrid.Text = "bindableDataGrid1";
            // 
            // SerializedDataPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SerializedDataPanel";
            this.Size = new System.Drawing.Size(1415, 1353);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pan_Display.ResumeLayout(false);
            this.virtualTabControl.ResumeLayout(false);
            this.tab_Data.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataTableGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevUI.GUI_ControlTypes.TabControlVirtualizer tabControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pan_Display;
        private System.Windows.Forms.TabControl virtualTabControl;
        private System.Windows.Forms.TabPage tab_Data;
        private DevUI.Controls.BindableDataGrid dataTableGrid;
    }
}
