/*
 * Designer-built layout for the slim read-data panel. It is a one-row table whose left, auto-sized
 * column holds a bordered panel with the batch tree, and whose right, 100 percent column holds the
 * grid view filling the remaining width.
 */
namespace DevUI.DataDisplay.ReadData.Panels;

partial class ReadDataPanelSlim
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
        // Only the designer container is disposed here; child controls are disposed by the base
        // Control through its Controls collection.
        if (disposing && components != null) {
            components.Dispose();
            }
        base.Dispose(disposing);
        }

    #region Component Designer generated code

    /// <summary>
    /// Layout is suspended while properties are set and resumed at the end, so each panel lays out
    /// once.
    /// </summary>
    private void InitializeComponent() {
        components = new System.ComponentModel.Container();
        tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        panel2 = new System.Windows.Forms.Panel();
        dataBatchTreePanel1 = new UserControls.ReadData.DataBatchTreePanel();
        panel1 = new System.Windows.Forms.Panel();
        gridView1 = new GUI_Elements.GridView(components);
        tableLayoutPanel1.SuspendLayout();
        panel2.SuspendLayout();
        panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
        SuspendLayout();
        // 
        // tableLayoutPanel1
        // 
        tableLayoutPanel1.ColumnCount = 2;
        tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        tableLayoutPanel1.Controls.Add(panel2, 0, 0);
        tableLayoutPanel1.Controls.Add(panel1, 1, 0);
        tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        tableLayoutPanel1.RowCount = 1;
        tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        tableLayoutPanel1.Size = new System.Drawing.Size(1234, 965);
        tableLayoutPanel1.TabIndex = 0;
        // 
        // panel2
        // 
        panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        panel2.Controls.Add(dataBatchTreePanel1);
        panel2.Dock = System.Windows.Forms.DockStyle.Left;
        panel2.Location = new System.Drawing.Point(3, 3);
        panel2.Name = "panel2";
        panel2.Size = new System.Drawing.Size(344, 959);
        panel2.TabIndex = 1;
        // 
        // dataBatchTreePanel1
        // 
        dataBatchTreePanel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
        dataBatchTreePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        dataBatchTreePanel1.Location = new System.Drawing.Point(0, 0);
        dataBatchTreePanel1.Name = "dataBatchTreePanel1";
        dataBatchTreePanel1.Size = new System.Drawing.Size(340, 955);
        dataBatchTreePanel1.TabIndex = 0;
        // 
        // panel1
        // 
        panel1.Controls.Add(gridView1);
        panel1.Dock = System.Windows.Forms.DockStyle.Fill;
        panel1.Location = new System.Drawing.Point(353, 3);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(878, 959);
        panel1.TabIndex = 0;
        // 
        // gridView1
        // 
        gridView1.BackgroundColor = System.Drawing.SystemColors.Window;
        gridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        gridView1.Dock = System.Windows.Forms.DockStyle.Fill;
        gridView1.Location = new System.Drawing.Point(0, 0);
        gridView1.Name = "gridView1";
        gridView1.RowHeadersWidth = 62;
        gridView1.RowTemplate.Height = 33;
        gridView1.Size = new System.Drawing.Size(878, 959);
        gridView1.TabIndex = 0;
        // 
        // ReadDataPanelSlim
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(tableLayoutPanel1);
        Name = "ReadDataPanelSlim";
        Size = new System.Drawing.Size(1234, 965);
        tableLayoutPanel1.ResumeLayout(false);
        panel2.ResumeLayout(false);
        panel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
        ResumeLayout(false);
        }

    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Panel panel2;
    private UserControls.ReadData.DataBatchTreePanel dataBatchTreePanel1;
    private System.Windows.Forms.Panel panel1;
    private GUI_Elements.GridView gridView1;
    }
