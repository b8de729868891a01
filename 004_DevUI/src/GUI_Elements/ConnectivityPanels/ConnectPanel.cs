/*
 * A WinForms control that puts a connection-type drop-down beside a tab control with one page each
 * for RF, USB and BLE. The constructor builds the child controls, hands the tab control to
 * Virtualize inside pan_TabControl, and exposes the drop-down as an IComboBox. Callers use
 * SelectCommType to switch pages through the virtualized wrapper, and use the RF, USB and BLE
 * properties to reach the sub-panels through their interfaces.
 */
#region

using System.ComponentModel;
using DevUI.GUI_ControlTypes;
using DevUI.UserControls.ConnectedDevices;
using DevUI.WinForms;
using NorleRo;
using NorleRo.Types;

#endregion

namespace DevUI.GUI_Elements.ConnectivityPanels;

public class ConnectPanel : UserControl, IConnectPanel
{
    #region Private fields

    private TabControlVirtualizer tabControl;
    private TableLayoutPanel tableLayoutPanel;
    private Panel pan_TabControl;
    private TabControl virtualTabControl;
    private TabPage tab_RFConnectivity;
    private TabPage tab_USBConnectivity;

    #endregion

    #region Constructors

    public ConnectPanel()
    {
        InitializeComponent();
        // This must run after InitializeComponent, because both controls are null until then.
        // Every later page switch goes through the returned wrapper, not through
        // virtualTabControl.
        tabControl = virtualTabControl.Virtualize(pan_TabControl);
        CommTypeSelect = comboBox.AsInterfaceOld();
        AutoSize = true;
        AutoSizeMode = AutoSizeMode.GrowAndShrink;
    }

    #endregion

    #region Public Properties

    public IRFConnectPanel RF => rfConnectPanel;
    public IUSBConnectPanel USB => usbConnectPanel;
    public IBLEConnectPanel BLE => bleConnectPanel;

    public IComboBox CommTypeSelect { get; }

    #endregion

    #region Public functions

    /// <summary>
    /// Pages are matched by their Name through the wrapper. UHF opens the RF page.
    /// </summary>
    public void SelectCommType(CommType commType)
    {
        // Any CommType without a case here leaves the current page as it is.
        switch (commType)
        {
            case CommType.USB:
                tabControl.SelectTab(tab_USBConnectivity.Name);
                break;
            case CommType.UHF:
                tabControl.SelectTab(tab_RFConnectivity.Name);
                break;
            case CommType.BLE:
                tabControl.SelectTab(tab_BLEConnectivity.Name);
                break;
        }
    }

    #endregion

    #region Win Form generated code

    private IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Disposing also lets the base class release the child controls.
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    private TabPage tab_BLEConnectivity;
    private ComboBox comboBox;
    private RFConnectPanel rfConnectPanel;
    private USBConnectPanel usbConnectPanel;
    private BLEConnectPanel bleConnectPanel;

    private void InitializeComponent()
    {
        tableLayoutPanel = new TableLayoutPanel();
        pan_TabControl = new Panel();
        virtualTabControl = new TabControl();
        tab_RFConnectivity = new TabPage();
        rfConnectPanel = new RFConnectPanel();
        tab_USBConnectivity = new TabPage();
        usbConnectPanel = new USBConnectPanel();
        tab_BLEConnectivity = new TabPage();
        bleConnectPanel = new BLEConnectPanel();
        comboBox = new ComboBox();
        tableLayoutPanel.SuspendLayout();
        pan_TabControl.SuspendLayout();
        virtualTabControl.SuspendLayout();
        tab_RFConnectivity.SuspendLayout();
        tab_USBConnectivity.SuspendLayout();
        tab_BLEConnectivity.SuspendLayout();
        SuspendLayout();
        // 
        // tableLayoutPanel
        // 
        tableLayoutPanel.AutoSize = true;
        tableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        tableLayoutPanel.ColumnCount = 2;
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanel.Controls.Add(pan_TabControl, 1, 0);
        tableLayoutPanel.Controls.Add(comboBox, 0, 0);
        tableLayoutPanel.Dock = DockStyle.Top;
        tableLayoutPanel.Location = new Point(0, 0);
        tableLayoutPanel.Name = "tableLayoutPanel";
        tableLayoutPanel.RowCount = 1;
        tableLayoutPanel.RowStyles.Add(new RowStyle());
        tableLayoutPanel.Size = new Size(997, 74);
        tableLayoutPanel.TabIndex = 0;
        // 
        // pan_TabControl
        // 
        pan_TabControl.AutoSize = true;
        pan_TabControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        pan_TabControl.Controls.Add(virtualTabControl);
        pan_TabControl.Dock = DockStyle.Fill;
        pan_TabControl.Location = new Point(100, 0);
        pan_TabControl.Margin = new Padding(0);
        pan_TabControl.Name = "pan_TabControl";
        pan_TabControl.Size = new Size(897, 74);
        pan_TabControl.TabIndex = 0;
        // 
        // virtualTabControl
        // 
        virtualTabControl.Controls.Add(tab_RFConnectivity);
        virtualTabControl.Controls.Add(tab_USBConnectivity);
        virtualTabControl.Controls.Add(tab_BLEConnectivity);
        virtualTabControl.Dock = DockStyle.Top;
        virtualTabControl.Location = new Point(0, 0);
        virtualTabControl.Name = "virtualTabControl";
        virtualTabControl.SelectedIndex = 0;
        virtualTabControl.Size = new Size(897, 74);
        virtualTabControl.TabIndex = 0;
        // 
        // tab_RFConnectivity
        // 
        tab_RFConnectivity.Controls.Add(rfConnectPanel);
        tab_RFConnectivity.Location = new Point(4, 34);
        tab_RFConnectivity.Name = "tab_RFConnectivity";
        tab_RFConnectivity.Padding = new Padding(3);
        tab_RFConnectivity.Size = new Size(889, 36);
        tab_RFConnectivity.TabIndex = 0;
        tab_RFConnectivity.Text = "on RF";
        tab_RFConnectivity.UseVisualStyleBackColor = true;
        // 
        // rfConnectPanel
        // 
        rfConnectPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        rfConnectPanel.Dock = DockStyle.Top;
        rfConnectPanel.Location = new Point(3, 3);
        rfConnectPanel.Name = "rfConnectPanel";
        rfConnectPanel.Size = new Size(883, 34);
        rfConnectPanel.TabIndex = 0;
        // 
        // tab_USBConnectivity
        // 
        tab_USBConnectivity.Controls.Add(usbConnectPanel);
        tab_USBConnectivity.Location = new Point(4, 34);
        tab_USBConnectivity.Name = "tab_USBConnectivity";
        tab_USBConnectivity.Padding = new Padding(3);
        tab_USBConnectivity.Size = new Size(889, 36);
        tab_USBConnectivity.TabIndex = 1;
        tab_USBConnectivity.Text = "on USB";
        tab_USBConnectivity.UseVisualStyleBackColor = true;
        // 
        // usbConnectPanel
        // 
        usbConnectPanel.Dock = DockStyle.Top;
        usbConnectPanel.Location = new Point(3, 3);
        usbConnectPanel.Name = "usbConnectPanel";
        usbConnectPanel.Size = new Size(883, 35);
        usbConnectPanel.TabIndex = 0;
        // 
        // tab_BLEConnectivity
        // 
        tab_BLEConnectivity.Controls.Add(bleConnectPanel);
        tab_BLEConnectivity.Location = new Point(4, 34);
        tab_BLEConnectivity.Name = "tab_BLEConnectivity";
        tab_BLEConnectivity.Padding = new Padding(3);
        tab_BLEConnectivity.Size = new Size(889, 36);
        tab_BLEConnectivity.TabIndex = 2;
        tab_BLEConnectivity.Text = "on BLE";
        tab_BLEConnectivity.UseVisualStyleBackColor = true;
        // 
        // bleConnectPanel
        // 
        bleConnectPanel.Dock = DockStyle.Top;
        bleConnectPanel.Location = new Point(3, 3);
        bleConnectPanel.Name = "bleConnectPanel";
        bleConnectPanel.Size = new Size(883, 34);
        bleConnectPanel.TabIndex = 0;
        // 
        // comboBox
        // 
        comboBox.AutoCompleteCustomSource.AddRange(new[] { "RF", "USB" });
        comboBox.Dock = DockStyle.Top;
        comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBox.FormattingEnabled = true;
        comboBox.Location = new Point(3, 3);
        comboBox.Name = "comboBox";
        comboBox.Size = new Size(94, 33);
        comboBox.TabIndex = 1;
        // 
        // ConnectPanel
        // 
        AutoScaleDimensions = new SizeF(10F, 25F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(tableLayoutPanel);
        Name = "ConnectPanel";
        Size = new Size(997, 74);
        tableLayoutPanel.ResumeLayout(false);
        tableLayoutPanel.PerformLayout();
        pan_TabControl.ResumeLayout(false);
        virtualTabControl.ResumeLayout(false);
        tab_RFConnectivity.ResumeLayout(false);
        tab_USBConnectivity.ResumeLayout(false);
        tab_BLEConnectivity.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion
}
