namespace RTA.Panels
{
    partial class RTA_FireDropOffSettings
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
            cb_Mode = new ComboBox();
            label1 = new Label();
            tab_Modes = new TabControl();
            tabAbsolute = new TabPage();
            panel1 = new Panel();
            tb_absDate = new TextBox();
            tb_absoluteTime = new TextBox();
            label7 = new Label();
            label2 = new Label();
            tabReleative = new TabPage();
            panel2 = new Panel();
            tb_hours = new TextBox();
            label5 = new Label();
            tb_Days = new TextBox();
            label4 = new Label();
            tb_Weeks = new TextBox();
            label3 = new Label();
            tabOff = new TabPage();
            rtb_Off = new RichTextBox();
            pan_ModeSettings = new Panel();
            panel3 = new Panel();
            tableLayoutPanel1 = new TableLayoutPanel();
            panel4 = new Panel();
            ll_ClearChanges = new LinkLabel();
            tab_Modes.SuspendLayout();
            tabAbsolute.SuspendLayout();
            panel1.SuspendLayout();
            tabReleative.SuspendLayout();
            panel2.SuspendLayout();
            tabOff.SuspendLayout();
            pan_ModeSettings.SuspendLayout();
            panel3.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            panel4.SuspendLayout();
            SuspendLayout();
            // 
            // cb_Mode
            // 
            cb_Mode.DropDownStyle = ComboBoxStyle.DropDownList;
            cb_Mode.FormattingEnabled = true;
            cb_Mode.Location = new Point(115, 4);
            cb_Mode.Name = "cb_Mode";
            cb_Mode.Size = new Size(201, 33);
            cb_Mode.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(2, 7);
            label1.Name = "label1";
            label1.Size = new Size(102, 25);
            label1.TabIndex = 1;
            label1.Text = "Time Mode";
            // 
            // tab_Modes
            // 
            tab_Modes.Controls.Add(tabAbsolute);
            tab_Modes.Controls.Add(tabReleative);
            tab_Modes.Controls.Add(tabOff);
            tab_Modes.Dock = DockStyle.Fill;
            tab_Modes.Location = new Point(0, 0);
            tab_Modes.Name = "tab_Modes";
            tab_Modes.SelectedIndex = 0;
            tab_Modes.Size = new Size(565, 116);
            tab_Modes.TabIndex = 2;
            // 
            // tabAbsolute
            // 
            tabAbsolute.Controls.Add(panel1);
            tabAbsolute.Location = new Point(4, 34);
            tabAbsolute.Name = "tabAbsolute";
            tabAbsolute.Padding = new Padding(3);
            tabAbsolute.Size = new Size(557, 78);
            tabAbsolute.TabIndex = 0;
            tabAbsolute.Text = "onAbsolute";
            tabAbsolute.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            panel1.Controls.Add(tb_absDate);
            panel1.Controls.Add(tb_absoluteTime);
            panel1.Controls.Add(label7);
            panel1.Controls.Add(label2);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(3, 3);
            panel1.Name = "panel1";
            panel1.Size = new Size(551, 47);
            panel1.TabIndex = 0;
            // 
            // tb_absDate
            // 
            tb_absDate.Location = new Point(105, 4);
            tb_absDate.Name = "tb_absDate";
            tb_absDate.Size = new Size(127, 31);
            tb_absDate.TabIndex = 18;
            tb_absDate.TextAlign = HorizontalAlignment.Center;
            // 
            // tb_absoluteTime
            // 
            tb_absoluteTime.Location = new Point(335, 4);
            tb_absoluteTime.Name = "tb_absoluteTime";
            tb_absoluteTime.Size = new Size(115, 31);
            tb_absoluteTime.TabIndex = 17;
            tb_absoluteTime.TextAlign = HorizontalAlignment.Center;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(244, 5);
            label7.Name = "label7";
            label7.Size = new Size(88, 25);
            label7.TabIndex = 16;
            label7.Text = "hh:mm:ss";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(0, 5);
            label2.Name = "label2";
            label2.Size = new Size(95, 25);
            label2.TabIndex = 3;
            label2.Text = "Date (UTC)";
            // 
            // tabReleative
            // 
            tabReleative.Controls.Add(panel2);
            tabReleative.Location = new Point(4, 34);
            tabReleative.Name = "tabReleative";
            tabReleative.Padding = new Padding(3);
            tabReleative.Size = new Size(557, 78);
            tabReleative.TabIndex = 1;
            tabReleative.Text = "onRelative";
            tabReleative.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            panel2.Controls.Add(tb_hours);
            panel2.Controls.Add(label5);
            panel2.Controls.Add(tb_Days);
            panel2.Controls.Add(label4);
            panel2.Controls.Add(tb_Weeks);
            panel2.Controls.Add(label3);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(3, 3);
            panel2.Name = "panel2";
            panel2.Size = new Size(551, 49);
            panel2.TabIndex = 8;
            // 
            // tb_hours
            // 
            tb_hours.Location = new Point(336, 4);
            tb_hours.Name = "tb_hours";
            tb_hours.Size = new Size(115, 31);
            tb_hours.TabIndex = 15;
            tb_hours.TextAlign = HorizontalAlignment.Center;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(245, 5);
            label5.Name = "label5";
            label5.Size = new Size(88, 25);
            label5.TabIndex = 14;
            label5.Text = "hh:mm:ss";
            // 
            // tb_Days
            // 
            tb_Days.Location = new Point(178, 4);
            tb_Days.Name = "tb_Days";
            tb_Days.Size = new Size(53, 31);
            tb_Days.TabIndex = 13;
            tb_Days.TextAlign = HorizontalAlignment.Center;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(118, 5);
            label4.Name = "label4";
            label4.Size = new Size(51, 25);
            label4.TabIndex = 12;
            label4.Text = "Days";
            // 
            // tb_Weeks
            // 
            tb_Weeks.Location = new Point(67, 4);
            tb_Weeks.Name = "tb_Weeks";
            tb_Weeks.Size = new Size(41, 31);
            tb_Weeks.TabIndex = 11;
            tb_Weeks.TextAlign = HorizontalAlignment.Center;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(0, 5);
            label3.Name = "label3";
            label3.Size = new Size(63, 25);
            label3.TabIndex = 10;
            label3.Text = "Weeks";
            // 
            // tabOff
            // 
            tabOff.Controls.Add(rtb_Off);
            tabOff.Location = new Point(4, 34);
            tabOff.Name = "tabOff";
            tabOff.Size = new Size(557, 78);
            tabOff.TabIndex = 2;
            tabOff.Text = "onOff";
            tabOff.UseVisualStyleBackColor = true;
            // 
            // rtb_Off
            // 
            rtb_Off.BackColor = SystemColors.Window;
            rtb_Off.BorderStyle = BorderStyle.None;
            rtb_Off.Font = new Font("Segoe UI", 9F, FontStyle.Italic, GraphicsUnit.Point);
            rtb_Off.Location = new Point(8, 6);
            rtb_Off.Name = "rtb_Off";
            rtb_Off.ReadOnly = true;
            rtb_Off.ScrollBars = RichTextBoxScrollBars.None;
            rtb_Off.Size = new Size(483, 44);
            rtb_Off.TabIndex = 3;
            rtb_Off.Text = "Firing of Drop Off is disabled.\n\n";
            // 
            // pan_ModeSettings
            // 
            pan_ModeSettings.Controls.Add(tab_Modes);
            pan_ModeSettings.Dock = DockStyle.Top;
            pan_ModeSettings.Location = new Point(3, 56);
            pan_ModeSettings.Name = "pan_ModeSettings";
            pan_ModeSettings.Size = new Size(565, 116);
            pan_ModeSettings.TabIndex = 6;
            // 
            // panel3
            // 
            panel3.Controls.Add(tableLayoutPanel1);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(0, 0);
            panel3.Margin = new Padding(4, 5, 4, 5);
            panel3.Name = "panel3";
            panel3.Size = new Size(571, 150);
            panel3.TabIndex = 13;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(panel4, 0, 0);
            tableLayoutPanel1.Controls.Add(pan_ModeSettings, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Margin = new Padding(4, 5, 4, 5);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(571, 150);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // panel4
            // 
            panel4.Controls.Add(ll_ClearChanges);
            panel4.Controls.Add(label1);
            panel4.Controls.Add(cb_Mode);
            panel4.Dock = DockStyle.Top;
            panel4.Location = new Point(0, 0);
            panel4.Margin = new Padding(0);
            panel4.Name = "panel4";
            panel4.Size = new Size(571, 53);
            panel4.TabIndex = 0;
            // 
            // ll_ClearChanges
            // 
            ll_ClearChanges.AutoSize = true;
            ll_ClearChanges.Font = new Font("Segoe UI Semibold", 9F, FontStyle.Bold, GraphicsUnit.Point);
            ll_ClearChanges.LinkColor = SystemColors.HotTrack;
            ll_ClearChanges.Location = new Point(328, 10);
            ll_ClearChanges.Name = "ll_ClearChanges";
            ll_ClearChanges.Size = new Size(129, 25);
            ll_ClearChanges.TabIndex = 2;
            ll_ClearChanges.TabStop = true;
            ll_ClearChanges.Text = "Clear Changes";
            // 
            // RTA_FireDropOffSettings
            // 
            AutoScaleDimensions = new SizeF(10F, 25F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panel3);
            Name = "RTA_FireDropOffSettings";
            Size = new Size(571, 150);
            tab_Modes.ResumeLayout(false);
            tabAbsolute.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            tabReleative.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            tabOff.ResumeLayout(false);
            pan_ModeSettings.ResumeLayout(false);
            panel3.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.ComboBox cb_Mode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tab_Modes;
        private System.Windows.Forms.TabPage tabAbsolute;
        private System.Windows.Forms.TabPage tabReleative;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel pan_ModeSettings;
        private System.Windows.Forms.TabPage tabOff;
        private System.Windows.Forms.RichTextBox rtb_Off;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox tb_hours;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tb_Days;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tb_Weeks;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_absoluteTime;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tb_absDate;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.LinkLabel ll_ClearChanges;
    }
}
