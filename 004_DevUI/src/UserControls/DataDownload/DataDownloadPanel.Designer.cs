namespace DevUI.UserControls.DataDownload
{
    partial class DataDownloadPanel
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
            this.tableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.dataSinkGroupBox = new System.Windows.Forms.GroupBox();
            this.lab_eval = new System.Windows.Forms.Label();
            this.tb_eval = new System.Windows.Forms.TextBox();
            this.binLabel = new System.Windows.Forms.Label();
            this.cb_Subfolder = new System.Windows.Forms.CheckBox();
            this.lab_Folder = new System.Windows.Forms.Label();
            this.link_Folder = new System.Windows.Forms.LinkLabel();
            this.lab_FileName = new System.Windows.Forms.Label();
            this.flp = new System.Windows.Forms.FlowLayoutPanel();
            this.pan_Top = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pan_Download = new System.Windows.Forms.Panel();
            this.cb_AutoRetry = new System.Windows.Forms.CheckBox();
            this.lab_DownloadMssg = new System.Windows.Forms.Label();
            this.btn_Download = new System.Windows.Forms.Button();
            this.tableLayout.SuspendLayout();
            this.dataSinkGroupBox.SuspendLayout();
            this.pan_Top.SuspendLayout();
            this.pan_Download.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayout
            // 
            this.tableLayout.ColumnCount = 1;
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout.Controls.Add(this.dataSinkGroupBox, 0, 2);
            this.tableLayout.Controls.Add(this.flp, 0, 1);
            this.tableLayout.Controls.Add(this.pan_Top, 0, 0);
            this.tableLayout.Controls.Add(this.pan_Download, 0, 3);
            this.tableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout.Location = new System.Drawing.Point(0, 0);
            this.tableLayout.Name = "tableLayout";
            this.tableLayout.RowCount = 4;
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayout.Size = new System.Drawing.Size(753, 306);
            this.tableLayout.TabIndex = 3;
            // 
            // dataSinkGroupBox
            // 
            this.dataSinkGroupBox.Controls.Add(this.lab_eval);
            this.dataSinkGroupBox.Controls.Add(this.tb_eval);
            this.dataSinkGroupBox.Controls.Add(this.binLabel);
            this.dataSinkGroupBox.Controls.Add(this.cb_Subfolder);
            this.dataSinkGroupBox.Controls.Add(this.lab_Folder);
            this.dataSinkGroupBox.Controls.Add(this.link_Folder);
            this.dataSinkGroupBox.Controls.Add(this.lab_FileName);
            this.dataSinkGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataSinkGroupBox.Location = new System.Drawing.Point(3, 39);
            this.dataSinkGroupBox.Name = "dataSinkGroupBox";
            this.dataSinkGroupBox.Size = new System.Drawing.Size(747, 183);
            this.dataSinkGroupBox.TabIndex = 3;
            this.dataSinkGroupBox.TabStop = false;
            this.dataSinkGroupBox.Text = "Data Output";
            // 
            // lab_eval
            // 
            this.lab_eval.AutoSize = true;
            this.lab_eval.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lab_eval.Location = new System.Drawing.Point(157, 142);
            this.lab_eval.Name = "lab_eval";
            this.lab_eval.Size = new System.Drawing.Size(30, 21);
            this.lab_eval.TabIndex = 6;
            this.lab_eval.Text = "     ";
            // 
            // tb_eval
            // 
            this.tb_eval.Location = new System.Drawing.Point(154, 108);
            this.tb_eval.Name = "tb_eval";
            this.tb_eval.Size = new System.Drawing.Size(339, 31);
            this.tb_eval.TabIndex = 5;
            this.tb_eval.Text = "{type}_Collar{id}_{all}";
            // 
            // binLabel
            // 
            this.binLabel.AutoSize = true;
            this.binLabel.Location = new System.Drawing.Point(493, 115);
            this.binLabel.Name = "binLabel";
            this.binLabel.Size = new System.Drawing.Size(60, 25);
            this.binLabel.TabIndex = 4;
            this.binLabel.Text = ".binv2";
            // 
            // cb_Subfolder
            // 
            this.cb_Subfolder.AutoSize = true;
            this.cb_Subfolder.Checked = true;
            this.cb_Subfolder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_Subfolder.Location = new System.Drawing.Point(154, 68);
            this.cb_Subfolder.Name = "cb_Subfolder";
            this.cb_Subfolder.Size = new System.Drawing.Size(222, 29);
            this.cb_Subfolder.TabIndex = 3;
            this.cb_Subfolder.Text = "Create Subfolder for ID";
            this.cb_Subfolder.UseVisualStyleBackColor = true;
            // 
            // lab_Folder
            // 
            this.lab_Folder.AutoSize = true;
            this.lab_Folder.Location = new System.Drawing.Point(13, 37);
            this.lab_Folder.Name = "lab_Folder";
            this.lab_Folder.Size = new System.Drawing.Size(128, 25);
            this.lab_Folder.TabIndex = 0;
            this.lab_Folder.Text = "Output Folder:";
            // 
            // link_Folder
            // 
            this.link_Folder.AutoSize = true;
            this.link_Folder.Location = new System.Drawing.Point(147, 37);
            this.link_Folder.Name = "link_Folder";
            this.link_Folder.Size = new System.Drawing.Size(79, 25);
            this.link_Folder.TabIndex = 1;
            this.link_Folder.TabStop = true;
            this.link_Folder.Text = "Desktop";
            // 
            // lab_FileName
            // 
            this.lab_FileName.AutoSize = true;
            this.lab_FileName.Location = new System.Drawing.Point(13, 108);
            this.lab_FileName.Name = "lab_FileName";
            this.lab_FileName.Size = new System.Drawing.Size(94, 25);
            this.lab_FileName.TabIndex = 0;
            this.lab_FileName.Text = "File Name:";
            // 
            // flp
            // 
            this.flp.AutoSize = true;
            this.flp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flp.Dock = System.Windows.Forms.DockStyle.Top;
            this.flp.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flp.Location = new System.Drawing.Point(3, 33);
            this.flp.Name = "flp";
            this.flp.Size = new System.Drawing.Size(747, 0);
            this.flp.TabIndex = 1;
            // 
            // pan_Top
            // 
            this.pan_Top.Controls.Add(this.label1);
            this.pan_Top.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan_Top.Location = new System.Drawing.Point(0, 0);
            this.pan_Top.Margin = new System.Windows.Forms.Padding(0);
            this.pan_Top.Name = "pan_Top";
            this.pan_Top.Size = new System.Drawing.Size(753, 30);
            this.pan_Top.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(142, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select Data Type";
            // 
            // pan_Download
            // 
            this.pan_Download.Controls.Add(this.cb_AutoRetry);
            this.pan_Download.Controls.Add(this.lab_DownloadMssg);
            this.pan_Download.Controls.Add(this.btn_Download);
            this.pan_Download.Dock = System.Windows.Forms.DockStyle.Top;
            this.pan_Download.Location = new System.Drawing.Point(3, 228);
            this.pan_Download.Name = "pan_Download";
            this.pan_Download.Size = new System.Drawing.Size(747, 72);
            this.pan_Download.TabIndex = 3;
            // 
            // cb_AutoRetry
            // 
            this.cb_AutoRetry.AutoSize = true;
            this.cb_AutoRetry.Checked = true;
            this.cb_AutoRetry.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_AutoRetry.Location = new System.Drawing.Point(80, 43);
            this.cb_AutoRetry.Name = "cb_AutoRetry";
            this.cb_AutoRetry.Size = new System.Drawing.Size(155, 29);
            this.cb_AutoRetry.TabIndex = 2;
            this.cb_AutoRetry.Text = "Retry on Errors";
            this.cb_AutoRetry.UseVisualStyleBackColor = true;
            // 
            // lab_DownloadMssg
            // 
            this.lab_DownloadMssg.AutoSize = true;
            this.lab_DownloadMssg.Location = new System.Drawing.Point(236, 13);
            this.lab_DownloadMssg.Name = "lab_DownloadMssg";
            this.lab_DownloadMssg.Size = new System.Drawing.Size(17, 25);
            this.lab_DownloadMssg.TabIndex = 1;
            this.lab_DownloadMssg.Text = " ";
            // 
            // btn_Download
            // 
            this.btn_Download.Location = new System.Drawing.Point(9, 6);
            this.btn_Download.Name = "btn_Download";
            this.btn_Download.Size = new System.Drawing.Size(217, 37);
            this.btn_Download.TabIndex = 0;
            this.btn_Download.Text = "Start Download";
            this.btn_Download.UseVisualStyleBackColor = true;
            // 
            // DataDownloadPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayout);
            this.Name = "DataDownloadPanel";
            this.Size = new System.Drawing.Size(753, 306);
            this.tableLayout.ResumeLayout(false);
            this.tableLayout.PerformLayout();
            this.dataSinkGroupBox.ResumeLayout(false);
            this.dataSinkGroupBox.PerformLayout();
            this.pan_Top.ResumeLayout(false);
            this.pan_Top.PerformLayout();
            this.pan_Download.ResumeLayout(false);
            this.pan_Download.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayout;
        private System.Windows.Forms.FlowLayoutPanel flp;
        private System.Windows.Forms.Panel pan_Top;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pan_Download;
        private System.Windows.Forms.Button btn_Download;
        private System.Windows.Forms.Label lab_DownloadMssg;
        private System.Windows.Forms.CheckBox cb_AutoRetry;
        private System.Windows.Forms.GroupBox dataSinkGroupBox;
        private System.Windows.Forms.Label binLabel;
        private System.Windows.Forms.CheckBox cb_Subfolder;
        private System.Windows.Forms.Label lab_Folder;
        private System.Windows.Forms.LinkLabel link_Folder;
        private System.Windows.Forms.Label lab_FileName;
        private System.Windows.Forms.TextBox tb_eval;
        private System.Windows.Forms.Label lab_eval;


        public WinForms.ICheckBox CreateSubfolder { get; }
        public WinForms.ILinkLabel Directory { get; }
        public WinForms.ITextBox Filename { get; }
        public WinForms.IButton DownloadButton { get; }
        public WinForms.ILabel DownloadButtonMessage { get; }
        public WinForms.ICheckBox AutoRetry { get; }

        public WinForms.ControlHider DataSinkHider { get; }

    }
}
