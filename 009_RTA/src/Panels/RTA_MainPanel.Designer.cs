using RTA.Behaviour;
using DevUI.Extensions;

namespace RTA.Panels;

partial class RTA_MainPanel
{
    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.ToolStrip miniToolStrip;

    private System.Windows.Forms.ToolStrip menuStrip;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Panel pan_MenuStrip;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel pan_StatusStrip;
    private System.Windows.Forms.StatusStrip statusStrip;
    private System.Windows.Forms.Panel pan_AppBoarder1;
    private System.Windows.Forms.Panel pan_AppColor;

    private System.Windows.Forms.ToolStripStatusLabel strip_labelInfo;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
    private System.Windows.Forms.ToolStripStatusLabel strip_label_process;
    private System.Windows.Forms.ToolStripProgressBar strip_progressBar;
    private System.Windows.Forms.ToolStripStatusLabel stripPadding;
    private System.Windows.Forms.Panel panSplitContainer;

    private System.Windows.Forms.SplitContainer SplitContainer;
    private System.Windows.Forms.Panel panel6;

    private System.Windows.Forms.Panel panTabControl;
    private System.Windows.Forms.TabControl tabControlUseCase;
    private System.Windows.Forms.TabPage tabOnTransmitter;
    private System.Windows.Forms.Panel panel4;
    private TerminalPanel rtA_TerminalPanel1;
    private System.Windows.Forms.TabPage tabOnDropOff;
    private System.Windows.Forms.Panel panel5;
    private RTA_DropOffPanel rtA_DropOffPanel1;
    private System.Windows.Forms.TabPage tabManageDropOffs;
    private System.Windows.Forms.Panel pan_ManagedropOffs;
    private ManageDropOffsPanel rtA_ManageDropOffsPanel1;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton strip_btnDropOffs;
    private System.Windows.Forms.ToolStripButton strip_btnKEyfiles;
    private System.Windows.Forms.ToolStripButton strip_btnAbout;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.TabPage tabManageKeyFiles;
    private System.Windows.Forms.Panel panManageKeyFiles;
    private RTA_ManageKeyfilesPanel manageKeyFilesPanel;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private DevUI.Controls.BindableTreeView treeView_devices;
    private System.Windows.Forms.ToolStripButton strip_btnManual;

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
        components = new System.ComponentModel.Container();
        miniToolStrip = new System.Windows.Forms.ToolStrip();
        strip_btnDropOffs = new System.Windows.Forms.ToolStripButton();
        strip_btnKEyfiles = new System.Windows.Forms.ToolStripButton();
        strip_btnAbout = new System.Windows.Forms.ToolStripButton();
        menuStrip = new System.Windows.Forms.ToolStrip();
        tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        pan_MenuStrip = new System.Windows.Forms.Panel();
        panel1 = new System.Windows.Forms.Panel();
        toolStrip1 = new System.Windows.Forms.ToolStrip();
        strip_btnManual = new System.Windows.Forms.ToolStripButton();
        pan_StatusStrip = new System.Windows.Forms.Panel();
        statusStrip = new System.Windows.Forms.StatusStrip();
        strip_labelInfo = new System.Windows.Forms.ToolStripStatusLabel();
        toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
        strip_label_process = new System.Windows.Forms.ToolStripStatusLabel();
        strip_progressBar = new System.Windows.Forms.ToolStripProgressBar();
        stripPadding = new System.Windows.Forms.ToolStripStatusLabel();
        pan_AppBoarder1 = new System.Windows.Forms.Panel();
        pan_AppColor = new System.Windows.Forms.Panel();
        panSplitContainer = new System.Windows.Forms.Panel();
        SplitContainer = new System.Windows.Forms.SplitContainer();
        panel6 = new System.Windows.Forms.Panel();
        tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
        treeView_devices = new DevUI.Controls.BindableTreeView(components);
        panTabControl = new System.Windows.Forms.Panel();
        tabControlUseCase = new System.Windows.Forms.TabControl();
        tabOnTransmitter = new System.Windows.Forms.TabPage();
        panel4 = new System.Windows.Forms.Panel();
        rtA_TerminalPanel1 = new TerminalPanel();
        tabOnDropOff = new System.Windows.Forms.TabPage();
        panel5 = new System.Windows.Forms.Panel();
        rtA_DropOffPanel1 = new RTA_DropOffPanel();
        tabManageDropOffs = new System.Windows.Forms.TabPage();
        pan_ManagedropOffs = new System.Windows.Forms.Panel();
        rtA_ManageDropOffsPanel1 = new ManageDropOffsPanel();
        button1 = new System.Windows.Forms.Button();
        tabManageKeyFiles = new System.Windows.Forms.TabPage();
        panManageKeyFiles = new System.Windows.Forms.Panel();
        manageKeyFilesPanel = new RTA_ManageKeyfilesPanel();
        tableLayoutPanel1.SuspendLayout();
        pan_MenuStrip.SuspendLayout();
        panel1.SuspendLayout();
        toolStrip1.SuspendLayout();
        pan_StatusStrip.SuspendLayout();
        statusStrip.SuspendLayout();
        pan_AppBoarder1.SuspendLayout();
        pan_AppColor.SuspendLayout();
        panSplitContainer.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)SplitContainer).BeginInit();
        SplitContainer.Panel1.SuspendLayout();
        SplitContainer.Panel2.SuspendLayout();
        SplitContainer.SuspendLayout();
        panel6.SuspendLayout();
        tableLayoutPanel2.SuspendLayout();
        panTabControl.SuspendLayout();
        tabControlUseCase.SuspendLayout();
        tabOnTransmitter.SuspendLayout();
        panel4.SuspendLayout();
        tabOnDropOff.SuspendLayout();
        panel5.SuspendLayout();
        tabManageDropOffs.SuspendLayout();
        pan_ManagedropOffs.SuspendLayout();
        tabManageKeyFiles.SuspendLayout();
        panManageKeyFiles.SuspendLayout();
        SuspendLayout();
        // 
        // miniToolStrip
        // 
        miniToolStrip.AccessibleName = "Neue Elementauswahl";
        miniToolStrip.AccessibleRole = System.Windows.Forms.AccessibleRole.ButtonDropDown;
        miniToolStrip.AutoSize = false;
        miniToolStrip.BackColor = System.Drawing.SystemColors.Control;
        miniToolStrip.CanOverflow = false;
        miniToolStrip.Dock = System.Windows.Forms.DockStyle.None;
        miniToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        miniToolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
        miniToolStrip.Location = new System.Drawing.Point(354, 3);
        miniToolStrip.Name = "miniToolStrip";
        miniToolStrip.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
        miniToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
        miniToolStrip.Size = new System.Drawing.Size(1476, 34);
        miniToolStrip.TabIndex = 0;
        // 
        // strip_btnDropOffs
        // 
        strip_btnDropOffs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        strip_btnDropOffs.Image = ReleaseTransmitterApp.Properties.Resources.transfer_256x204;
        strip_btnDropOffs.ImageTransparentColor = System.Drawing.Color.Magenta;
        strip_btnDropOffs.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
        strip_btnDropOffs.Name = "strip_btnDropOffs";
        strip_btnDropOffs.Size = new System.Drawing.Size(274, 77);
        strip_btnDropOffs.Text = "Register Drop Offs";
        // 
        // strip_btnKEyfiles
        // 
        strip_btnKEyfiles.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        strip_btnKEyfiles.Image = ReleaseTransmitterApp.Properties.Resources.folder_add_256x232;
        strip_btnKEyfiles.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        strip_btnKEyfiles.ImageTransparentColor = System.Drawing.Color.Magenta;
        strip_btnKEyfiles.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
        strip_btnKEyfiles.Name = "strip_btnKEyfiles";
        strip_btnKEyfiles.Size = new System.Drawing.Size(330, 77);
        strip_btnKEyfiles.Text = "Manage Drop Off Files";
        // 
        // strip_btnAbout
        // 
        strip_btnAbout.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        strip_btnAbout.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
        strip_btnAbout.Image = ReleaseTransmitterApp.Properties.Resources.Logo;
        strip_btnAbout.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        strip_btnAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
        strip_btnAbout.Name = "strip_btnAbout";
        strip_btnAbout.Size = new System.Drawing.Size(412, 71);
        strip_btnAbout.Text = "SYNENEX Aerospace";
        // 
        // menuStrip
        // 
        menuStrip.BackColor = System.Drawing.SystemColors.Control;
        menuStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        menuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
        menuStrip.Location = new System.Drawing.Point(0, 0);
        menuStrip.Name = "menuStrip";
        menuStrip.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
        menuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
        menuStrip.Size = new System.Drawing.Size(1476, 34);
        menuStrip.TabIndex = 0;
        menuStrip.Text = "toolStrip1";
        // 
        // tableLayoutPanel1
        // 
        tableLayoutPanel1.ColumnCount = 1;
        tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        tableLayoutPanel1.Controls.Add(pan_MenuStrip, 0, 0);
        tableLayoutPanel1.Controls.Add(pan_StatusStrip, 0, 2);
        tableLayoutPanel1.Controls.Add(pan_AppBoarder1, 0, 1);
        tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
        tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        tableLayoutPanel1.RowCount = 3;
        tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
        tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
        tableLayoutPanel1.Size = new System.Drawing.Size(1728, 1245);
        tableLayoutPanel1.TabIndex = 3;
        // 
        // pan_MenuStrip
        // 
        pan_MenuStrip.Controls.Add(panel1);
        pan_MenuStrip.Dock = System.Windows.Forms.DockStyle.Top;
        pan_MenuStrip.Location = new System.Drawing.Point(0, 0);
        pan_MenuStrip.Margin = new System.Windows.Forms.Padding(0);
        pan_MenuStrip.MinimumSize = new System.Drawing.Size(0, 51);
        pan_MenuStrip.Name = "pan_MenuStrip";
        pan_MenuStrip.Size = new System.Drawing.Size(1728, 83);
        pan_MenuStrip.TabIndex = 0;
        // 
        // panel1
        // 
        panel1.BackColor = System.Drawing.Color.FromArgb(80, 99, 127);
        panel1.Controls.Add(toolStrip1);
        panel1.Dock = System.Windows.Forms.DockStyle.Fill;
        panel1.Location = new System.Drawing.Point(0, 0);
        panel1.Margin = new System.Windows.Forms.Padding(0);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(1728, 83);
        panel1.TabIndex = 1;
        // 
        // toolStrip1
        // 
        toolStrip1.AutoSize = false;
        toolStrip1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
        toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
        toolStrip1.Font = new System.Drawing.Font("Segoe UI Semibold", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
        toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        toolStrip1.ImageScalingSize = new System.Drawing.Size(35, 35);
        toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { strip_btnDropOffs, strip_btnKEyfiles, strip_btnAbout, strip_btnManual });
        toolStrip1.Location = new System.Drawing.Point(0, 6);
        toolStrip1.Name = "toolStrip1";
        toolStrip1.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
        toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
        toolStrip1.Size = new System.Drawing.Size(1728, 77);
        toolStrip1.Stretch = true;
        toolStrip1.TabIndex = 0;
        toolStrip1.Text = "toolStrip1";
        // 
        // strip_btnManual
        // 
        strip_btnManual.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        strip_btnManual.Image = ReleaseTransmitterApp.Properties.Resources.usermanualIcon;
        strip_btnManual.ImageTransparentColor = System.Drawing.Color.Magenta;
        strip_btnManual.Margin = new System.Windows.Forms.Padding(10, 2, 0, 3);
        strip_btnManual.Name = "strip_btnManual";
        strip_btnManual.Size = new System.Drawing.Size(46, 72);
        strip_btnManual.Text = "strip_btnManual";
        strip_btnManual.ToolTipText = "Open User Manual";
        // 
        // pan_StatusStrip
        // 
        pan_StatusStrip.BackColor = System.Drawing.SystemColors.ButtonHighlight;
        pan_StatusStrip.Controls.Add(statusStrip);
        pan_StatusStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
        pan_StatusStrip.Location = new System.Drawing.Point(0, 1204);
        pan_StatusStrip.Margin = new System.Windows.Forms.Padding(0);
        pan_StatusStrip.MinimumSize = new System.Drawing.Size(0, 41);
        pan_StatusStrip.Name = "pan_StatusStrip";
        pan_StatusStrip.Size = new System.Drawing.Size(1728, 41);
        pan_StatusStrip.TabIndex = 1;
        // 
        // statusStrip
        // 
        statusStrip.BackColor = System.Drawing.SystemColors.ButtonHighlight;
        statusStrip.GripMargin = new System.Windows.Forms.Padding(0);
        statusStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
        statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { strip_labelInfo, toolStripStatusLabel2, strip_label_process, strip_progressBar, stripPadding });
        statusStrip.Location = new System.Drawing.Point(0, -1);
        statusStrip.Name = "statusStrip";
        statusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 18, 0);
        statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
        statusStrip.Size = new System.Drawing.Size(1728, 42);
        statusStrip.TabIndex = 5;
        statusStrip.Text = "statusStrip1";
        // 
        // strip_labelInfo
        // 
        strip_labelInfo.Name = "strip_labelInfo";
        strip_labelInfo.Size = new System.Drawing.Size(222, 32);
        strip_labelInfo.Text = "139 Keyfiles loaded";
        // 
        // toolStripStatusLabel2
        // 
        toolStripStatusLabel2.Name = "toolStripStatusLabel2";
        toolStripStatusLabel2.Size = new System.Drawing.Size(1466, 32);
        toolStripStatusLabel2.Spring = true;
        // 
        // strip_label_process
        // 
        strip_label_process.Name = "strip_label_process";
        strip_label_process.Size = new System.Drawing.Size(0, 32);
        // 
        // strip_progressBar
        // 
        strip_progressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        strip_progressBar.AutoSize = false;
        strip_progressBar.ForeColor = System.Drawing.SystemColors.WindowText;
        strip_progressBar.Name = "strip_progressBar";
        strip_progressBar.Size = new System.Drawing.Size(390, 38);
        strip_progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
        strip_progressBar.Visible = false;
        // 
        // stripPadding
        // 
        stripPadding.Name = "stripPadding";
        stripPadding.Size = new System.Drawing.Size(21, 32);
        stripPadding.Text = " ";
        // 
        // pan_AppBoarder1
        // 
        pan_AppBoarder1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
        pan_AppBoarder1.Controls.Add(pan_AppColor);
        pan_AppBoarder1.Dock = System.Windows.Forms.DockStyle.Fill;
        pan_AppBoarder1.Location = new System.Drawing.Point(0, 83);
        pan_AppBoarder1.Margin = new System.Windows.Forms.Padding(0);
        pan_AppBoarder1.Name = "pan_AppBoarder1";
        pan_AppBoarder1.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
        pan_AppBoarder1.Size = new System.Drawing.Size(1728, 1121);
        pan_AppBoarder1.TabIndex = 2;
        // 
        // pan_AppColor
        // 
        pan_AppColor.BackColor = System.Drawing.SystemColors.Window;
        pan_AppColor.Controls.Add(panSplitContainer);
        pan_AppColor.Dock = System.Windows.Forms.DockStyle.Fill;
        pan_AppColor.Location = new System.Drawing.Point(8, 0);
        pan_AppColor.Margin = new System.Windows.Forms.Padding(4);
        pan_AppColor.Name = "pan_AppColor";
        pan_AppColor.Size = new System.Drawing.Size(1712, 1121);
        pan_AppColor.TabIndex = 0;
        // 
        // panSplitContainer
        // 
        panSplitContainer.Controls.Add(SplitContainer);
        panSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        panSplitContainer.Location = new System.Drawing.Point(0, 0);
        panSplitContainer.Margin = new System.Windows.Forms.Padding(4);
        panSplitContainer.Name = "panSplitContainer";
        panSplitContainer.Size = new System.Drawing.Size(1712, 1121);
        panSplitContainer.TabIndex = 3;
        // 
        // SplitContainer
        // 
        SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        SplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
        SplitContainer.Location = new System.Drawing.Point(0, 0);
        SplitContainer.Margin = new System.Windows.Forms.Padding(4);
        SplitContainer.Name = "SplitContainer";
        // 
        // SplitContainer.Panel1
        // 
        SplitContainer.Panel1.Controls.Add(panel6);
        // 
        // SplitContainer.Panel2
        // 
        SplitContainer.Panel2.Controls.Add(panTabControl);
        SplitContainer.Size = new System.Drawing.Size(1712, 1121);
        SplitContainer.SplitterDistance = 464;
        SplitContainer.SplitterWidth = 5;
        SplitContainer.TabIndex = 5;
        // 
        // panel6
        // 
        panel6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        panel6.Controls.Add(tableLayoutPanel2);
        panel6.Dock = System.Windows.Forms.DockStyle.Fill;
        panel6.Location = new System.Drawing.Point(0, 0);
        panel6.Margin = new System.Windows.Forms.Padding(4);
        panel6.Name = "panel6";
        panel6.Size = new System.Drawing.Size(464, 1121);
        panel6.TabIndex = 0;
        // 
        // tableLayoutPanel2
        // 
        tableLayoutPanel2.ColumnCount = 1;
        tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        tableLayoutPanel2.Controls.Add(treeView_devices, 0, 1);
        tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
        tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
        tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(4);
        tableLayoutPanel2.Name = "tableLayoutPanel2";
        tableLayoutPanel2.RowCount = 2;
        tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
        tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        tableLayoutPanel2.Size = new System.Drawing.Size(460, 1117);
        tableLayoutPanel2.TabIndex = 0;
        // 
        // treeView_devices
        // 
        treeView_devices.AutoRowHeight = true;
        treeView_devices.BackColor = System.Drawing.SystemColors.Window;
        treeView_devices.BorderStyle = System.Windows.Forms.BorderStyle.None;
        treeView_devices.DefaultToolTipProvider = null;
        treeView_devices.Dock = System.Windows.Forms.DockStyle.Fill;
        treeView_devices.DragDropMarkColor = System.Drawing.Color.Black;
        treeView_devices.Font = new System.Drawing.Font("Segoe UI", 12F);
        treeView_devices.FullRowSelect = true;
        treeView_devices.GridLineStyle = Aga.Controls.Tree.GridLineStyle.Horizontal;
        treeView_devices.HeaderHeight = 0;
        treeView_devices.HideSelection = true;
        treeView_devices.Indent = 20;
        treeView_devices.LineColor = System.Drawing.SystemColors.Control;
        treeView_devices.Location = new System.Drawing.Point(4, 30);
        treeView_devices.Margin = new System.Windows.Forms.Padding(4);
        treeView_devices.MinimumSize = new System.Drawing.Size(0, 20);
        treeView_devices.Model = null;
        treeView_devices.Name = "treeView_devices";
        treeView_devices.SelectedNode = null;
        treeView_devices.ShowLines = false;
        treeView_devices.Size = new System.Drawing.Size(452, 1083);
        treeView_devices.TabIndex = 4;
        treeView_devices.Text = "bindableTreeView2";
        treeView_devices.TopEdgeSensivity = 1F;
        treeView_devices.UseColumns = true;
        // 
        // panTabControl
        // 
        panTabControl.BackColor = System.Drawing.SystemColors.Window;
        panTabControl.Controls.Add(tabControlUseCase);
        panTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
        panTabControl.Location = new System.Drawing.Point(0, 0);
        panTabControl.Margin = new System.Windows.Forms.Padding(0);
        panTabControl.Name = "panTabControl";
        panTabControl.Size = new System.Drawing.Size(1243, 1121);
        panTabControl.TabIndex = 6;
        // 
        // tabControlUseCase
        // 
        tabControlUseCase.Controls.Add(tabOnTransmitter);
        tabControlUseCase.Controls.Add(tabOnDropOff);
        tabControlUseCase.Controls.Add(tabManageDropOffs);
        tabControlUseCase.Controls.Add(tabManageKeyFiles);
        tabControlUseCase.Dock = System.Windows.Forms.DockStyle.Fill;
        tabControlUseCase.Location = new System.Drawing.Point(0, 0);
        tabControlUseCase.Margin = new System.Windows.Forms.Padding(0);
        tabControlUseCase.Name = "tabControlUseCase";
        tabControlUseCase.SelectedIndex = 0;
        tabControlUseCase.Size = new System.Drawing.Size(1243, 1121);
        tabControlUseCase.TabIndex = 2;
        // 
        // tabOnTransmitter
        // 
        tabOnTransmitter.Controls.Add(panel4);
        tabOnTransmitter.Location = new System.Drawing.Point(8, 46);
        tabOnTransmitter.Margin = new System.Windows.Forms.Padding(4);
        tabOnTransmitter.Name = "tabOnTransmitter";
        tabOnTransmitter.Padding = new System.Windows.Forms.Padding(4);
        tabOnTransmitter.Size = new System.Drawing.Size(1227, 1067);
        tabOnTransmitter.TabIndex = 0;
        tabOnTransmitter.Text = "onTransmitter";
        tabOnTransmitter.UseVisualStyleBackColor = true;
        // 
        // panel4
        // 
        panel4.Controls.Add(rtA_TerminalPanel1);
        panel4.Dock = System.Windows.Forms.DockStyle.Fill;
        panel4.Location = new System.Drawing.Point(4, 4);
        panel4.Margin = new System.Windows.Forms.Padding(4);
        panel4.Name = "panel4";
        panel4.Size = new System.Drawing.Size(1219, 1059);
        panel4.TabIndex = 0;
        // 
        // rtA_TerminalPanel1
        // 
        rtA_TerminalPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        rtA_TerminalPanel1.Location = new System.Drawing.Point(0, 0);
        rtA_TerminalPanel1.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
        rtA_TerminalPanel1.Name = "rtA_TerminalPanel1";
        rtA_TerminalPanel1.Size = new System.Drawing.Size(1219, 1059);
        rtA_TerminalPanel1.TabIndex = 0;
        // 
        // tabOnDropOff
        // 
        tabOnDropOff.Controls.Add(panel5);
        tabOnDropOff.Location = new System.Drawing.Point(8, 46);
        tabOnDropOff.Margin = new System.Windows.Forms.Padding(4);
        tabOnDropOff.Name = "tabOnDropOff";
        tabOnDropOff.Padding = new System.Windows.Forms.Padding(4);
        tabOnDropOff.Size = new System.Drawing.Size(1088, 1067);
        tabOnDropOff.TabIndex = 1;
        tabOnDropOff.Text = "onDropOff";
        tabOnDropOff.UseVisualStyleBackColor = true;
        // 
        // panel5
        // 
        panel5.Controls.Add(rtA_DropOffPanel1);
        panel5.Dock = System.Windows.Forms.DockStyle.Fill;
        panel5.Location = new System.Drawing.Point(4, 4);
        panel5.Margin = new System.Windows.Forms.Padding(4);
        panel5.Name = "panel5";
        panel5.Size = new System.Drawing.Size(1080, 1059);
        panel5.TabIndex = 0;
        // 
        // rtA_DropOffPanel1
        // 
        rtA_DropOffPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        rtA_DropOffPanel1.Location = new System.Drawing.Point(0, 0);
        rtA_DropOffPanel1.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
        rtA_DropOffPanel1.MinimumSize = new System.Drawing.Size(1131, 815);
        rtA_DropOffPanel1.Name = "rtA_DropOffPanel1";
        rtA_DropOffPanel1.Size = new System.Drawing.Size(1131, 1059);
        rtA_DropOffPanel1.TabIndex = 0;
        // 
        // tabManageDropOffs
        // 
        tabManageDropOffs.Controls.Add(pan_ManagedropOffs);
        tabManageDropOffs.Location = new System.Drawing.Point(8, 46);
        tabManageDropOffs.Margin = new System.Windows.Forms.Padding(4);
        tabManageDropOffs.Name = "tabManageDropOffs";
        tabManageDropOffs.Size = new System.Drawing.Size(1088, 1067);
        tabManageDropOffs.TabIndex = 3;
        tabManageDropOffs.Text = "onManageDropOffs";
        tabManageDropOffs.UseVisualStyleBackColor = true;
        // 
        // pan_ManagedropOffs
        // 
        pan_ManagedropOffs.Controls.Add(rtA_ManageDropOffsPanel1);
        pan_ManagedropOffs.Controls.Add(button1);
        pan_ManagedropOffs.Dock = System.Windows.Forms.DockStyle.Fill;
        pan_ManagedropOffs.Location = new System.Drawing.Point(0, 0);
        pan_ManagedropOffs.Margin = new System.Windows.Forms.Padding(4);
        pan_ManagedropOffs.Name = "pan_ManagedropOffs";
        pan_ManagedropOffs.Size = new System.Drawing.Size(1088, 1067);
        pan_ManagedropOffs.TabIndex = 1;
        // 
        // rtA_ManageDropOffsPanel1
        // 
        rtA_ManageDropOffsPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        rtA_ManageDropOffsPanel1.Location = new System.Drawing.Point(0, 0);
        rtA_ManageDropOffsPanel1.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
        rtA_ManageDropOffsPanel1.Name = "rtA_ManageDropOffsPanel1";
        rtA_ManageDropOffsPanel1.Size = new System.Drawing.Size(1088, 1067);
        rtA_ManageDropOffsPanel1.TabIndex = 5;
        // 
        // button1
        // 
        button1.Location = new System.Drawing.Point(701, 1175);
        button1.Margin = new System.Windows.Forms.Padding(4);
        button1.Name = "button1";
        button1.Size = new System.Drawing.Size(290, 58);
        button1.TabIndex = 4;
        button1.Text = "Update Transmitter";
        button1.UseVisualStyleBackColor = true;
        // 
        // tabManageKeyFiles
        // 
        tabManageKeyFiles.Controls.Add(panManageKeyFiles);
        tabManageKeyFiles.Location = new System.Drawing.Point(8, 46);
        tabManageKeyFiles.Margin = new System.Windows.Forms.Padding(4);
        tabManageKeyFiles.Name = "tabManageKeyFiles";
        tabManageKeyFiles.Size = new System.Drawing.Size(1088, 1067);
        tabManageKeyFiles.TabIndex = 4;
        tabManageKeyFiles.Text = "OnManageKeyfiles";
        tabManageKeyFiles.UseVisualStyleBackColor = true;
        // 
        // panManageKeyFiles
        // 
        panManageKeyFiles.Controls.Add(manageKeyFilesPanel);
        panManageKeyFiles.Dock = System.Windows.Forms.DockStyle.Fill;
        panManageKeyFiles.Location = new System.Drawing.Point(0, 0);
        panManageKeyFiles.Margin = new System.Windows.Forms.Padding(4);
        panManageKeyFiles.Name = "panManageKeyFiles";
        panManageKeyFiles.Size = new System.Drawing.Size(1088, 1067);
        panManageKeyFiles.TabIndex = 1;
        // 
        // manageKeyFilesPanel
        // 
        manageKeyFilesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        manageKeyFilesPanel.Location = new System.Drawing.Point(0, 0);
        manageKeyFilesPanel.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
        manageKeyFilesPanel.Name = "manageKeyFilesPanel";
        manageKeyFilesPanel.Size = new System.Drawing.Size(1088, 1067);
        manageKeyFilesPanel.TabIndex = 0;
        // 
        // RTA_MainPanel
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(13F, 32F);
        AutoScaleMode = AutoScaleMode.Font;
        BorderStyle = BorderStyle.FixedSingle;
        Controls.Add(tableLayoutPanel1);
        Margin = new Padding(4);
        Name = "RTA_MainPanel";
        Size = new Size(1728, 1245);
        tableLayoutPanel1.ResumeLayout(false);
        pan_MenuStrip.ResumeLayout(false);
        panel1.ResumeLayout(false);
        toolStrip1.ResumeLayout(false);
        toolStrip1.PerformLayout();
        pan_StatusStrip.ResumeLayout(false);
        pan_StatusStrip.PerformLayout();
        statusStrip.ResumeLayout(false);
        statusStrip.PerformLayout();
        pan_AppBoarder1.ResumeLayout(false);
        pan_AppColor.ResumeLayout(false);
        panSplitContainer.ResumeLayout(false);
        SplitContainer.Panel1.ResumeLayout(false);
        SplitContainer.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)SplitContainer).EndInit();
        SplitContainer.ResumeLayout(false);
        panel6.ResumeLayout(false);
        tableLayoutPanel2.ResumeLayout(false);
        panTabControl.ResumeLayout(false);
        tabControlUseCase.ResumeLayout(false);
        tabOnTransmitter.ResumeLayout(false);
        panel4.ResumeLayout(false);
        tabOnDropOff.ResumeLayout(false);
        panel5.ResumeLayout(false);
        tabManageDropOffs.ResumeLayout(false);
        pan_ManagedropOffs.ResumeLayout(false);
        tabManageKeyFiles.ResumeLayout(false);
        panManageKeyFiles.ResumeLayout(false);
        ResumeLayout(false);
    }

    #endregion
}
