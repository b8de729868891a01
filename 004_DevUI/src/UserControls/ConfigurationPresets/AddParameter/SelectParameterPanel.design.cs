/*
 * Designer half of the panel. It builds a one-column, three-row table: the top row holds a label
 * and a search box, the middle row holds a read-only rich text box that fills it, and the bottom
 * row holds the Add Parameter button docked right. Only the middle row stretches (100 percent);
 * the top and bottom rows size to their content.
 */
namespace DevUI.UserControls.ConfigurationPresets.AddParameter;

partial class SelectParameterPanel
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
        // InitializeComponent never assigns components, so it stays null here and only the base
        // disposal runs.
        if (disposing && components != null)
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
        tableLayoutPanel1 = new TableLayoutPanel();
        panel1 = new Panel();
        panel2 = new Panel();
        panel3 = new Panel();
        textBox1 = new TextBox();
        label1 = new Label();
        richTextBox1 = new RichTextBox();
        button1 = new Button();
        tableLayoutPanel1.SuspendLayout();
        panel1.SuspendLayout();
        panel2.SuspendLayout();
        panel3.SuspendLayout();
        SuspendLayout();
        // 
        // tableLayoutPanel1
        // 
        tableLayoutPanel1.ColumnCount = 1;
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        tableLayoutPanel1.Controls.Add(panel1, 0, 0);
        tableLayoutPanel1.Controls.Add(panel2, 0, 1);
        tableLayoutPanel1.Controls.Add(panel3, 0, 2);
        tableLayoutPanel1.Dock = DockStyle.Fill;
        tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        tableLayoutPanel1.RowCount = 3;
        tableLayoutPanel1.RowStyles.Add(new RowStyle());
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle());
        tableLayoutPanel1.Size = new System.Drawing.Size(688, 197);
        tableLayoutPanel1.TabIndex = 0;
        // 
        // panel1
        // 
        panel1.Controls.Add(label1);
        panel1.Controls.Add(textBox1);
        panel1.Dock = DockStyle.Top;
        panel1.Location = new System.Drawing.Point(3, 3);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(682, 45);
        panel1.TabIndex = 0;
        // 
        // panel2
        // 
        panel2.Controls.Add(richTextBox1);
        panel2.Dock = DockStyle.Fill;
        panel2.Location = new System.Drawing.Point(3, 54);
        panel2.Name = "panel2";
        panel2.Size = new System.Drawing.Size(682, 98);
        panel2.TabIndex = 1;
        // 
        // panel3
        // 
        panel3.Controls.Add(button1);
        panel3.Dock = DockStyle.Bottom;
        panel3.Location = new System.Drawing.Point(3, 158);
        panel3.Name = "panel3";
        panel3.Size = new System.Drawing.Size(682, 36);
        panel3.TabIndex = 2;
        // 
        // textBox1
        // 
        textBox1.Location = new System.Drawing.Point(148, 7);
        textBox1.Name = "textBox1";
        textBox1.Size = new System.Drawing.Size(230, 31);
        textBox1.TabIndex = 0;
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Location = new System.Drawing.Point(9, 9);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(130, 25);
        label1.TabIndex = 1;
        label1.Text = "Find Parameter";
        // 
        // richTextBox1
        // 
        richTextBox1.BorderStyle = BorderStyle.FixedSingle;
        richTextBox1.Dock = DockStyle.Fill;
        richTextBox1.Location = new System.Drawing.Point(0, 0);
        richTextBox1.Name = "richTextBox1";
        richTextBox1.ReadOnly = true;
        richTextBox1.Size = new System.Drawing.Size(682, 98);
        richTextBox1.TabIndex = 0;
        richTextBox1.Text = "";
        // 
        // button1
        // 
        button1.Dock = DockStyle.Right;
        button1.Location = new System.Drawing.Point(477, 0);
        button1.Name = "button1";
        button1.Size = new System.Drawing.Size(205, 36);
        button1.TabIndex = 0;
        button1.Text = "Add Parameter";
        button1.UseVisualStyleBackColor = true;
        // 
        // SelectParameterPanel
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(tableLayoutPanel1);
        Name = "SelectParameterPanel";
        Size = new System.Drawing.Size(688, 197);
        tableLayoutPanel1.ResumeLayout(false);
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        panel2.ResumeLayout(false);
        panel3.ResumeLayout(false);
        ResumeLayout(false);
    }

    #endregion

    private TableLayoutPanel tableLayoutPanel1;
    private Panel panel1;
    private Panel panel2;
    private Panel panel3;
    private Label label1;
    private TextBox textBox1;
    private RichTextBox richTextBox1;
    private Button button1;
}
