namespace RTA.Panels; 

partial class ManageDropOffsPanel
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
        if (disposing && (components != null))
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
            components = new System.ComponentModel.Container();
            tableLayoutPanel1 = new TableLayoutPanel();
            panel1 = new Panel();
            lab_Available = new Label();
            tb_SearchKeyfiles = new TextBox();
            panel2 = new Panel();
            lab_Registred = new Label();
            cb_Transmitter = new ComboBox();
            pan_Bottom = new Panel();
            table_Bottom = new TableLayoutPanel();
            panel5 = new Panel();
            btn_Update = new Button();
            panel6 = new Panel();
            rtb_UpdateInfo = new RichTextBox();
            grid_content = new DevUI.GUI_Elements.GridView(components);
            tableLayoutPanel2 = new TableLayoutPanel();
            panel3 = new Panel();
            btn_right = new Button();
            btn_left = new Button();
            pan_filter = new Panel();
            grid_keyfiels = new DevUI.GUI_Elements.GridView(components);
            tableLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            pan_Bottom.SuspendLayout();
            table_Bottom.SuspendLayout();
            panel5.SuspendLayout();
            panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grid_content).BeginInit();
            tableLayoutPanel2.SuspendLayout();
            panel3.SuspendLayout();
            pan_filter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grid_keyfiels).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(panel1, 0, 0);
            tableLayoutPanel1.Controls.Add(panel2, 2, 0);
            tableLayoutPanel1.Controls.Add(pan_Bottom, 0, 2);
            tableLayoutPanel1.Controls.Add(grid_content, 2, 1);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 1, 1);
            tableLayoutPanel1.Controls.Add(pan_filter, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 85F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 75F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new System.Drawing.Size(1027, 1002);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            panel1.Controls.Add(lab_Available);
            panel1.Controls.Add(tb_SearchKeyfiles);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(3, 3);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(462, 79);
            panel1.TabIndex = 2;
            // 
            // lab_Available
            // 
            lab_Available.AutoSize = true;
            lab_Available.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point);
            lab_Available.Location = new System.Drawing.Point(3, 8);
            lab_Available.Name = "lab_Available";
            lab_Available.Size = new System.Drawing.Size(188, 28);
            lab_Available.TabIndex = 1;
            lab_Available.Text = "Available Drop Offs";
            // 
            // tb_SearchKeyfiles
            // 
            tb_SearchKeyfiles.Dock = DockStyle.Bottom;
            tb_SearchKeyfiles.Location = new System.Drawing.Point(0, 48);
            tb_SearchKeyfiles.Name = "tb_SearchKeyfiles";
            tb_SearchKeyfiles.Size = new System.Drawing.Size(462, 31);
            tb_SearchKeyfiles.TabIndex = 0;
            // 
            // panel2
            // 
            panel2.Controls.Add(lab_Registred);
            panel2.Controls.Add(cb_Transmitter);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(561, 3);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(463, 79);
            panel2.TabIndex = 3;
            // 
            // lab_Registred
            // 
            lab_Registred.AutoSize = true;
            lab_Registred.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point);
            lab_Registred.Location = new System.Drawing.Point(3, 8);
            lab_Registred.Name = "lab_Registred";
            lab_Registred.Size = new System.Drawing.Size(197, 28);
            lab_Registred.TabIndex = 2;
            lab_Registred.Text = "Registered Drop Offs";
            // 
            // cb_Transmitter
            // 
            cb_Transmitter.Dock = DockStyle.Bottom;
            cb_Transmitter.DropDownStyle = ComboBoxStyle.DropDownList;
            cb_Transmitter.FormattingEnabled = true;
            cb_Transmitter.Location = new System.Drawing.Point(0, 46);
            cb_Transmitter.Name = "cb_Transmitter";
            cb_Transmitter.Size = new System.Drawing.Size(463, 33);
            cb_Transmitter.TabIndex = 0;
            // 
            // pan_Bottom
            // 
            tableLayoutPanel1.SetColumnSpan(pan_Bottom, 3);
            pan_Bottom.Controls.Add(table_Bottom);
            pan_Bottom.Dock = DockStyle.Fill;
            pan_Bottom.Location = new System.Drawing.Point(3, 930);
            pan_Bottom.Name = "pan_Bottom";
            pan_Bottom.Size = new System.Drawing.Size(1021, 69);
            pan_Bottom.TabIndex = 5;
            // 
            // table_Bottom
            // 
            table_Bottom.ColumnCount = 3;
            table_Bottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 44.99411F));
            table_Bottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55.00589F));
            table_Bottom.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 256F));
            table_Bottom.Controls.Add(panel5, 2, 0);
            table_Bottom.Controls.Add(panel6, 1, 0);
            table_Bottom.Dock = DockStyle.Fill;
            table_Bottom.Location = new System.Drawing.Point(0, 0);
            table_Bottom.Name = "table_Bottom";
            table_Bottom.RowCount = 1;
            table_Bottom.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            table_Bottom.Size = new System.Drawing.Size(1021, 69);
            table_Bottom.TabIndex = 8;
            // 
            // panel5
            // 
            panel5.Controls.Add(btn_Update);
            panel5.Location = new System.Drawing.Point(767, 3);
            panel5.Name = "panel5";
            panel5.Padding = new Padding(3);
            panel5.Size = new System.Drawing.Size(233, 57);
            panel5.TabIndex = 0;
            // 
            // btn_Update
            // 
            btn_Update.Dock = DockStyle.Fill;
            btn_Update.FlatAppearance.BorderSize = 3;
            btn_Update.FlatAppearance.MouseDownBackColor = System.Drawing.Color.WhiteSmoke;
            btn_Update.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            btn_Update.FlatStyle = FlatStyle.System;
            btn_Update.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            btn_Update.Location = new System.Drawing.Point(3, 3);
            btn_Update.Name = "btn_Update";
            btn_Update.Size = new System.Drawing.Size(227, 51);
            btn_Update.TabIndex = 6;
            btn_Update.Text = "Update Transmitter";
            btn_Update.UseVisualStyleBackColor = false;
            // 
            // panel6
            // 
            panel6.Controls.Add(rtb_UpdateInfo);
            panel6.Dock = DockStyle.Fill;
            panel6.Location = new System.Drawing.Point(347, 3);
            panel6.Name = "panel6";
            panel6.Padding = new Padding(10, 0, 10, 0);
            panel6.Size = new System.Drawing.Size(414, 63);
            panel6.TabIndex = 1;
            // 
            // rtb_UpdateInfo
            // 
            rtb_UpdateInfo.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            rtb_UpdateInfo.BorderStyle = BorderStyle.None;
            rtb_UpdateInfo.Dock = DockStyle.Fill;
            rtb_UpdateInfo.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point);
            rtb_UpdateInfo.Location = new System.Drawing.Point(10, 0);
            rtb_UpdateInfo.Name = "rtb_UpdateInfo";
            rtb_UpdateInfo.ReadOnly = true;
            rtb_UpdateInfo.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            rtb_UpdateInfo.ScrollBars = RichTextBoxScrollBars.None;
            rtb_UpdateInfo.Size = new System.Drawing.Size(394, 63);
            rtb_UpdateInfo.TabIndex = 8;
            rtb_UpdateInfo.Text = "";
            // 
            // grid_content
            // 
            grid_content.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            grid_content.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grid_content.Dock = DockStyle.Fill;
            grid_content.Location = new System.Drawing.Point(561, 88);
            grid_content.Name = "grid_content";
            grid_content.RowHeadersVisible = false;
            grid_content.RowHeadersWidth = 62;
            grid_content.RowTemplate.Height = 33;
            grid_content.Size = new System.Drawing.Size(463, 836);
            grid_content.TabIndex = 7;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 1;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(panel3, 0, 1);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(471, 88);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 3;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 45.45454F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 54.54546F));
            tableLayoutPanel2.Size = new System.Drawing.Size(84, 836);
            tableLayoutPanel2.TabIndex = 8;
            // 
            // panel3
            // 
            panel3.Controls.Add(btn_right);
            panel3.Controls.Add(btn_left);
            panel3.Location = new System.Drawing.Point(3, 342);
            panel3.MaximumSize = new System.Drawing.Size(79, 175);
            panel3.MinimumSize = new System.Drawing.Size(79, 175);
            panel3.Name = "panel3";
            tableLayoutPanel2.SetRowSpan(panel3, 2);
            panel3.Size = new System.Drawing.Size(79, 175);
            panel3.TabIndex = 5;
            // 
            // btn_right
            // 
            btn_right.BackColor = System.Drawing.Color.Honeydew;
            btn_right.FlatAppearance.BorderSize = 2;
            btn_right.FlatStyle = FlatStyle.Flat;
            btn_right.Font = new System.Drawing.Font("Wingdings", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            btn_right.Location = new System.Drawing.Point(6, 95);
            btn_right.Name = "btn_right";
            btn_right.Size = new System.Drawing.Size(69, 70);
            btn_right.TabIndex = 8;
            btn_right.Text = "=>";
            btn_right.UseVisualStyleBackColor = false;
            // 
            // btn_left
            // 
            btn_left.BackColor = System.Drawing.Color.MistyRose;
            btn_left.FlatAppearance.BorderSize = 2;
            btn_left.FlatStyle = FlatStyle.Flat;
            btn_left.Font = new System.Drawing.Font("Wingdings", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            btn_left.Location = new System.Drawing.Point(6, 12);
            btn_left.Name = "btn_left";
            btn_left.Size = new System.Drawing.Size(69, 70);
            btn_left.TabIndex = 7;
            btn_left.Text = "<= ";
            btn_left.UseVisualStyleBackColor = false;
            // 
            // pan_filter
            // 
            pan_filter.BackColor = System.Drawing.SystemColors.ActiveCaption;
            pan_filter.Controls.Add(grid_keyfiels);
            pan_filter.Dock = DockStyle.Fill;
            pan_filter.Location = new System.Drawing.Point(0, 85);
            pan_filter.Margin = new Padding(0);
            pan_filter.Name = "pan_filter";
            pan_filter.Size = new System.Drawing.Size(468, 842);
            pan_filter.TabIndex = 9;
            // 
            // grid_keyfiels
            // 
            grid_keyfiels.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            grid_keyfiels.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grid_keyfiels.Dock = DockStyle.Fill;
            grid_keyfiels.Location = new System.Drawing.Point(0, 0);
            grid_keyfiels.Name = "grid_keyfiels";
            grid_keyfiels.RowHeadersVisible = false;
            grid_keyfiels.RowHeadersWidth = 62;
            grid_keyfiels.RowTemplate.Height = 33;
            grid_keyfiels.Size = new System.Drawing.Size(468, 842);
            grid_keyfiels.TabIndex = 7;
            // 
            // ManageDropOffsPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Name = "ManageDropOffsPanel";
            Size = new System.Drawing.Size(1027, 1002);
            tableLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            pan_Bottom.ResumeLayout(false);
            table_Bottom.ResumeLayout(false);
            panel5.ResumeLayout(false);
            panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)grid_content).EndInit();
            tableLayoutPanel2.ResumeLayout(false);
            panel3.ResumeLayout(false);
            pan_filter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)grid_keyfiels).EndInit();
            ResumeLayout(false);
    }
    #endregion
    private TableLayoutPanel tableLayoutPanel1;
    private Panel panel1;
    private Label lab_Available;
    private TextBox tb_SearchKeyfiles;
    private Panel panel2;
    private ComboBox cb_Transmitter;
    private Panel pan_Bottom;
    private Label lab_Registred;
    private DevUI.GUI_Elements.GridView grid_content;
    private TableLayoutPanel table_Bottom;
    private Panel panel5;
    private Button btn_Update;
    private Panel panel6;
    private RichTextBox rtb_UpdateInfo;
    private TableLayoutPanel tableLayoutPanel2;
    private Panel panel3;
    private Button btn_right;
    private Button btn_left;
    private Panel pan_filter;
    private DevUI.GUI_Elements.GridView grid_keyfiels;
}
