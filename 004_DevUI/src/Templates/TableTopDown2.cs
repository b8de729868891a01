/*
 * Stacks two panels in a one-column table: a 150-pixel top panel in an auto-sized row, and a
 * bottom panel that fills the remaining height.
 */
namespace DevUI.Templates;

public class TableTopDown2 : UserControl
{
	private System.ComponentModel.IContainer components;
	private Panel panel2;
	private TableLayoutPanel tableLayoutPanel1;
	private Panel panel1;

	public TableTopDown2()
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
		this.panel2 = new Panel();
		this.tableLayoutPanel1 = new TableLayoutPanel();
		this.panel1 = new Panel();
		this.tableLayoutPanel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// panel2
		// 
		this.panel2.Dock = DockStyle.Fill;
		this.panel2.Location = new Point(3, 159);
		this.panel2.Name = "panel2";
		this.panel2.Size = new Size(1015, 596);
		this.panel2.TabIndex = 1;
		// 
		// tableLayoutPanel1
		// 
		this.tableLayoutPanel1.ColumnCount = 1;
		this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
		this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
		this.tableLayoutPanel1.Dock = DockStyle.Fill;
		this.tableLayoutPanel1.Location = new Point(0, 0);
		this.tableLayoutPanel1.Name = "tableLayoutPanel1";
		this.tableLayoutPanel1.RowCount = 2;
		this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
		this.tableLayoutPanel1.Size = new Size(1021, 758);
		this.tableLayoutPanel1.TabIndex = 1;
		// 
		// panel1
		// 
		this.panel1.Dock = DockStyle.Top;
		this.panel1.Location = new Point(3, 3);
		this.panel1.Name = "panel1";
		this.panel1.Size = new Size(1015, 150);
		this.panel1.TabIndex = 0;
		// 
		// TableTopDown2
		// 
		this.AutoScaleDimensions = new SizeF(10F, 25F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.tableLayoutPanel1);
		this.Name = "TableTopDown2";
		this.Size = new Size(1021, 758);
		this.tableLayoutPanel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
