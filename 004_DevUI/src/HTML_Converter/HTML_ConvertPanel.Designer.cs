namespace DevUI.HTML_Converter {
    partial class HTML_ConvertPanel {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.tableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.pan_Source = new System.Windows.Forms.Panel();
            this.cb_PreConvert = new System.Windows.Forms.CheckBox();
            this.cb_AutoConvert = new System.Windows.Forms.CheckBox();
            this.btn_convert = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rb_TempFolder = new System.Windows.Forms.RadioButton();
            this.rb_Temp = new System.Windows.Forms.RadioButton();
            this.link_folder = new System.Windows.Forms.LinkLabel();
            this.tb_Monate = new System.Windows.Forms.TextBox();
            this.lab_Datum = new System.Windows.Forms.Label();
            this.tb_Suchfeld = new System.Windows.Forms.TextBox();
            this.lab_Suche = new System.Windows.Forms.Label();
            this.bindableDataGrid = new DevUI.Controls.BindableDataGrid(this.components);
            this.pan_PrBar = new System.Windows.Forms.Panel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.tableLayout.SuspendLayout();
            this.pan_Source.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindableDataGrid)).BeginInit();
            this.pan_PrBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayout
            // 
            this.tableLayout.ColumnCount = 1;
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout.Controls.Add(this.pan_Source, 0, 1);
            this.tableLayout.Controls.Add(this.bindableDataGrid, 0, 2);
            this.tableLayout.Controls.Add(this.pan_PrBar, 0, 0);
            this.tableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout.Location = new System.Drawing.Point(0, 0);
            this.tableLayout.Name = "tableLayout";
            this.tableLayout.RowCount = 3;
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 115F));
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout.Size = new System.Drawing.Size(1164, 612);
            this.tableLayout.TabIndex = 0;
            // 
            // pan_Source
            // 
            this.pan_Source.Controls.Add(this.cb_PreConvert);
            this.pan_Source.Controls.Add(this.cb_AutoConvert);
            this.pan_Source.Controls.Add(this.btn_convert);
            this.pan_Source.Controls.Add(this.groupBox1);
            this.pan_Source.Controls.Add(this.tb_Monate);
            this.pan_Source.Controls.Add(this.lab_Datum);
            this.pan_Source.Controls.Add(this.tb_Suchfeld);
            this.pan_Source.Controls.Add(this.lab_Suche);
            this.pan_Source.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan_Source.Location = new System.Drawing.Point(0, 20);
            this.pan_Source.Margin = new System.Windows.Forms.Padding(0);
            this.pan_Source.Name = "pan_Source";
            this.pan_Source.Size = new System.Drawing.Size(1164, 115);
            this.pan_Source.TabIndex = 0;
            // 
            // cb_PreConvert
            // 
            this.cb_PreConvert.AutoSize = true;
            this.cb_PreConvert.Location = new System.Drawing.Point(657, 27);
            this.cb_PreConvert.Name = "cb_PreConvert";
            this.cb_PreConvert.Size = new System.Drawing.Size(163, 29);
            this.cb_PreConvert.TabIndex = 9;
            this.cb_PreConvert.Text = "Vorkonvertieren";
            this.cb_PreConvert.UseVisualStyleBackColor = true;
            // 
            // cb_AutoConvert
            // 
            this.cb_AutoConvert.AutoSize = true;
            this.cb_AutoConvert.Location = new System.Drawing.Point(469, 26);
            this.cb_AutoConvert.Name = "cb_AutoConvert";
            this.cb_AutoConvert.Size = new System.Drawing.Size(183, 29);
            this.cb_AutoConvert.TabIndex = 8;
            this.cb_AutoConvert.Text = "Auto-Konvertieren";
            this.cb_AutoConvert.UseVisualStyleBackColor = true;
            // 
            // btn_convert
            // 
            this.btn_convert.Location = new System.Drawing.Point(467, 61);
            this.btn_convert.Name = "btn_convert";
            this.btn_convert.Size = new System.Drawing.Size(353, 34);
            this.btn_convert.TabIndex = 7;
            this.btn_convert.Text = "Konvertieren";
            this.btn_convert.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rb_TempFolder);
            this.groupBox1.Controls.Add(this.rb_Temp);
            this.groupBox1.Controls.Add(this.link_folder);
            this.groupBox1.Location = new System.Drawing.Point(782, 19);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(64, 86);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Zielverzeichniss";
            this.groupBox1.Visible = false;
            // 
            // rb_TempFolder
            // 
            this.rb_TempFolder.AutoSize = true;
            this.rb_TempFolder.Checked = true;
            this.rb_TempFolder.Location = new System.Drawing.Point(20, 53);
            this.rb_TempFolder.Name = "rb_TempFolder";
            this.rb_TempFolder.Size = new System.Drawing.Size(172, 29);
            this.rb_TempFolder.TabIndex = 6;
            this.rb_TempFolder.TabStop = true;
            this.rb_TempFolder.Text = "  Zwischenordner";
            this.rb_TempFolder.UseVisualStyleBackColor = true;
            // 
            // rb_Temp
            // 
            this.rb_Temp.AutoSize = true;
            this.rb_Temp.Location = new System.Drawing.Point(19, 28);
            this.rb_Temp.Name = "rb_Temp";
            this.rb_Temp.Size = new System.Drawing.Size(21, 20);
            this.rb_Temp.TabIndex = 5;
            this.rb_Temp.TabStop = true;
            this.rb_Temp.UseVisualStyleBackColor = true;
            // 
            // link_folder
            // 
            this.link_folder.AutoSize = true;
            this.link_folder.Location = new System.Drawing.Point(53, 26);
            this.link_folder.Name = "link_folder";
            this.link_folder.Size = new System.Drawing.Size(79, 25);
            this.link_folder.TabIndex = 1;
            this.link_folder.TabStop = true;
            this.link_folder.Text = "Desktop";
            // 
            // tb_Monate
            // 
            this.tb_Monate.Location = new System.Drawing.Point(98, 64);
            this.tb_Monate.Name = "tb_Monate";
            this.tb_Monate.Size = new System.Drawing.Size(338, 31);
            this.tb_Monate.TabIndex = 3;
            // 
            // lab_Datum
            // 
            this.lab_Datum.AutoSize = true;
            this.lab_Datum.Location = new System.Drawing.Point(16, 66);
            this.lab_Datum.Name = "lab_Datum";
            this.lab_Datum.Size = new System.Drawing.Size(73, 25);
            this.lab_Datum.TabIndex = 4;
            this.lab_Datum.Text = "Monate";
            // 
            // tb_Suchfeld
            // 
            this.tb_Suchfeld.Location = new System.Drawing.Point(98, 19);
            this.tb_Suchfeld.Name = "tb_Suchfeld";
            this.tb_Suchfeld.Size = new System.Drawing.Size(338, 31);
            this.tb_Suchfeld.TabIndex = 3;
            // 
            // lab_Suche
            // 
            this.lab_Suche.AutoSize = true;
            this.lab_Suche.Location = new System.Drawing.Point(19, 23);
            this.lab_Suche.Name = "lab_Suche";
            this.lab_Suche.Size = new System.Drawing.Size(59, 25);
            this.lab_Suche.TabIndex = 2;
            this.lab_Suche.Text = "Suche";
            // 
            // bindableDataGrid
            // 
            this.bindableDataGrid.AllowUserToAddRows = false;
            this.bindableDataGrid.AllowUserToOrderColumns = true;
            this.bindableDataGrid.AllowUserToResizeRows = false;
            this.bindableDataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.bindableDataGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.bindableDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.bindableDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bindableDataGrid.Location = new System.Drawing.Point(3, 138);
            this.bindableDataGrid.MultiSelect = false;
            this.bindableDataGrid.Name = "bindableDataGrid";
            this.bindableDataGrid.ReadOnly = true;
            this.bindableDataGrid.RowHeadersVisible = false;
            this.bindableDataGrid.RowHeadersWidth = 62;
            this.bindableDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.bindableDataGrid.Size = new System.Drawing.Size(1158, 471);
            this.bindableDataGrid.TabIndex = 1;
            this.bindableDataGrid.Text = "bindableDataGrid1";
            // 
            // pan_PrBar
            // 
            this.pan_PrBar.Controls.Add(this.progressBar1);
            this.pan_PrBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pan_PrBar.Location = new System.Drawing.Point(3, 3);
            this.pan_PrBar.Name = "pan_PrBar";
            this.pan_PrBar.Size = new System.Drawing.Size(1158, 14);
            this.pan_PrBar.TabIndex = 2;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBar1.Location = new System.Drawing.Point(0, 0);
            this.progressBar1.MarqueeAnimationSpeed = 30;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(1158, 14);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 0;
            // 
            // HTML_ConvertPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayout);
            this.Name = "HTML_ConvertPanel";
            this.Size = new System.Drawing.Size(1164, 612);
            this.tableLayout.ResumeLayout(false);
            this.pan_Source.ResumeLayout(false);
            this.pan_Source.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindableDataGrid)).EndInit();
            this.pan_PrBar.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayout;
        private System.Windows.Forms.Panel pan_Source;
        private System.Windows.Forms.LinkLabel link_folder;
        private DevUI.Controls.BindableDataGrid bindableDataGrid;
        private System.Windows.Forms.TextBox tb_Suchfeld;
        private System.Windows.Forms.Label lab_Suche;
        private System.Windows.Forms.Label lab_Datum;
        private System.Windows.Forms.TextBox tb_Monate;
        private System.Windows.Forms.CheckBox cb_AutoConvert;
        private System.Windows.Forms.Button btn_convert;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rb_TempFolder;
        private System.Windows.Forms.RadioButton rb_Temp;
        private System.Windows.Forms.Panel pan_PrBar;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.CheckBox cb_PreConvert;
    }
}
