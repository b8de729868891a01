using DevUI.WinForms;

namespace DevUI.UseCases; 

partial class ParameterSelectionWritePanel {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
            }
        base.Dispose(disposing);
        }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        processingPanel1 = new UserControls.ApplyMagnet.ProcessingPanel();
        panel1 = new System.Windows.Forms.Panel();
        panel2 = new System.Windows.Forms.Panel();
        parameterTableEditPanel1 = new ParameterTableEditPanel();
        panel3 = new System.Windows.Forms.Panel();
        tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
        deviceSearchComboPanel1 = new DevUI.UserControls.DeviceSearch.DeviceSearchComboPanel();
        panel4 = new System.Windows.Forms.Panel();
        btn_Read = new System.Windows.Forms.Button();
        btn_Write = new System.Windows.Forms.Button();
        tableLayoutPanel1.SuspendLayout();
        panel2.SuspendLayout();
        panel3.SuspendLayout();
        tableLayoutPanel2.SuspendLayout();
        panel4.SuspendLayout();
        SuspendLayout();
        // 
        // tableLayoutPanel1
        // 
        tableLayoutPanel1.ColumnCount = 1;
        tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        tableLayoutPanel1.Controls.Add(processingPanel1, 0, 0);
        tableLayoutPanel1.Controls.Add(panel1, 0, 1);
        tableLayoutPanel1.Controls.Add(panel2, 0, 2);
        tableLayoutPanel1.Controls.Add(panel3, 0, 3);
        tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        tableLayoutPanel1.RowCount = 4;
        tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
        tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
        tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
        tableLayoutPanel1.Size = new System.Drawing.Size(950, 682);
        tableLayoutPanel1.TabIndex = 0;
        // 
        // processingPanel1
        // 
        processingPanel1.Dock = System.Windows.Forms.DockStyle.Top;
        processingPanel1.Location = new System.Drawing.Point(0, 0);
        processingPanel1.Margin = new System.Windows.Forms.Padding(0);
        processingPanel1.Name = "processingPanel1";
        processingPanel1.Size = new System.Drawing.Size(950, 13);
        processingPanel1.TabIndex = 0;
        // 
        // panel1
        // 
        panel1.Dock = System.Windows.Forms.DockStyle.Top;
        panel1.Location = new System.Drawing.Point(3, 16);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(944, 10);
        panel1.TabIndex = 1;
        // 
        // panel2
        // 
        panel2.Controls.Add(parameterTableEditPanel1);
        panel2.Dock = System.Windows.Forms.DockStyle.Fill;
        panel2.Location = new System.Drawing.Point(3, 32);
        panel2.Name = "panel2";
        panel2.Size = new System.Drawing.Size(944, 491);
        panel2.TabIndex = 2;
        // 
        // parameterTableEditPanel1
        // 
        parameterTableEditPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        parameterTableEditPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        parameterTableEditPanel1.Location = new System.Drawing.Point(0, 0);
        parameterTableEditPanel1.Name = "parameterTableEditPanel1";
        parameterTableEditPanel1.Size = new System.Drawing.Size(944, 491);
        parameterTableEditPanel1.TabIndex = 0;
        // 
        // panel3
        // 
        panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        panel3.Controls.Add(tableLayoutPanel2);
        panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
        panel3.Location = new System.Drawing.Point(3, 529);
        panel3.Name = "panel3";
        panel3.Size = new System.Drawing.Size(944, 150);
        panel3.TabIndex = 3;
        // 
        // tableLayoutPanel2
        // 
        tableLayoutPanel2.ColumnCount = 3;
        tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        tableLayoutPanel2.Controls.Add(deviceSearchComboPanel1, 0, 0);
        tableLayoutPanel2.Controls.Add(panel4, 1, 0);
        tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
        tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
        tableLayoutPanel2.Name = "tableLayoutPanel2";
        tableLayoutPanel2.RowCount = 1;
        tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        tableLayoutPanel2.Size = new System.Drawing.Size(940, 146);
        tableLayoutPanel2.TabIndex = 3;
        // 
        // deviceSearchComboPanel1
        // 
        deviceSearchComboPanel1.Dock = System.Windows.Forms.DockStyle.Left;
        deviceSearchComboPanel1.Location = new System.Drawing.Point(3, 3);
        deviceSearchComboPanel1.MinimumSize = new System.Drawing.Size(628, 0);
        deviceSearchComboPanel1.Name = "deviceSearchComboPanel1";
        deviceSearchComboPanel1.Size = new System.Drawing.Size(628, 140);
        deviceSearchComboPanel1.TabIndex = 1;
        // 
        // panel4
        // 
        panel4.Controls.Add(btn_Read);
        panel4.Controls.Add(btn_Write);
        panel4.Dock = System.Windows.Forms.DockStyle.Right;
        panel4.Location = new System.Drawing.Point(637, 3);
        panel4.MinimumSize = new System.Drawing.Size(300, 0);
        panel4.Name = "panel4";
        panel4.Size = new System.Drawing.Size(300, 140);
        panel4.TabIndex = 2;
        // 
        // btn_Read
        // 
        btn_Read.Location = new System.Drawing.Point(16, 14);
        btn_Read.Name = "btn_Read";
        btn_Read.Size = new System.Drawing.Size(276, 47);
        btn_Read.TabIndex = 0;
        btn_Read.Text = "Read";
        btn_Read.UseVisualStyleBackColor = true;
        // 
        // btn_Write
        // 
        btn_Write.Location = new System.Drawing.Point(16, 73);
        btn_Write.Name = "btn_Write";
        btn_Write.Size = new System.Drawing.Size(276, 51);
        btn_Write.TabIndex = 2;
        btn_Write.Text = "Write";
        btn_Write.UseVisualStyleBackColor = true;
        // 
        // ParameterSelectionWritePanel
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(tableLayoutPanel1);
        MinimumSize = new System.Drawing.Size(950, 270);
        Name = "ParameterSelectionWritePanel";
        Size = new System.Drawing.Size(950, 682);
        tableLayoutPanel1.ResumeLayout(false);
        panel2.ResumeLayout(false);
        panel3.ResumeLayout(false);
        tableLayoutPanel2.ResumeLayout(false);
        panel4.ResumeLayout(false);
        ResumeLayout(false);
        }

    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private UserControls.ApplyMagnet.ProcessingPanel processingPanel1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    private ParameterTableEditPanel parameterTableEditPanel1;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private UserControls.DeviceSearch.DeviceSearchComboPanel deviceSearchComboPanel1;
    private System.Windows.Forms.Panel panel4;
    private System.Windows.Forms.Button btn_Read;
    private System.Windows.Forms.Button btn_Write;
    }
