/*
 * Lays out a designer-built template of labels, a device-type drop-down list, a pre-checked device
 * filter box, folder and abort links, a Download button and a small group panel; no event handlers
 * are attached.
 */
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Formatters;

namespace DevUI.Templates;

public class LabelsAndTitles : UserControl
{
	private System.ComponentModel.IContainer components;
	private Panel panel1;
	private Label lab_Connected;
	private Label label2;
	private Label lab_Folder;
	private LinkLabel link_Folder;
	private LinkLabel ll_Abort;
	private Button btn_Start;
	private CheckBox cb_DoDeviceSearch;
	private Label label4;
	private ComboBox comboDeviceType;
	/// <summary>
	/// Borderless, read-only and right-to-left, with no scroll bars.
	/// </summary>
	private RichTextBox rtb_UpdateInfo;
	private Panel panel4;
	private TextBox textBox1;
	private RichTextBox richTextBox2;
	private Label label1;

	public LabelsAndTitles()
	{
		InitializeComponent();
	}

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
		this.panel1 = new Panel();
		this.rtb_UpdateInfo = new RichTextBox();
		this.cb_DoDeviceSearch = new CheckBox();
		this.label4 = new Label();
		this.comboDeviceType = new ComboBox();
		this.lab_Folder = new Label();
		this.link_Folder = new LinkLabel();
		this.ll_Abort = new LinkLabel();
		this.btn_Start = new Button();
		this.lab_Connected = new Label();
		this.label2 = new Label();
		this.panel4 = new Panel();
		this.textBox1 = new TextBox();
		this.richTextBox2 = new RichTextBox();
		this.label1 = new Label();
		this.panel1.SuspendLayout();
		this.panel4.SuspendLayout();
		this.SuspendLayout();
		// 
		// panel1
		// 
		this.panel1.Controls.Add(this.panel4);
		this.panel1.Controls.Add(this.rtb_UpdateInfo);
		this.panel1.Controls.Add(this.cb_DoDeviceSearch);
		this.panel1.Controls.Add(this.label4);
		this.panel1.Controls.Add(this.comboDeviceType);
		this.panel1.Controls.Add(this.lab_Folder);
		this.panel1.Controls.Add(this.link_Folder);
		this.panel1.Controls.Add(this.ll_Abort);
		this.panel1.Controls.Add(this.btn_Start);
		this.panel1.Controls.Add(this.lab_Connected);
		this.panel1.Controls.Add(this.label2);
		this.panel1.Dock = DockStyle.Fill;
		this.panel1.Location = new Point(0, 0);
		this.panel1.Name = "panel1";
		this.panel1.Size = new Size(1422, 1260);
		this.panel1.TabIndex = 0;
		// 
		// rtb_UpdateInfo
		// 
		this.rtb_UpdateInfo.BackColor = SystemColors.ButtonHighlight;
		this.rtb_UpdateInfo.BorderStyle = BorderStyle.None;
		this.rtb_UpdateInfo.Font = new Font("Segoe UI", 9F, FontStyle.Italic, GraphicsUnit.Point);
		this.rtb_UpdateInfo.Location = new Point(101, 541);
		this.rtb_UpdateInfo.Name = "rtb_UpdateInfo";
		this.rtb_UpdateInfo.ReadOnly = true;
		this.rtb_UpdateInfo.RightToLeft = RightToLeft.Yes;
		this.rtb_UpdateInfo.ScrollBars = RichTextBoxScrollBars.None;
		this.rtb_UpdateInfo.Size = new Size(394, 63);
		this.rtb_UpdateInfo.TabIndex = 31;
		this.rtb_UpdateInfo.Text = "";
		// 
		// cb_DoDeviceSearch
		// 
		this.cb_DoDeviceSearch.AutoSize = true;
		this.cb_DoDeviceSearch.Checked = true;
		this.cb_DoDeviceSearch.CheckState = CheckState.Checked;
		this.cb_DoDeviceSearch.Location = new Point(561, 356);
		this.cb_DoDeviceSearch.Name = "cb_DoDeviceSearch";
		this.cb_DoDeviceSearch.Size = new Size(205, 29);
		this.cb_DoDeviceSearch.TabIndex = 30;
		this.cb_DoDeviceSearch.Text = "Only Specific Devices";
		this.cb_DoDeviceSearch.UseVisualStyleBackColor = true;
		// 
		// label4
		// 
		this.label4.AutoSize = true;
		this.label4.Location = new Point(62, 276);
		this.label4.Name = "label4";
		this.label4.Size = new Size(106, 25);
		this.label4.TabIndex = 29;
		this.label4.Text = "Device Type";
		// 
		// comboDeviceType
		// 
		this.comboDeviceType.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboDeviceType.FormattingEnabled = true;
		this.comboDeviceType.Location = new Point(122, 356);
		this.comboDeviceType.Name = "comboDeviceType";
		this.comboDeviceType.Size = new Size(346, 33);
		this.comboDeviceType.TabIndex = 28;
		// 
		// lab_Folder
		// 
		this.lab_Folder.AutoSize = true;
		this.lab_Folder.Font = new Font("Segoe UI", 12F, FontStyle.Italic, GraphicsUnit.Point);
		this.lab_Folder.Location = new Point(101, 169);
		this.lab_Folder.Name = "lab_Folder";
		this.lab_Folder.Size = new Size(159, 32);
		this.lab_Folder.TabIndex = 8;
		this.lab_Folder.Text = "Output Folder";
		// 
		// link_Folder
		// 
		this.link_Folder.AutoSize = true;
		this.link_Folder.Font = new Font("Segoe UI Semibold", 16F, FontStyle.Bold, GraphicsUnit.Point);
		this.link_Folder.Location = new Point(359, 156);
		this.link_Folder.Name = "link_Folder";
		this.link_Folder.Size = new Size(141, 45);
		this.link_Folder.TabIndex = 9;
		this.link_Folder.TabStop = true;
		this.link_Folder.Text = "Desktop";
		// 
		// ll_Abort
		// 
		this.ll_Abort.AutoSize = true;
		this.ll_Abort.Font = new Font("Segoe UI Semibold", 20F, FontStyle.Bold, GraphicsUnit.Point);
		this.ll_Abort.LinkColor = Color.Gray;
		this.ll_Abort.Location = new Point(1061, 276);
		this.ll_Abort.Name = "ll_Abort";
		this.ll_Abort.Size = new Size(128, 54);
		this.ll_Abort.TabIndex = 7;
		this.ll_Abort.TabStop = true;
		this.ll_Abort.Text = "Abort";
		// 
		// btn_Start
		// 
		this.btn_Start.Font = new Font("Segoe UI", 16F, FontStyle.Bold, GraphicsUnit.Point);
		this.btn_Start.Location = new Point(835, 96);
		this.btn_Start.Name = "btn_Start";
		this.btn_Start.Size = new Size(366, 125);
		this.btn_Start.TabIndex = 6;
		this.btn_Start.Text = "Download";
		this.btn_Start.UseVisualStyleBackColor = true;
		// 
		// lab_Connected
		// 
		this.lab_Connected.AutoSize = true;
		this.lab_Connected.Font = new Font("Segoe UI", 14F, FontStyle.Bold, GraphicsUnit.Point);
		this.lab_Connected.Location = new Point(322, 65);
		this.lab_Connected.Name = "lab_Connected";
		this.lab_Connected.Size = new Size(208, 38);
		this.lab_Connected.TabIndex = 5;
		this.lab_Connected.Text = "lab_Connected";
		// 
		// label2
		// 
		this.label2.AutoSize = true;
		this.label2.Font = new Font("Segoe UI", 12F, FontStyle.Italic, GraphicsUnit.Point);
		this.label2.Location = new Point(62, 65);
		this.label2.Name = "label2";
		this.label2.Size = new Size(198, 32);
		this.label2.TabIndex = 4;
		this.label2.Text = "Connected Device";
		// 
		// panel4
		// 
		this.panel4.Controls.Add(this.textBox1);
		this.panel4.Controls.Add(this.richTextBox2);
		this.panel4.Controls.Add(this.label1);
		this.panel4.Location = new Point(870, 650);
		this.panel4.Margin = new Padding(4, 5, 4, 5);
		this.panel4.Name = "panel4";
		this.panel4.Size = new Size(214, 250);
		this.panel4.TabIndex = 32;
		// 
		// textBox1
		// 
		this.textBox1.Dock = DockStyle.Bottom;
		this.textBox1.Location = new Point(0, 48);
		this.textBox1.Margin = new Padding(4, 5, 4, 5);
		this.textBox1.Name = "textBox1";
		this.textBox1.Size = new Size(214, 31);
		this.textBox1.TabIndex = 3;
		// 
		// richTextBox2
		// 
		this.richTextBox2.Dock = DockStyle.Bottom;
		this.richTextBox2.Location = new Point(0, 79);
		this.richTextBox2.Margin = new Padding(4, 5, 4, 5);
		this.richTextBox2.Name = "richTextBox2";
		this.richTextBox2.Size = new Size(214, 171);
		this.richTextBox2.TabIndex = 2;
		this.richTextBox2.Text = "";
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Location = new Point(0, 8);
		this.label1.Margin = new Padding(4, 0, 4, 0);
		this.label1.Name = "label1";
		this.label1.Size = new Size(114, 25);
		this.label1.TabIndex = 1;
		this.label1.Text = "Group Name";
		// 
		// LabelsAndTitles
		// 
		this.AutoScaleDimensions = new SizeF(10F, 25F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.panel1);
		this.Name = "LabelsAndTitles";
		this.Size = new Size(1422, 1260);
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.panel4.ResumeLayout(false);
		this.panel4.PerformLayout();
		this.ResumeLayout(false);
	}
}
