namespace RTA.Panels
{
    partial class TerminalPanel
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
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pan_tab = new System.Windows.Forms.Panel();
            this.tabControl1 = new Manina.Windows.Forms.TabControl();
            this.tab_config = new Manina.Windows.Forms.Tab();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.pan_title = new System.Windows.Forms.Panel();
            this.lab_Title = new System.Windows.Forms.Label();
            this.pan_time = new System.Windows.Forms.Panel();
            this.btn_writeTime = new System.Windows.Forms.Button();
            this.lab_title1 = new System.Windows.Forms.Label();
            this.lab_tilte2 = new System.Windows.Forms.Label();
            this.lab_time = new System.Windows.Forms.Label();
            this.pan_config = new System.Windows.Forms.Panel();
            this.treeViewConfig = new DevUI.Controls.BindableTreeView(this.components);
            this.tab_infoFile = new Manina.Windows.Forms.Tab();
            this.infoFilePanel = new ReleaseTransmitterApp.UseCases.InfoFilePanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.pan_tab.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tab_config.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.pan_title.SuspendLayout();
            this.pan_time.SuspendLayout();
            this.pan_config.SuspendLayout();
            this.tab_infoFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.pan_tab, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(839, 778);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // pan_tab
            // 
            this.pan_tab.Controls.Add(this.tabControl1);
            this.pan_tab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan_tab.Location = new System.Drawing.Point(0, 0);
            this.pan_tab.Margin = new System.Windows.Forms.Padding(0);
            this.pan_tab.Name = "pan_tab";
            this.pan_tab.Size = new System.Drawing.Size(839, 778);
            this.pan_tab.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tab_config);
            this.tabControl1.Controls.Add(this.tab_infoFile);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(839, 778);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TabPadding = new System.Windows.Forms.Padding(15, 4, 15, 4);
            this.tabControl1.Tabs.Add(this.tab_config);
            this.tabControl1.Tabs.Add(this.tab_infoFile);
            // 
            // tab_config
            // 
            this.tab_config.Controls.Add(this.panel1);
            this.tab_config.Location = new System.Drawing.Point(1, 33);
            this.tab_config.Name = "tab_config";
            this.tab_config.Size = new System.Drawing.Size(837, 744);
            this.tab_config.Text = "Configuration";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(837, 744);
            this.panel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.pan_title, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.pan_time, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.pan_config, 0, 3);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(837, 744);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // pan_title
            // 
            this.pan_title.BackColor = System.Drawing.SystemColors.Window;
            this.pan_title.Controls.Add(this.lab_Title);
            this.pan_title.Dock = System.Windows.Forms.DockStyle.Top;
            this.pan_title.Location = new System.Drawing.Point(4, 5);
            this.pan_title.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pan_title.Name = "pan_title";
            this.pan_title.Size = new System.Drawing.Size(829, 10);
            this.pan_title.TabIndex = 5;
            // 
            // lab_Title
            // 
            this.lab_Title.AutoSize = true;
            this.lab_Title.Font = new System.Drawing.Font("Segoe UI Semibold", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.lab_Title.Location = new System.Drawing.Point(2, 8);
            this.lab_Title.Name = "lab_Title";
            this.lab_Title.Size = new System.Drawing.Size(414, 30);
            this.lab_Title.TabIndex = 13;
            this.lab_Title.Text = "Realease Transmitter 3941 Configuration";
            // 
            // pan_time
            // 
            this.pan_time.Controls.Add(this.btn_writeTime);
            this.pan_time.Controls.Add(this.lab_title1);
            this.pan_time.Controls.Add(this.lab_tilte2);
            this.pan_time.Controls.Add(this.lab_time);
            this.pan_time.Dock = System.Windows.Forms.DockStyle.Top;
            this.pan_time.Location = new System.Drawing.Point(3, 23);
            this.pan_time.Name = "pan_time";
            this.pan_time.Size = new System.Drawing.Size(831, 135);
            this.pan_time.TabIndex = 3;
            // 
            // btn_writeTime
            // 
            this.btn_writeTime.Location = new System.Drawing.Point(566, 37);
            this.btn_writeTime.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btn_writeTime.Name = "btn_writeTime";
            this.btn_writeTime.Size = new System.Drawing.Size(238, 46);
            this.btn_writeTime.TabIndex = 26;
            this.btn_writeTime.Text = "Set To PC Time (UTC)";
            this.btn_writeTime.UseVisualStyleBackColor = true;
            // 
            // lab_title1
            // 
            this.lab_title1.AutoSize = true;
            this.lab_title1.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.lab_title1.Location = new System.Drawing.Point(4, 102);
            this.lab_title1.Name = "lab_title1";
            this.lab_title1.Size = new System.Drawing.Size(170, 28);
            this.lab_title1.TabIndex = 20;
            this.lab_title1.Text = "Device Parameter";
            // 
            // lab_tilte2
            // 
            this.lab_tilte2.AutoSize = true;
            this.lab_tilte2.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.lab_tilte2.Location = new System.Drawing.Point(4, 5);
            this.lab_tilte2.Name = "lab_tilte2";
            this.lab_tilte2.Size = new System.Drawing.Size(123, 28);
            this.lab_tilte2.TabIndex = 17;
            this.lab_tilte2.Text = "Device Time";
            // 
            // lab_time
            // 
            this.lab_time.AutoSize = true;
            this.lab_time.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lab_time.ForeColor = System.Drawing.SystemColors.MenuText;
            this.lab_time.Location = new System.Drawing.Point(40, 53);
            this.lab_time.Name = "lab_time";
            this.lab_time.Size = new System.Drawing.Size(181, 23);
            this.lab_time.TabIndex = 18;
            this.lab_time.Text = "<<< Time UTC >>>";
            // 
            // pan_config
            // 
            this.pan_config.Controls.Add(this.treeViewConfig);
            this.pan_config.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan_config.Location = new System.Drawing.Point(3, 164);
            this.pan_config.Name = "pan_config";
            this.pan_config.Padding = new System.Windows.Forms.Padding(10);
            this.pan_config.Size = new System.Drawing.Size(831, 577);
            this.pan_config.TabIndex = 4;
            // 
            // treeViewConfig
            // 
            this.treeViewConfig.AutoRowHeight = true;
            this.treeViewConfig.BackColor = System.Drawing.SystemColors.Window;
            this.treeViewConfig.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewConfig.DefaultToolTipProvider = null;
            this.treeViewConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewConfig.DragDropMarkColor = System.Drawing.Color.Black;
            this.treeViewConfig.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.treeViewConfig.FullRowSelect = true;
            this.treeViewConfig.GridLineStyle = Aga.Controls.Tree.GridLineStyle.Horizontal;
            this.treeViewConfig.HeaderHeight = 0;
            this.treeViewConfig.HideSelection = true;
            this.treeViewConfig.LineColor = System.Drawing.SystemColors.ControlDark;
            this.treeViewConfig.Location = new System.Drawing.Point(10, 10);
            this.treeViewConfig.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.treeViewConfig.MinimumSize = new System.Drawing.Size(0, 20);
            this.treeViewConfig.Model = null;
            this.treeViewConfig.Name = "treeViewConfig";
            this.treeViewConfig.SelectedNode = null;
            this.treeViewConfig.Size = new System.Drawing.Size(811, 557);
            this.treeViewConfig.TabIndex = 2;
            this.treeViewConfig.Text = "bindableTreeView1";
            this.treeViewConfig.UseColumns = true;
            // 
            // tab_infoFile
            // 
            this.tab_infoFile.Controls.Add(this.infoFilePanel);
            this.tab_infoFile.Location = new System.Drawing.Point(1, 33);
            this.tab_infoFile.Name = "tab_infoFile";
            this.tab_infoFile.Size = new System.Drawing.Size(837, 744);
            this.tab_infoFile.Text = "Info File";
            // 
            // infoFilePanel
            // 
            this.infoFilePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoFilePanel.Location = new System.Drawing.Point(0, 0);
            this.infoFilePanel.Name = "infoFilePanel";
            this.infoFilePanel.Size = new System.Drawing.Size(837, 744);
            this.infoFilePanel.TabIndex = 0;
            // 
            // TerminalPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "TerminalPanel";
            this.Size = new System.Drawing.Size(839, 778);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pan_tab.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tab_config.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.pan_title.ResumeLayout(false);
            this.pan_title.PerformLayout();
            this.pan_time.ResumeLayout(false);
            this.pan_time.PerformLayout();
            this.pan_config.ResumeLayout(false);
            this.tab_infoFile.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pan_tab;
        private Manina.Windows.Forms.TabControl tabControl1;
        private Manina.Windows.Forms.Tab tab_config;
        private Manina.Windows.Forms.Tab tab_infoFile;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel pan_time;
        private System.Windows.Forms.Button btn_writeTime;
        private System.Windows.Forms.Label lab_title1;
        private System.Windows.Forms.Label lab_tilte2;
        private System.Windows.Forms.Label lab_time;
        private System.Windows.Forms.Panel pan_config;
        private DevUI.Controls.BindableTreeView treeViewConfig;
        private System.Windows.Forms.Panel pan_title;
        private System.Windows.Forms.Label lab_Title;
        private ReleaseTransmitterApp.UseCases.InfoFilePanel infoFilePanel;
    }
}
