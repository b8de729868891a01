using DevUI.WinForms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevUI.UserControls
{
	public class SensibilityTestPanel : UserControl, ISensibilityTestPanel
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Panel panel3;
		public ISensibilityTestPanel.ports CommPort { get; }

		private Label lab_SensibilityValue;
		private Button btn_sensablility_test;
		private Label lab_SensiblityItem;
		private ComboBox comboBox1;
		private Label lab_TestState;
		private CheckBox cb_ConnectCommport;
		public ISensibilityTestPanel.test Test {get ;}
		public SensibilityTestPanel()
		{
			this.InitializeComponent();
			ControlHelper.ClearText(new[] { this.lab_TestState, this.lab_SensiblityItem, this.lab_SensibilityValue });
			this.CommPort = new ISensibilityTestPanel.ports(this.comboBox1.AsInterface(), this.cb_ConnectCommport.AsInterface());
			this.Test = new ISensibilityTestPanel.test(this.btn_sensablility_test.AsInterface(), this.lab_TestState.AsInterface(),this.lab_SensiblityItem.AsInterface(),this.lab_SensibilityValue.AsInterface());
		}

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

		#region Designer
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel3 = new Panel();
			this.Controls.Add(this.panel3);
			this.lab_SensibilityValue = new Label();
			this.btn_sensablility_test = new Button();
			this.lab_SensiblityItem = new Label();
			this.comboBox1 = new ComboBox();
			this.lab_TestState = new Label();
			this.cb_ConnectCommport = new CheckBox();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.lab_SensibilityValue);
			this.panel3.Controls.Add(this.btn_sensablility_test);
			this.panel3.Controls.Add(this.lab_SensiblityItem);
			this.panel3.Controls.Add(this.comboBox1);
			this.panel3.Controls.Add(this.lab_TestState);
			this.panel3.Controls.Add(this.cb_ConnectCommport);
			this.panel3.Dock = DockStyle.Fill;
			this.panel3.Location = new Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new Size(756, 206);
			this.panel3.TabIndex = 6;
			// 
			// lab_SensibilityValue
			// 
			this.lab_SensibilityValue.AutoSize = true;
			this.lab_SensibilityValue.Font = new Font("Segoe UI", 48F, FontStyle.Regular, GraphicsUnit.Point);
			this.lab_SensibilityValue.ForeColor = SystemColors.ControlDarkDark;
			this.lab_SensibilityValue.Location = new Point(495, 49);
			this.lab_SensibilityValue.Name = "lab_SensibilityValue";
			this.lab_SensibilityValue.Size = new Size(237, 128);
			this.lab_SensibilityValue.TabIndex = 27;
			this.lab_SensibilityValue.Text = "98%";
			// 
			// btn_sensablility_test
			// 
			this.btn_sensablility_test.Location = new Point(12, 14);
			this.btn_sensablility_test.Name = "btn_sensablility_test";
			this.btn_sensablility_test.Size = new Size(307, 76);
			this.btn_sensablility_test.TabIndex = 21;
			this.btn_sensablility_test.Text = "Start Sensibility Test";
			this.btn_sensablility_test.UseVisualStyleBackColor = true;
			// 
			// lab_SensiblityItem
			// 
			this.lab_SensiblityItem.AutoSize = true;
			this.lab_SensiblityItem.Font = new Font("Segoe UI Semibold", 20F, FontStyle.Bold, GraphicsUnit.Point);
			this.lab_SensiblityItem.ForeColor = SystemColors.ControlDarkDark;
			this.lab_SensiblityItem.Location = new Point(362, 108);
			this.lab_SensiblityItem.Name = "lab_SensiblityItem";
			this.lab_SensiblityItem.Size = new Size(109, 54);
			this.lab_SensiblityItem.TabIndex = 26;
			this.lab_SensiblityItem.Text = "0x55";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Location = new Point(14, 101);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new Size(304, 33);
			this.comboBox1.TabIndex = 22;
			// 
			// lab_TestState
			// 
			this.lab_TestState.AutoSize = true;
			this.lab_TestState.Location = new Point(339, 15);
			this.lab_TestState.Name = "lab_TestState";
			this.lab_TestState.Size = new Size(109, 25);
			this.lab_TestState.TabIndex = 25;
			this.lab_TestState.Text = "<< State >>";
			// 
			// cb_ConnectCommport
			// 
			this.cb_ConnectCommport.AutoSize = true;
			this.cb_ConnectCommport.Location = new Point(16, 148);
			this.cb_ConnectCommport.Name = "cb_ConnectCommport";
			this.cb_ConnectCommport.Size = new Size(103, 29);
			this.cb_ConnectCommport.TabIndex = 24;
			this.cb_ConnectCommport.Text = "Connect";
			this.cb_ConnectCommport.UseVisualStyleBackColor = true;
			// 
			// SensibilityTestPanel
			// 
			this.AutoScaleDimensions = new SizeF(10F, 25F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Name = "SensibilityTestPanel";
			this.Size = new Size(756, 206);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
