namespace DevUI.UserControls.WriteFirmware;

partial class FirmwareUpdatePanel
{
    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Vom Komponenten-Designer generierter Code

    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
        this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        this.pan_Tab = new System.Windows.Forms.Panel();
        this.tabControl = new System.Windows.Forms.TabControl();
        this.tab_fileSelect = new System.Windows.Forms.TabPage();
        this.fileSelectPanel1 = new DevUI.UserControls.FileSelectPanel();
        this.tab_update = new System.Windows.Forms.TabPage();
        this.totalProgressBar1 = new DevUI.UserControls.TotalProgressBar();
        this.panel1 = new System.Windows.Forms.Panel();
        this.lab_Info = new System.Windows.Forms.Label();
        this.ll_Abort = new System.Windows.Forms.LinkLabel();
        this.btn_Start = new System.Windows.Forms.Button();
        this.tableLayoutPanel1.SuspendLayout();
        this.pan_Tab.SuspendLayout();
        this.tabControl.SuspendLayout();
        this.tab_fileSelect.SuspendLayout();
        this.tab_update.SuspendLayout();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // tableLayoutPanel1
        // 
        this.tableLayoutPanel1.ColumnCount = 1;
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this.tableLayoutPanel1.Controls.Add(this.pan_Tab, 0, 0);
        this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
        this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        this.tableLayoutPanel1.RowCount = 2;
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this.tableLayoutPanel1.Size = new System.Drawing.Size(1151, 330);
        this.tableLayoutPanel1.TabIndex = 0;
        // 
        // pan_Tab
        // 
        this.pan_Tab.Controls.Add(this.tabControl);
        this.pan_Tab.Dock = System.Windows.Forms.DockStyle.Top;
        this.pan_Tab.Location = new System.Drawing.Point(3, 3);
        this.pan_Tab.Name = "pan_Tab";
        this.pan_Tab.Size = new System.Drawing.Size(1145, 150);
        this.pan_Tab.TabIndex = 1;
        // 
        // tabControl
        // 
        this.tabControl.Controls.Add(this.tab_fileSelect);
        this.tabControl.Controls.Add(this.tab_update);
        this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tabControl.Location = new System.Drawing.Point(0, 0);
        this.tabControl.Name = "tabControl";
        this.tabControl.SelectedIndex = 0;
        this.tabControl.Size = new System.Drawing.Size(1145, 150);
        this.tabControl.TabIndex = 0;
        // 
        // tab_fileSelect
        // 
        this.tab_fileSelect.Controls.Add(this.fileSelectPanel1);
        this.tab_fileSelect.Location = new System.Drawing.Point(4, 34);
        this.tab_fileSelect.Name = "tab_fileSelect";
        this.tab_fileSelect.Padding = new System.Windows.Forms.Padding(3);
        this.tab_fileSelect.Size = new System.Drawing.Size(1137, 112);
        this.tab_fileSelect.TabIndex = 0;
        this.tab_fileSelect.Text = "onSelect";
        this.tab_fileSelect.UseVisualStyleBackColor = true;
        // 
        // fileSelectPanel1
        // 
        this.fileSelectPanel1.Dock = System.Windows.Forms.DockStyle.Top;
        this.fileSelectPanel1.Location = new System.Drawing.Point(3, 3);
        this.fileSelectPanel1.Name = "fileSelectPanel1";
        this.fileSelectPanel1.Size = new System.Drawing.Size(1131, 91);
        this.fileSelectPanel1.TabIndex = 0;
        // 
        // tab_update
        // 
        this.tab_update.Controls.Add(this.totalProgressBar1);
        this.tab_update.Location = new System.Drawing.Point(4, 34);
        this.tab_update.Name = "tab_update";
        this.tab_update.Padding = new System.Windows.Forms.Padding(3);
        this.tab_update.Size = new System.Drawing.Size(1137, 112);
        this.tab_update.TabIndex = 1;
        this.tab_update.Text = "onUpdate";
        this.tab_update.UseVisualStyleBackColor = true;
        // 
        // totalProgressBar1
        // 
        this.totalProgressBar1.Dock = System.Windows.Forms.DockStyle.Top;
        this.totalProgressBar1.Location = new System.Drawing.Point(3, 3);
        this.totalProgressBar1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.totalProgressBar1.Name = "totalProgressBar1";
        this.totalProgressBar1.Size = new System.Drawing.Size(1131, 101);
        this.totalProgressBar1.TabIndex = 0;
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.lab_Info);
        this.panel1.Controls.Add(this.ll_Abort);
        this.panel1.Controls.Add(this.btn_Start);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panel1.Location = new System.Drawing.Point(3, 168);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(1145, 159);
        this.panel1.TabIndex = 0;
        // 
        // lab_Info
        // 
        this.lab_Info.AutoSize = true;
        this.lab_Info.Location = new System.Drawing.Point(250, 24);
        this.lab_Info.Name = "lab_Info";
        this.lab_Info.Size = new System.Drawing.Size(102, 25);
        this.lab_Info.TabIndex = 2;
        this.lab_Info.Text = "<< Info >>";
        // 
        // ll_Abort
        // 
        this.ll_Abort.AutoSize = true;
        this.ll_Abort.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
        this.ll_Abort.LinkColor = System.Drawing.Color.Gray;
        this.ll_Abort.Location = new System.Drawing.Point(9, 68);
        this.ll_Abort.Name = "ll_Abort";
        this.ll_Abort.Size = new System.Drawing.Size(62, 25);
        this.ll_Abort.TabIndex = 1;
        this.ll_Abort.TabStop = true;
        this.ll_Abort.Text = "Abort";
        // 
        // btn_Start
        // 
        this.btn_Start.Location = new System.Drawing.Point(7, 12);
        this.btn_Start.Name = "btn_Start";
        this.btn_Start.Size = new System.Drawing.Size(226, 49);
        this.btn_Start.TabIndex = 0;
        this.btn_Start.Text = "Update";
        this.btn_Start.UseVisualStyleBackColor = true;
        // 
        // FirmwareUpdatePanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.tableLayoutPanel1);
        this.Name = "FirmwareUpdatePanel";
        this.Size = new System.Drawing.Size(1151, 330);
        this.tableLayoutPanel1.ResumeLayout(false);
        this.pan_Tab.ResumeLayout(false);
        this.tabControl.ResumeLayout(false);
        this.tab_fileSelect.ResumeLayout(false);
        this.tab_update.ResumeLayout(false);
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Panel pan_Tab;
    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.TabPage tab_fileSelect;
    private System.Windows.Forms.TabPage tab_update;
    private System.Windows.Forms.Panel panel1;
    private FileSelectPanel fileSelectPanel1;
    private TotalProgressBar totalProgressBar1;
    private System.Windows.Forms.LinkLabel ll_Abort;
    private System.Windows.Forms.Button btn_Start;
    private System.Windows.Forms.Label lab_Info;
}
