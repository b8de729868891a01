/*
 * A WinForms user control with a link label, a read-only path box and a description label, laid
 * out in a table. It exposes them as IButton, IControl and ILabel for a behaviour class to drive.
 */
using System.ComponentModel;
using DevUI.WinForms;

namespace DevUI.UserControls;


public class FileSelectPanel : UserControl, IFileSelectPanel
{
  private IContainer components = null!;
  private TableLayoutPanel tableLayoutPanel1;
  private Panel panel1;
  private LinkLabel ll_FirmwareFile;
  private Panel panel3;
  private TextBox tb_Path;
  private Panel panel4;
  private Label lab_Description;
  public IButton SelectFile { get; }
  public IControl Path { get; }
  public ILabel Info { get; }

  public FileSelectPanel()
  {
    InitializeComponent();
    // Whenever the read-only path box gets focus, the focus moves to the link's panel.
    focusFix();

    SelectFile = ll_FirmwareFile       .AsInterface();
    Path       = tb_Path               .AsInterface();
    Info       = lab_Description       .AsInterface();
  }

  private void focusFix()
  {
    tb_Path.GotFocus += (_,_)=>
                                     {
                                       panel1.Focus();
                                     };
  }

  /// <summary>
  /// Disposes the designer's component container along with the control.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
      components.Dispose();

    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    this.tableLayoutPanel1 = new TableLayoutPanel();
    this.panel4 = new Panel();
    this.lab_Description = new Label();
    this.panel3 = new Panel();
    this.tb_Path = new TextBox();
    this.panel1 = new Panel();
    this.ll_FirmwareFile = new LinkLabel();
    this.tableLayoutPanel1.SuspendLayout();
    this.panel4.SuspendLayout();
    this.panel3.SuspendLayout();
    this.panel1.SuspendLayout();
    this.SuspendLayout();

    // tableLayoutPanel1
    this.tableLayoutPanel1.ColumnCount = 2;
    this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
    this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
    this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 1);
    this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 0);
    this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
    this.tableLayoutPanel1.Dock = DockStyle.Fill;
    this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
    this.tableLayoutPanel1.Name = "tableLayoutPanel1";
    this.tableLayoutPanel1.RowCount = 2;
    this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
    this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
    this.tableLayoutPanel1.Size = new System.Drawing.Size(1364, 89);
    this.tableLayoutPanel1.TabIndex = 0;

    // panel4
    this.panel4.Controls.Add(this.lab_Description);
    this.panel4.Dock = DockStyle.Fill;
    this.panel4.Location = new System.Drawing.Point(191, 52);
    this.panel4.Name = "panel4";
    this.panel4.Size = new System.Drawing.Size(1170, 34);
    this.panel4.TabIndex = 3;

    // lab_Description
    this.lab_Description.AutoSize = true;
    this.lab_Description.Location = new System.Drawing.Point(6, 2);
    this.lab_Description.Name = "lab_Description";
    this.lab_Description.Size = new System.Drawing.Size(237, 25);
    this.lab_Description.TabIndex = 43;
    this.lab_Description.Text = "<< Firmware Description >>";

    // panel3
    this.panel3.Controls.Add(this.tb_Path);
    this.panel3.Dock = DockStyle.Top;
    this.panel3.Location = new System.Drawing.Point(191, 3);
    this.panel3.Name = "panel3";
    this.panel3.Padding = new Padding(10, 10, 10, 0);
    this.panel3.Size = new System.Drawing.Size(1170, 43);
    this.panel3.TabIndex = 2;
    
    // tb_Path
    this.tb_Path.Dock = DockStyle.Fill;
    this.tb_Path.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point);
    this.tb_Path.Location = new System.Drawing.Point(10, 10);
    this.tb_Path.Name = "tb_Path";
    this.tb_Path.ReadOnly = true;
    this.tb_Path.Size = new System.Drawing.Size(1150, 26);
    this.tb_Path.TabIndex = 3;

    // panel1
    this.panel1.Controls.Add(this.ll_FirmwareFile);
    this.panel1.Dock = DockStyle.Left;
    this.panel1.Location = new System.Drawing.Point(3, 3);
    this.panel1.Name = "panel1";
    this.tableLayoutPanel1.SetRowSpan(this.panel1, 2);
    this.panel1.Size = new System.Drawing.Size(182, 83);
    this.panel1.TabIndex = 1;

    // ll_FirmwareFile
    this.ll_FirmwareFile.AutoSize = true;
    this.ll_FirmwareFile.Font = new Font("Segoe UI Semibold", 9F, FontStyle.Bold, GraphicsUnit.Point);
    this.ll_FirmwareFile.LinkColor = System.Drawing.Color.DimGray;
    this.ll_FirmwareFile.Location = new System.Drawing.Point(17, 11);
    this.ll_FirmwareFile.Name = "ll_FirmwareFile";
    this.ll_FirmwareFile.Size = new System.Drawing.Size(123, 25);
    this.ll_FirmwareFile.TabIndex = 4;
    this.ll_FirmwareFile.TabStop = true;
    this.ll_FirmwareFile.Text = "Firmware File";

    // FileSelectPanel
    this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
    this.AutoScaleMode = AutoScaleMode.Dpi;
    this.Controls.Add(this.tableLayoutPanel1);
    this.Name = "FileSelectPanel";
    this.Size = new System.Drawing.Size(1364, 89);
    this.tableLayoutPanel1.ResumeLayout(false);
    this.panel4.ResumeLayout(false);
    this.panel4.PerformLayout();
    this.panel3.ResumeLayout(false);
    this.panel3.PerformLayout();
    this.panel1.ResumeLayout(false);
    this.panel1.PerformLayout();
    this.ResumeLayout(false);
  }
}
