using DevUI.WinForms;

namespace DevUI.UserControls.DeviceSearch;

public class DeviceConnectPanel : System.Windows.Forms.UserControl, IDeviceConnectPanel
{
    public IDeviceConnectPanel.display Display { get; }
    public IDeviceConnectPanel.rfConnect RF { get; }
    public WinForms.IComboBox USB { get; }
    public WinForms.ILabel LastDevice { get; }
    public IDeviceConnectPanel.bleConnect BLE { get; }
    public WinForms.IComboBox ModeSelect { get; }

    #region Windows Designer
    public DeviceConnectPanel() : base()
    {
        InitializeComponent();

        this.ModeSelect = cb_Mode.AsInterface();
        var virtualizer = new GUI_ControlTypes.TabControlVirtualizer(virtualTabControl, pan_TabControl);

        this.Display = new(
            RF: () => virtualizer.SelectTab(tab_RFConnectivity),
            BLE: () => virtualizer.SelectTab(tab_BLEConnectivity),
            USB: () => virtualizer.SelectTab(tab_USBConnectivity)
        );
        RF = new(
            TypeSelect: cb_RFTypes.AsInterface(),
            Connect: btn_RFConnect.AsInterface()
        );
        BLE = new(
            Devices: cb_BLE.AsInterface(),
            Connect: btn_BLE_Connect.AsInterface(),
            Refresh: btn_refreshBLE.AsInterface(),
            Info: lab_BleAdded.AsInterface()
        );
        lab_BleAdded.Text = "";
        USB = cb_USB.AsInterface();

        LastDevice = lab_foundScope.AsInterface();
    }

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
    private System.ComponentModel.IContainer components = null;
    private void InitializeComponent()
    {
        this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.pan_TabControl = new System.Windows.Forms.Panel();
        this.virtualTabControl = new System.Windows.Forms.TabControl();
        this.tab_RFConnectivity = new System.Windows.Forms.TabPage();
        this.panel2 = new System.Windows.Forms.Panel();
        this.btn_RFConnect = new System.Windows.Forms.Button();
        this.cb_RFTypes = new System.Windows.Forms.ComboBox();
        this.tab_USBConnectivity = new System.Windows.Forms.TabPage();
        this.panel3 = new System.Windows.Forms.Panel();
        this.cb_USB = new System.Windows.Forms.ComboBox();
        this.tab_BLEConnectivity = new System.Windows.Forms.TabPage();
        this.panel4 = new System.Windows.Forms.Panel();
        this.btn_refreshBLE = new System.Windows.Forms.Button();
        this.btn_BLE_Connect = new System.Windows.Forms.Button();
        this.cb_BLE = new System.Windows.Forms.ComboBox();
        this.cb_Mode = new System.Windows.Forms.ComboBox();
        this.panel1 = new System.Windows.Forms.Panel();
        this.label5 = new System.Windows.Forms.Label();
        this.lab_foundScope = new System.Windows.Forms.Label();
        this.lab_BleAdded = new System.Windows.Forms.Label();
        this.tableLayoutPanel1.SuspendLayout();
        this.tableLayoutPanel.SuspendLayout();
        this.pan_TabControl.SuspendLayout();
        this.virtualTabControl.SuspendLayout();
        this.tab_RFConnectivity.SuspendLayout();
        this.panel2.SuspendLayout();
        this.tab_USBConnectivity.SuspendLayout();
        this.panel3.SuspendLayout();
        this.tab_BLEConnectivity.SuspendLayout();
        this.panel4.SuspendLayout();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // tableLayoutPanel1
        // 
        this.tableLayoutPanel1.ColumnCount = 1;
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel, 0, 0);
        this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
        this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
        this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        this.tableLayoutPanel1.RowCount = 2;
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel1.Size = new System.Drawing.Size(1075, 152);
        this.tableLayoutPanel1.TabIndex = 0;
        // 
        // tableLayoutPanel
        // 
        this.tableLayoutPanel.AutoSize = true;
        this.tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanel.ColumnCount = 2;
        this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanel.Controls.Add(this.pan_TabControl, 1, 0);
        this.tableLayoutPanel.Controls.Add(this.cb_Mode, 0, 0);
        this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.tableLayoutPanel.Location = new System.Drawing.Point(3, 3);
        this.tableLayoutPanel.Name = "tableLayoutPanel";
        this.tableLayoutPanel.RowCount = 1;
        this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanel.Size = new System.Drawing.Size(1069, 85);
        this.tableLayoutPanel.TabIndex = 1;
        // 
        // pan_TabControl
        // 
        this.pan_TabControl.AutoSize = true;
        this.pan_TabControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.pan_TabControl.Controls.Add(this.virtualTabControl);
        this.pan_TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pan_TabControl.Location = new System.Drawing.Point(115, 0);
        this.pan_TabControl.Margin = new System.Windows.Forms.Padding(15, 0, 0, 0);
        this.pan_TabControl.Name = "pan_TabControl";
        this.pan_TabControl.Size = new System.Drawing.Size(954, 85);
        this.pan_TabControl.TabIndex = 0;
        // 
        // virtualTabControl
        // 
        this.virtualTabControl.Controls.Add(this.tab_RFConnectivity);
        this.virtualTabControl.Controls.Add(this.tab_USBConnectivity);
        this.virtualTabControl.Controls.Add(this.tab_BLEConnectivity);
        this.virtualTabControl.Dock = System.Windows.Forms.DockStyle.Top;
        this.virtualTabControl.Location = new System.Drawing.Point(0, 0);
        this.virtualTabControl.Name = "virtualTabControl";
        this.virtualTabControl.SelectedIndex = 0;
        this.virtualTabControl.Size = new System.Drawing.Size(954, 85);
        this.virtualTabControl.TabIndex = 0;
        // 
        // tab_RFConnectivity
        // 
        this.tab_RFConnectivity.Controls.Add(this.panel2);
        this.tab_RFConnectivity.Location = new System.Drawing.Point(4, 34);
        this.tab_RFConnectivity.Name = "tab_RFConnectivity";
        this.tab_RFConnectivity.Padding = new System.Windows.Forms.Padding(3);
        this.tab_RFConnectivity.Size = new System.Drawing.Size(946, 47);
        this.tab_RFConnectivity.TabIndex = 0;
        this.tab_RFConnectivity.Text = "on RF";
        this.tab_RFConnectivity.UseVisualStyleBackColor = true;
        // 
        // panel2
        // 
        this.panel2.Controls.Add(this.btn_RFConnect);
        this.panel2.Controls.Add(this.cb_RFTypes);
        this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
        this.panel2.Location = new System.Drawing.Point(3, 3);
        this.panel2.Margin = new System.Windows.Forms.Padding(0);
        this.panel2.Name = "panel2";
        this.panel2.Size = new System.Drawing.Size(940, 42);
        this.panel2.TabIndex = 0;
        // 
        // btn_RFConnect
        // 
        this.btn_RFConnect.Location = new System.Drawing.Point(331, 2);
        this.btn_RFConnect.Name = "btn_RFConnect";
        this.btn_RFConnect.Size = new System.Drawing.Size(180, 34);
        this.btn_RFConnect.TabIndex = 1;
        this.btn_RFConnect.Text = "Connect";
        this.btn_RFConnect.UseVisualStyleBackColor = true;
        // 
        // cb_RFTypes
        // 
        this.cb_RFTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cb_RFTypes.FormattingEnabled = true;
        this.cb_RFTypes.Location = new System.Drawing.Point(3, 3);
        this.cb_RFTypes.Name = "cb_RFTypes";
        this.cb_RFTypes.Size = new System.Drawing.Size(322, 33);
        this.cb_RFTypes.TabIndex = 0;
        // 
        // tab_USBConnectivity
        // 
        this.tab_USBConnectivity.Controls.Add(this.panel3);
        this.tab_USBConnectivity.Location = new System.Drawing.Point(4, 34);
        this.tab_USBConnectivity.Name = "tab_USBConnectivity";
        this.tab_USBConnectivity.Padding = new System.Windows.Forms.Padding(3);
        this.tab_USBConnectivity.Size = new System.Drawing.Size(946, 47);
        this.tab_USBConnectivity.TabIndex = 1;
        this.tab_USBConnectivity.Text = "on USB";
        this.tab_USBConnectivity.UseVisualStyleBackColor = true;
        // 
        // panel3
        // 
        this.panel3.Controls.Add(this.cb_USB);
        this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
        this.panel3.Location = new System.Drawing.Point(3, 3);
        this.panel3.Name = "panel3";
        this.panel3.Size = new System.Drawing.Size(940, 42);
        this.panel3.TabIndex = 1;
        // 
        // cb_USB
        // 
        this.cb_USB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cb_USB.FormattingEnabled = true;
        this.cb_USB.Location = new System.Drawing.Point(3, 1);
        this.cb_USB.Name = "cb_USB";
        this.cb_USB.Size = new System.Drawing.Size(497, 33);
        this.cb_USB.TabIndex = 1;
        // 
        // tab_BLEConnectivity
        // 
        this.tab_BLEConnectivity.Controls.Add(this.panel4);
        this.tab_BLEConnectivity.Location = new System.Drawing.Point(4, 34);
        this.tab_BLEConnectivity.Name = "tab_BLEConnectivity";
        this.tab_BLEConnectivity.Padding = new System.Windows.Forms.Padding(3);
        this.tab_BLEConnectivity.Size = new System.Drawing.Size(946, 47);
        this.tab_BLEConnectivity.TabIndex = 2;
        this.tab_BLEConnectivity.Text = "on BLE";
        this.tab_BLEConnectivity.UseVisualStyleBackColor = true;
        // 
        // panel4
        // 
        this.panel4.Controls.Add(this.lab_BleAdded);
        this.panel4.Controls.Add(this.btn_refreshBLE);
        this.panel4.Controls.Add(this.btn_BLE_Connect);
        this.panel4.Controls.Add(this.cb_BLE);
        this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
        this.panel4.Location = new System.Drawing.Point(3, 3);
        this.panel4.Name = "panel4";
        this.panel4.Size = new System.Drawing.Size(940, 44);
        this.panel4.TabIndex = 1;
        // 
        // btn_refreshBLE
        // 
        this.btn_refreshBLE.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btn_refreshBLE.Location = new System.Drawing.Point(408, 4);
        this.btn_refreshBLE.Name = "btn_refreshBLE";
        this.btn_refreshBLE.Size = new System.Drawing.Size(180, 33);
        this.btn_refreshBLE.TabIndex = 4;
        this.btn_refreshBLE.Text = "Refresh";
        this.btn_refreshBLE.UseVisualStyleBackColor = true;
        // 
        // btn_BLE_Connect
        // 
        this.btn_BLE_Connect.Location = new System.Drawing.Point(596, 4);
        this.btn_BLE_Connect.Name = "btn_BLE_Connect";
        this.btn_BLE_Connect.Size = new System.Drawing.Size(180, 34);
        this.btn_BLE_Connect.TabIndex = 3;
        this.btn_BLE_Connect.Text = "Connect";
        this.btn_BLE_Connect.UseVisualStyleBackColor = true;
        // 
        // cb_BLE
        // 
        this.cb_BLE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cb_BLE.FormattingEnabled = true;
        this.cb_BLE.Location = new System.Drawing.Point(3, 3);
        this.cb_BLE.Name = "cb_BLE";
        this.cb_BLE.Size = new System.Drawing.Size(400, 33);
        this.cb_BLE.TabIndex = 2;
        // 
        // cb_Mode
        // 
        this.cb_Mode.AutoCompleteCustomSource.AddRange(new string[] {
        "RF",
        "USB"});
        this.cb_Mode.Dock = System.Windows.Forms.DockStyle.Top;
        this.cb_Mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cb_Mode.FormattingEnabled = true;
        this.cb_Mode.Location = new System.Drawing.Point(3, 3);
        this.cb_Mode.Name = "cb_Mode";
        this.cb_Mode.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        this.cb_Mode.Size = new System.Drawing.Size(94, 33);
        this.cb_Mode.TabIndex = 1;
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.label5);
        this.panel1.Controls.Add(this.lab_foundScope);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panel1.Location = new System.Drawing.Point(0, 91);
        this.panel1.Margin = new System.Windows.Forms.Padding(0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(1075, 61);
        this.panel1.TabIndex = 2;
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
        this.label5.Location = new System.Drawing.Point(9, 8);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(100, 28);
        this.label5.TabIndex = 31;
        this.label5.Text = "Selected: ";
        // 
        // lab_foundScope
        // 
        this.lab_foundScope.AutoSize = true;
        this.lab_foundScope.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
        this.lab_foundScope.Location = new System.Drawing.Point(124, 8);
        this.lab_foundScope.Name = "lab_foundScope";
        this.lab_foundScope.Size = new System.Drawing.Size(60, 28);
        this.lab_foundScope.TabIndex = 30;
        this.lab_foundScope.Text = "None";
        // 
        // lab_BleAdded
        // 
        this.lab_BleAdded.AutoSize = true;
        this.lab_BleAdded.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
        this.lab_BleAdded.Location = new System.Drawing.Point(794, 14);
        this.lab_BleAdded.Name = "lab_BleAdded";
        this.lab_BleAdded.Size = new System.Drawing.Size(113, 18);
        this.lab_BleAdded.TabIndex = 5;
        this.lab_BleAdded.Text = "2 New Devices";
        // 
        // DeviceConnectPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.tableLayoutPanel1);
        this.Margin = new System.Windows.Forms.Padding(0);
        this.Name = "DeviceConnectPanel";
        this.Size = new System.Drawing.Size(1075, 152);
        this.tableLayoutPanel1.ResumeLayout(false);
        this.tableLayoutPanel1.PerformLayout();
        this.tableLayoutPanel.ResumeLayout(false);
        this.tableLayoutPanel.PerformLayout();
        this.pan_TabControl.ResumeLayout(false);
        this.virtualTabControl.ResumeLayout(false);
        this.tab_RFConnectivity.ResumeLayout(false);
        this.panel2.ResumeLayout(false);
        this.tab_USBConnectivity.ResumeLayout(false);
        this.panel3.ResumeLayout(false);
        this.tab_BLEConnectivity.ResumeLayout(false);
        this.panel4.ResumeLayout(false);
        this.panel4.PerformLayout();
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.ResumeLayout(false);

    }
    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
    private System.Windows.Forms.Panel pan_TabControl;
    private System.Windows.Forms.TabControl virtualTabControl;
    private System.Windows.Forms.TabPage tab_RFConnectivity;
    private System.Windows.Forms.TabPage tab_USBConnectivity;
    private System.Windows.Forms.TabPage tab_BLEConnectivity;
    private System.Windows.Forms.ComboBox cb_Mode;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.Panel panel4;
    private System.Windows.Forms.ComboBox cb_RFTypes;
    private System.Windows.Forms.Button btn_RFConnect;
    private System.Windows.Forms.ComboBox cb_USB;
    private System.Windows.Forms.Button btn_BLE_Connect;
    private System.Windows.Forms.ComboBox cb_BLE;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label lab_foundScope;
    private System.Windows.Forms.Button btn_refreshBLE;
    private System.Windows.Forms.Label lab_BleAdded;
}
