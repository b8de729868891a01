namespace RTA.Panels
{
	partial class RTA_DropOffPanel
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panTabControl = new System.Windows.Forms.Panel();
            this.tabControl_display = new System.Windows.Forms.TabControl();
            this.tabOnConfig = new System.Windows.Forms.TabPage();
            this.rta_settingspanel = new RTA.Panels.RTA_DropOffSettingsPanel();
            this.onNoConfig = new System.Windows.Forms.TabPage();
            this.pan_NoConfig = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pan_ConnectBorder = new System.Windows.Forms.Panel();
            this.pan_Connect = new System.Windows.Forms.Panel();
            this.btn_Read = new System.Windows.Forms.Button();
            this.rta_deviceSelectRead = new RTA.Panels.DropOffSelectPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.panTabControl.SuspendLayout();
            this.tabControl_display.SuspendLayout();
            this.tabOnConfig.SuspendLayout();
            this.onNoConfig.SuspendLayout();
            this.pan_NoConfig.SuspendLayout();
            this.pan_ConnectBorder.SuspendLayout();
            this.pan_Connect.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panTabControl, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pan_ConnectBorder, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(870, 637);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // panTabControl
            // 
            this.panTabControl.Controls.Add(this.tabControl_display);
            this.panTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panTabControl.Location = new System.Drawing.Point(4, 129);
            this.panTabControl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panTabControl.Name = "panTabControl";
            this.panTabControl.Size = new System.Drawing.Size(862, 503);
            this.panTabControl.TabIndex = 5;
            // 
            // tabControl_display
            // 
            this.tabControl_display.Controls.Add(this.tabOnConfig);
            this.tabControl_display.Controls.Add(this.onNoConfig);
            this.tabControl_display.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_display.Location = new System.Drawing.Point(0, 0);
            this.tabControl_display.Name = "tabControl_display";
            this.tabControl_display.SelectedIndex = 0;
            this.tabControl_display.Size = new System.Drawing.Size(862, 503);
            this.tabControl_display.TabIndex = 0;
            // 
            // tabOnConfig
            // 
            this.tabOnConfig.Controls.Add(this.rta_settingspanel);
            this.tabOnConfig.Location = new System.Drawing.Point(4, 34);
            this.tabOnConfig.Name = "tabOnConfig";
            this.tabOnConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tabOnConfig.Size = new System.Drawing.Size(854, 465);
            this.tabOnConfig.TabIndex = 1;
            this.tabOnConfig.Text = "onConfig";
            this.tabOnConfig.UseVisualStyleBackColor = true;
            // 
            // rta_settingspanel
            // 
            this.rta_settingspanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rta_settingspanel.Location = new System.Drawing.Point(3, 3);
            this.rta_settingspanel.Name = "rta_settingspanel";
            this.rta_settingspanel.Size = new System.Drawing.Size(848, 459);
            this.rta_settingspanel.TabIndex = 0;
            // 
            // onNoConfig
            // 
            this.onNoConfig.Controls.Add(this.pan_NoConfig);
            this.onNoConfig.Location = new System.Drawing.Point(4, 34);
            this.onNoConfig.Name = "onNoConfig";
            this.onNoConfig.Padding = new System.Windows.Forms.Padding(3);
            this.onNoConfig.Size = new System.Drawing.Size(854, 465);
            this.onNoConfig.TabIndex = 0;
            this.onNoConfig.Text = "onNoConfig";
            this.onNoConfig.UseVisualStyleBackColor = true;
            // 
            // pan_NoConfig
            // 
            this.pan_NoConfig.Controls.Add(this.label1);
            this.pan_NoConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan_NoConfig.Location = new System.Drawing.Point(3, 3);
            this.pan_NoConfig.Name = "pan_NoConfig";
            this.pan_NoConfig.Size = new System.Drawing.Size(848, 459);
            this.pan_NoConfig.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label1.Location = new System.Drawing.Point(20, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(190, 30);
            this.label1.TabIndex = 0;
            this.label1.Text = "No Config Loaded";
            // 
            // pan_ConnectBorder
            // 
            this.pan_ConnectBorder.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.pan_ConnectBorder.Controls.Add(this.pan_Connect);
            this.pan_ConnectBorder.Dock = System.Windows.Forms.DockStyle.Top;
            this.pan_ConnectBorder.Location = new System.Drawing.Point(4, 5);
            this.pan_ConnectBorder.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pan_ConnectBorder.Name = "pan_ConnectBorder";
            this.pan_ConnectBorder.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.pan_ConnectBorder.Size = new System.Drawing.Size(862, 114);
            this.pan_ConnectBorder.TabIndex = 4;
            // 
            // pan_Connect
            // 
            this.pan_Connect.BackColor = System.Drawing.SystemColors.Window;
            this.pan_Connect.Controls.Add(this.btn_Read);
            this.pan_Connect.Controls.Add(this.rta_deviceSelectRead);
            this.pan_Connect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan_Connect.Location = new System.Drawing.Point(0, 2);
            this.pan_Connect.Name = "pan_Connect";
            this.pan_Connect.Size = new System.Drawing.Size(862, 110);
            this.pan_Connect.TabIndex = 0;
            // 
            // btn_Read
            // 
            this.btn_Read.Location = new System.Drawing.Point(17, 13);
            this.btn_Read.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btn_Read.Name = "btn_Read";
            this.btn_Read.Size = new System.Drawing.Size(266, 52);
            this.btn_Read.TabIndex = 22;
            this.btn_Read.Text = "Read Drop Off Configuration";
            this.btn_Read.UseVisualStyleBackColor = true;
            // 
            // rta_deviceSelectRead
            // 
            this.rta_deviceSelectRead.Location = new System.Drawing.Point(293, 10);
            this.rta_deviceSelectRead.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.rta_deviceSelectRead.MinimumSize = new System.Drawing.Size(197, 77);
            this.rta_deviceSelectRead.Name = "rta_deviceSelectRead";
            this.rta_deviceSelectRead.Size = new System.Drawing.Size(503, 94);
            this.rta_deviceSelectRead.TabIndex = 21;
            // 
            // RTA_DropOffPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MinimumSize = new System.Drawing.Size(870, 637);
            this.Name = "RTA_DropOffPanel";
            this.Size = new System.Drawing.Size(870, 637);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panTabControl.ResumeLayout(false);
            this.tabControl_display.ResumeLayout(false);
            this.tabOnConfig.ResumeLayout(false);
            this.onNoConfig.ResumeLayout(false);
            this.pan_NoConfig.ResumeLayout(false);
            this.pan_NoConfig.PerformLayout();
            this.pan_ConnectBorder.ResumeLayout(false);
            this.pan_Connect.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion
	}
}
