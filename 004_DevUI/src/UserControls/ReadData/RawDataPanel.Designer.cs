namespace DevUI.UserControls.ReadData
{
    partial class RawDataPanel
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
            components = new System.ComponentModel.Container();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            panel1 = new System.Windows.Forms.Panel();
            groupBox2 = new System.Windows.Forms.GroupBox();
            cb_Plain = new System.Windows.Forms.CheckBox();
            groupBox1 = new System.Windows.Forms.GroupBox();
            rb_Pages = new System.Windows.Forms.RadioButton();
            rb_Entries = new System.Windows.Forms.RadioButton();
            pan_Display = new System.Windows.Forms.Panel();
            virtualTabControl = new System.Windows.Forms.TabControl();
            tab_Table = new System.Windows.Forms.TabPage();
            dataTable = new DevUI.Controls.BindableDataGrid(components);
            tab_RTB = new System.Windows.Forms.TabPage();
            rtb_Plain = new System.Windows.Forms.RichTextBox();
            tableLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            pan_Display.SuspendLayout();
            virtualTabControl.SuspendLayout();
            tab_Table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataTable).BeginInit();
            tab_RTB.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(panel1, 0, 1);
            tableLayoutPanel1.Controls.Add(pan_Display, 0, 0);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(1212, 1564);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            panel1.Controls.Add(groupBox2);
            panel1.Controls.Add(groupBox1);
            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(0, 1494);
            panel1.Margin = new System.Windows.Forms.Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(1212, 70);
            panel1.TabIndex = 0;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(cb_Plain);
            groupBox2.Dock = System.Windows.Forms.DockStyle.Left;
            groupBox2.Location = new System.Drawing.Point(235, 0);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(263, 70);
            groupBox2.TabIndex = 4;
            groupBox2.TabStop = false;
            groupBox2.Text = "Formating";
            // 
            // cb_Plain
            // 
            cb_Plain.AutoSize = true;
            cb_Plain.Location = new System.Drawing.Point(29, 31);
            cb_Plain.Name = "cb_Plain";
            cb_Plain.Size = new System.Drawing.Size(110, 29);
            cb_Plain.TabIndex = 0;
            cb_Plain.Text = "Plain Text";
            cb_Plain.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(rb_Pages);
            groupBox1.Controls.Add(rb_Entries);
            groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
            groupBox1.Location = new System.Drawing.Point(0, 0);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(235, 70);
            groupBox1.TabIndex = 3;
            groupBox1.TabStop = false;
            groupBox1.Text = "Data Alignment";
            // 
            // rb_Pages
            // 
            rb_Pages.AutoSize = true;
            rb_Pages.Checked = true;
            rb_Pages.Location = new System.Drawing.Point(45, 31);
            rb_Pages.Name = "rb_Pages";
            rb_Pages.Size = new System.Drawing.Size(83, 29);
            rb_Pages.TabIndex = 2;
            rb_Pages.TabStop = true;
            rb_Pages.Text = "Pages";
            rb_Pages.UseVisualStyleBackColor = true;
            // 
            // rb_Entries
            // 
            rb_Entries.AutoSize = true;
            rb_Entries.Location = new System.Drawing.Point(144, 31);
            rb_Entries.Name = "rb_Entries";
            rb_Entries.Size = new System.Drawing.Size(89, 29);
            rb_Entries.TabIndex = 0;
            rb_Entries.Text = "Entries";
            rb_Entries.UseVisualStyleBackColor = true;
            // 
            // pan_Display
            // 
            pan_Display.Controls.Add(virtualTabControl);
            pan_Display.Dock = System.Windows.Forms.DockStyle.Fill;
            pan_Display.Location = new System.Drawing.Point(0, 0);
            pan_Display.Margin = new System.Windows.Forms.Padding(0);
            pan_Display.Name = "pan_Display";
            pan_Display.Size = new System.Drawing.Size(1212, 1494);
            pan_Display.TabIndex = 1;
            // 
            // virtualTabControl
            // 
            virtualTabControl.Controls.Add(tab_Table);
            virtualTabControl.Controls.Add(tab_RTB);
            virtualTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            virtualTabControl.Location = new System.Drawing.Point(0, 0);
            virtualTabControl.Margin = new System.Windows.Forms.Padding(0);
            virtualTabControl.Name = "virtualTabControl";
            virtualTabControl.SelectedIndex = 0;
            virtualTabControl.Size = new System.Drawing.Size(1212, 1494);
            virtualTabControl.TabIndex = 0;
            // 
            // tab_Table
            // 
            tab_Table.Controls.Add(dataTable);
            tab_Table.Location = new System.Drawing.Point(4, 34);
            tab_Table.Name = "tab_Table";
            tab_Table.Padding = new System.Windows.Forms.Padding(3);
            tab_Table.Size = new System.Drawing.Size(1204, 1456);
            tab_Table.TabIndex = 0;
            tab_Table.Text = "onTableData";
            tab_Table.UseVisualStyleBackColor = true;
            // 
            // dataTable
            // 
            dataTable.AllowUserToAddRows = false;
            dataTable.AllowUserToOrderColumns = true;
            dataTable.AllowUserToResizeRows = false;
            dataTable.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dataTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataTable.Dock = System.Windows.Forms.DockStyle.Fill;
            dataTable.Location = new System.Drawing.Point(3, 3);
            dataTable.MultiSelect = false;
            dataTable.Name = "dataTable";
            dataTable.ReadOnly = true;
            dataTable.RowHeadersVisible = false;
            dataTable.RowHeadersWidth = 62;
            dataTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dataTable.Size = new System.Drawing.Size(1198, 1450);
            dataTable.TabIndex = 0;
            dataTable.Text = "bindableDataGrid1";
            // 
            // tab_RTB
            // 
            tab_RTB.Controls.Add(rtb_Plain);
            tab_RTB.Location = new System.Drawing.Point(4, 34);
            tab_RTB.Name = "tab_RTB";
            tab_RTB.Padding = new System.Windows.Forms.Padding(3);
            tab_RTB.Size = new System.Drawing.Size(1204, 1456);
            tab_RTB.TabIndex = 1;
            tab_RTB.Text = "OnPlainText";
            tab_RTB.UseVisualStyleBackColor = true;
            // 
            // rtb_Plain
            // 
            rtb_Plain.Dock = System.Windows.Forms.DockStyle.Fill;
            rtb_Plain.Location = new System.Drawing.Point(3, 3);
            rtb_Plain.Margin = new System.Windows.Forms.Padding(0);
            rtb_Plain.Name = "rtb_Plain";
            rtb_Plain.ReadOnly = true;
            rtb_Plain.Size = new System.Drawing.Size(1198, 1450);
            rtb_Plain.TabIndex = 0;
            rtb_Plain.Text = "Hello";
            // 
            // RawDataPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Margin = new System.Windows.Forms.Padding(0);
            Name = "RawDataPanel";
            Size = new System.Drawing.Size(1212, 1564);
            tableLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            pan_Display.ResumeLayout(false);
            virtualTabControl.ResumeLayout(false);
            tab_Table.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dataTable).EndInit();
            tab_RTB.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private GUI_ControlTypes.TabControlVirtualizer tabControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pan_Display;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rb_Pages;
        private System.Windows.Forms.RadioButton rb_Entries;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cb_Plain;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TabControl virtualTabControl;
        private System.Windows.Forms.TabPage tab_Table;
        private Controls.BindableDataGrid dataTable;
        private System.Windows.Forms.TabPage tab_RTB;
        private System.Windows.Forms.RichTextBox rtb_Plain;
    }
}
