using System.Drawing;
using System.Windows.Forms;
using DevUI.UserControls.DeviceSearch;

namespace DevUI.UserControls;

using WinForms;

// Repeat of IConfigWriterPanel (UserControls/IConfigWriterPanel.cs holds the one that is built,
// which ConfigWriterView uses and this panel implements): kept out of the build.
#if IConfigWriterPanel_REPEAT
public interface IConfigWriterPanel
{
    record edit(IEditField DeviceID, IEditField ProdNr, IEditField ProdDate, ICheckbox AutoIncrement,
        ICheckbox SetTime);

    record presets(IComboBox Text, IButton Show);

    record summary(ILabel Text, Action<bool> SetVisible);

    IButton Write { get; }
    edit Edit { get; }
    presets Presets { get; }
    summary Summary { get; }
    IDeviceSearchPanel DeviceSearch { get; }
}
#endif

/// <summary>
/// Exposes the panel's controls only through the IConfigWriterPanel interfaces, so the logic that
/// drives them never touches WinForms types directly.
/// </summary>
public class ConfigWriterPanel : UserControl, IConfigWriterPanel
{
    private System.ComponentModel.IContainer components;
    private TableLayoutPanel tableLayoutPanel1;
    private Panel panel1;
    private Panel panel2;
    private Button button1;
    private ComboBox combo_Presets;
    private LinkLabel ll_showPreset;
    private Label label1;
    private Label label2;
    private TextBox tb_ProductionDate;
    private Label label3;
    private TextBox tb_DeviceID;
    private CheckBox cb_autoIncrement;
    private Panel panel3;
    private Label lab_ConfigSummary;
    private Panel panel4;
    private Label lab_Title3;
    private Label lab_Title2;
    private Panel panel6;
    private Label label4;
    private ComboBox comboDeviceType;
    private LinkLabel linkLabel1;
    private Label lab_foundScope;
    private Button btn_Search;
    private CheckBox cb_DoDeviceSearch;
    private Label label5;
    private Label lab_SummaryTitle;
    private Label label7;
    private CheckBox cb_setDeviceTime;
    private TextBox tb_prodNumber;
    private Label label6;

    public IButton Write { get; }
    public IConfigWriterPanel.edit Edit { get; }
    public IConfigWriterPanel.presets Presets { get; }
    public IConfigWriterPanel.summary Summary { get; }
    public IDeviceSearchPanel DeviceSearch { get; }

    public ConfigWriterPanel()
    {
        InitializeComponent();
        // The named controls exist only after InitializeComponent has run, so every interface
        // wrapper is built after that call.
        DeviceSearch = new DeviceSearchPanel(cb_DoDeviceSearch.AsInterface(),
            lab_foundScope.AsInterface(),
            btn_Search.AsInterface(),
            comboDeviceType.AsInterface()
        );
        Summary = new IConfigWriterPanel.summary(
            lab_ConfigSummary.AsInterface(),
            isVisible =>
            {
                // Invoke marshals onto the UI thread, so callers may toggle visibility from any
                // thread; it blocks until done, and throws if the control's handle has not been
                // created yet.
                Invoke(() =>
                {
                    // The summary text and its title always show or hide together, so the panel
                    // never shows a title with no text under it.
                    lab_ConfigSummary.Visible = isVisible;
                    lab_SummaryTitle.Visible = isVisible;
                });
            }
        );
        Write = button1.AsInterface();
        Edit = new IConfigWriterPanel.edit(
            tb_DeviceID.AsInterface(),
            tb_prodNumber.AsInterface(),
            tb_ProductionDate.AsInterface(),
            cb_autoIncrement.AsInterface(),
            cb_setDeviceTime.AsInterface()
        );
        Presets = new IConfigWriterPanel.presets(combo_Presets.AsInterface(), ll_showPreset.AsInterface());
    }

    protected override void Dispose(bool disposing)
    {
        // The components container is never assigned in this class, so it stays null and only
        // base.Dispose releases the child controls.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        tableLayoutPanel1 = new TableLayoutPanel();
        panel1 = new Panel();
        lab_Title3 = new Label();
        panel4 = new Panel();
        combo_Presets = new ComboBox();
        ll_showPreset = new LinkLabel();
        label1 = new Label();
        panel3 = new Panel();
        cb_setDeviceTime = new CheckBox();
        tb_DeviceID = new TextBox();
        cb_autoIncrement = new CheckBox();
        label2 = new Label();
        tb_ProductionDate = new TextBox();
        label3 = new Label();
        panel2 = new Panel();
        label5 = new Label();
        lab_foundScope = new Label();
        btn_Search = new Button();
        cb_DoDeviceSearch = new CheckBox();
        label4 = new Label();
        comboDeviceType = new ComboBox();
        lab_Title2 = new Label();
        panel6 = new Panel();
        lab_SummaryTitle = new Label();
        lab_ConfigSummary = new Label();
        button1 = new Button();
        tb_prodNumber = new TextBox();
        label6 = new Label();
        tableLayoutPanel1.SuspendLayout();
        panel1.SuspendLayout();
        panel4.SuspendLayout();
        panel3.SuspendLayout();
        panel2.SuspendLayout();
        panel6.SuspendLayout();
        SuspendLayout();
        // 
        // tableLayoutPanel1
        // 
        tableLayoutPanel1.ColumnCount = 1;
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        tableLayoutPanel1.Controls.Add(panel1, 0, 0);
        tableLayoutPanel1.Controls.Add(panel2, 0, 1);
        tableLayoutPanel1.Controls.Add(panel6, 0, 2);
        tableLayoutPanel1.Dock = DockStyle.Fill;
        tableLayoutPanel1.Location = new Point(0, 0);
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        tableLayoutPanel1.RowCount = 3;
        tableLayoutPanel1.RowStyles.Add(new RowStyle());
        tableLayoutPanel1.RowStyles.Add(new RowStyle());
        tableLayoutPanel1.RowStyles.Add(new RowStyle());
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        tableLayoutPanel1.Size = new Size(757, 578);
        tableLayoutPanel1.TabIndex = 0;
        // 
        // panel1
        // 
        panel1.Controls.Add(lab_Title3);
        panel1.Controls.Add(panel4);
        panel1.Controls.Add(panel3);
        panel1.Dock = DockStyle.Top;
        panel1.Location = new Point(3, 3);
        panel1.Name = "panel1";
        panel1.Size = new Size(751, 289);
        panel1.TabIndex = 1;
        // 
        // lab_Title3
        // 
        lab_Title3.AutoSize = true;
        lab_Title3.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold, GraphicsUnit.Point);
        lab_Title3.Location = new Point(5, 7);
        lab_Title3.Name = "lab_Title3";
        lab_Title3.Size = new Size(196, 28);
        lab_Title3.TabIndex = 18;
        lab_Title3.Text = "Configuration Setup";
        // 
        // panel4
        // 
        panel4.Controls.Add(combo_Presets);
        panel4.Controls.Add(ll_showPreset);
        panel4.Controls.Add(label1);
        panel4.Location = new Point(9, 225);
        panel4.Name = "panel4";
        panel4.Size = new Size(679, 61);
        panel4.TabIndex = 10;
        // 
        // combo_Presets
        // 
        combo_Presets.DropDownStyle = ComboBoxStyle.DropDownList;
        combo_Presets.FormattingEnabled = true;
        combo_Presets.Location = new Point(138, 14);
        combo_Presets.Name = "combo_Presets";
        combo_Presets.Size = new Size(356, 33);
        combo_Presets.TabIndex = 0;
        // 
        // ll_showPreset
        // 
        ll_showPreset.AutoSize = true;
        ll_showPreset.Location = new Point(511, 22);
        ll_showPreset.Name = "ll_showPreset";
        ll_showPreset.Size = new Size(148, 25);
        ll_showPreset.TabIndex = 1;
        ll_showPreset.TabStop = true;
        ll_showPreset.Text = "Show Parameters";
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Location = new Point(9, 16);
        label1.Name = "label1";
        label1.Size = new Size(121, 25);
        label1.TabIndex = 2;
        label1.Text = "Configuration";
        // 
        // panel3
        // 
        panel3.Controls.Add(tb_prodNumber);
        panel3.Controls.Add(label6);
        panel3.Controls.Add(cb_setDeviceTime);
        panel3.Controls.Add(tb_DeviceID);
        panel3.Controls.Add(cb_autoIncrement);
        panel3.Controls.Add(label2);
        panel3.Controls.Add(tb_ProductionDate);
        panel3.Controls.Add(label3);
        panel3.Location = new Point(13, 55);
        panel3.Name = "panel3";
        panel3.Size = new Size(628, 164);
        panel3.TabIndex = 8;
        // 
        // cb_setDeviceTime
        // 
        cb_setDeviceTime.AutoSize = true;
        cb_setDeviceTime.Checked = true;
        cb_setDeviceTime.CheckState = CheckState.Checked;
        cb_setDeviceTime.Location = new Point(164, 113);
        cb_setDeviceTime.Name = "cb_setDeviceTime";
        cb_setDeviceTime.Size = new Size(163, 29);
        cb_setDeviceTime.TabIndex = 10;
        cb_setDeviceTime.Text = "Set Device Time";
        cb_setDeviceTime.UseVisualStyleBackColor = true;
        // 
        // tb_DeviceID
        // 
        tb_DeviceID.Location = new Point(164, 5);
        tb_DeviceID.Name = "tb_DeviceID";
        tb_DeviceID.Size = new Size(150, 31);
        tb_DeviceID.TabIndex = 4;
        // 
        // cb_autoIncrement
        // 
        cb_autoIncrement.AutoSize = true;
        cb_autoIncrement.Checked = true;
        cb_autoIncrement.CheckState = CheckState.Checked;
        cb_autoIncrement.Location = new Point(328, 6);
        cb_autoIncrement.Name = "cb_autoIncrement";
        cb_autoIncrement.Size = new Size(161, 29);
        cb_autoIncrement.TabIndex = 7;
        cb_autoIncrement.Text = "Auto Increment";
        cb_autoIncrement.UseVisualStyleBackColor = true;
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.Location = new Point(8, 8);
        label2.Name = "label2";
        label2.Size = new Size(80, 25);
        label2.TabIndex = 3;
        label2.Text = "Collar ID";
        // 
        // tb_ProductionDate
        // 
        tb_ProductionDate.Location = new Point(164, 76);
        tb_ProductionDate.Name = "tb_ProductionDate";
        tb_ProductionDate.Size = new Size(150, 31);
        tb_ProductionDate.TabIndex = 6;
        // 
        // label3
        // 
        label3.AutoSize = true;
        label3.Location = new Point(8, 80);
        label3.Name = "label3";
        label3.Size = new Size(141, 25);
        label3.TabIndex = 5;
        label3.Text = "Production Date";
        // 
        // panel2
        // 
        panel2.Controls.Add(label5);
        panel2.Controls.Add(lab_foundScope);
        panel2.Controls.Add(btn_Search);
        panel2.Controls.Add(cb_DoDeviceSearch);
        panel2.Controls.Add(label4);
        panel2.Controls.Add(comboDeviceType);
        panel2.Controls.Add(lab_Title2);
        panel2.Dock = DockStyle.Top;
        panel2.Location = new Point(3, 298);
        panel2.Name = "panel2";
        panel2.Size = new Size(751, 197);
        panel2.TabIndex = 2;
        // 
        // label5
        // 
        label5.AutoSize = true;
        label5.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold, GraphicsUnit.Point);
        label5.Location = new Point(46, 158);
        label5.Name = "label5";
        label5.Size = new Size(100, 28);
        label5.TabIndex = 23;
        label5.Text = "Selected: ";
        // 
        // lab_foundScope
        // 
        lab_foundScope.AutoSize = true;
        lab_foundScope.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point);
        lab_foundScope.Location = new Point(150, 159);
        lab_foundScope.Name = "lab_foundScope";
        lab_foundScope.Size = new Size(249, 28);
        lab_foundScope.TabIndex = 22;
        lab_foundScope.Text = "Write ID [Preset] to [Scope]";
        // 
        // btn_Search
        // 
        btn_Search.Location = new Point(534, 151);
        btn_Search.Name = "btn_Search";
        btn_Search.Size = new Size(194, 44);
        btn_Search.TabIndex = 20;
        btn_Search.Text = "Device Search";
        btn_Search.UseVisualStyleBackColor = true;
        // 
        // cb_DoDeviceSearch
        // 
        cb_DoDeviceSearch.AutoSize = true;
        cb_DoDeviceSearch.Checked = true;
        cb_DoDeviceSearch.CheckState = CheckState.Checked;
        cb_DoDeviceSearch.Location = new Point(152, 105);
        cb_DoDeviceSearch.Name = "cb_DoDeviceSearch";
        cb_DoDeviceSearch.Size = new Size(205, 29);
        cb_DoDeviceSearch.TabIndex = 21;
        cb_DoDeviceSearch.Text = "Only Specific Devices";
        cb_DoDeviceSearch.UseVisualStyleBackColor = true;
        // 
        // label4
        // 
        label4.AutoSize = true;
        label4.Location = new Point(25, 67);
        label4.Name = "label4";
        label4.Size = new Size(106, 25);
        label4.TabIndex = 20;
        label4.Text = "Device Type";
        // 
        // comboDeviceType
        // 
        comboDeviceType.DropDownStyle = ComboBoxStyle.DropDownList;
        comboDeviceType.FormattingEnabled = true;
        comboDeviceType.Location = new Point(150, 64);
        comboDeviceType.Name = "comboDeviceType";
        comboDeviceType.Size = new Size(260, 33);
        comboDeviceType.TabIndex = 19;
        // 
        // lab_Title2
        // 
        lab_Title2.AutoSize = true;
        lab_Title2.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold, GraphicsUnit.Point);
        lab_Title2.Location = new Point(9, 15);
        lab_Title2.Name = "lab_Title2";
        lab_Title2.Size = new Size(199, 28);
        lab_Title2.TabIndex = 18;
        lab_Title2.Text = "Configuration Target";
        // 
        // panel6
        // 
        panel6.Controls.Add(lab_SummaryTitle);
        panel6.Controls.Add(lab_ConfigSummary);
        panel6.Controls.Add(button1);
        panel6.Dock = DockStyle.Fill;
        panel6.Location = new Point(3, 501);
        panel6.Name = "panel6";
        panel6.Size = new Size(751, 80);
        panel6.TabIndex = 4;
        // 
        // lab_SummaryTitle
        // 
        lab_SummaryTitle.AutoSize = true;
        lab_SummaryTitle.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold, GraphicsUnit.Point);
        lab_SummaryTitle.Location = new Point(57, 17);
        lab_SummaryTitle.Name = "lab_SummaryTitle";
        lab_SummaryTitle.Size = new Size(83, 28);
        lab_SummaryTitle.TabIndex = 25;
        lab_SummaryTitle.Text = "Config: ";
        // 
        // lab_ConfigSummary
        // 
        lab_ConfigSummary.AutoSize = true;
        lab_ConfigSummary.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point);
        lab_ConfigSummary.Location = new Point(150, 18);
        lab_ConfigSummary.Name = "lab_ConfigSummary";
        lab_ConfigSummary.Size = new Size(249, 28);
        lab_ConfigSummary.TabIndex = 24;
        lab_ConfigSummary.Text = "Write ID [Preset] to [Scope]";
        // 
        // button1
        // 
        button1.BackColor = SystemColors.Control;
        button1.FlatAppearance.BorderSize = 2;
        button1.FlatStyle = FlatStyle.Flat;
        button1.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold, GraphicsUnit.Point);
        button1.ForeColor = SystemColors.ActiveCaptionText;
        button1.Location = new Point(534, 6);
        button1.Name = "button1";
        button1.Size = new Size(194, 52);
        button1.TabIndex = 3;
        button1.Text = "Write";
        button1.UseVisualStyleBackColor = false;
        // 
        // tb_prodNumber
        // 
        tb_prodNumber.Location = new Point(164, 40);
        tb_prodNumber.Name = "tb_prodNumber";
        tb_prodNumber.Size = new Size(150, 31);
        tb_prodNumber.TabIndex = 12;
        // 
        // label6
        // 
        label6.AutoSize = true;
        label6.Location = new Point(8, 43);
        label6.Name = "label6";
        label6.Size = new Size(123, 25);
        label6.TabIndex = 11;
        label6.Text = "Production Nr";
        // 
        // ConfigWriterPanel
        // 
        Controls.Add(tableLayoutPanel1);
        MinimumSize = new Size(757, 517);
        Name = "ConfigWriterPanel";
        Size = new Size(757, 578);
        tableLayoutPanel1.ResumeLayout(false);
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        panel4.ResumeLayout(false);
        panel4.PerformLayout();
        panel3.ResumeLayout(false);
        panel3.PerformLayout();
        panel2.ResumeLayout(false);
        panel2.PerformLayout();
        panel6.ResumeLayout(false);
        panel6.PerformLayout();
        ResumeLayout(false);
    }
}
