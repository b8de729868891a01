using System.Windows.Forms;
using DevUI.WinForms;

namespace DevUI.Panels {
	public class ApplyMagnetPanel : DevUI.GUI_Elements.UserControlBase, DevUI.GUI_Elements.IApplyMagnetPanel, DevUI.GUI_Elements.IHasProcessingPanel {
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.RichTextBox rtb_Info;
		private System.Windows.Forms.Panel pan_Bottom;
		private System.Windows.Forms.Button btn_retry;
		private System.Windows.Forms.Label lab_abort;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel pan_Color;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.ComponentModel.IContainer components = null;

		public DevUI.WinForms.ITextField Info {
			get;
		}

		public DevUI.WinForms.IButton Retry {
			get;
		}

		public DevUI.GUI_Elements.IProcessingPanel Processing {
			get;
		}

		public ApplyMagnetPanel() {
			InitializeComponent();
			this.Processing = new DevUI.GUI_Elements.ProcessingPanelBehaviour(this.progressBar,this.pan_Color);
			this.Retry = btn_retry.AsInterface();
			this.Info  = rtb_Info .AsInterface();
			
			this.btn_retry.VisibleChanged += (_, _) => {
				if(this.btn_retry.Visible) this.lab_abort.Dock = DockStyle.Left;
				else this.lab_abort.Dock = DockStyle.Right;
			};
		}

		#region Custom Methods
		public void SetColors(System.Drawing.Color BackColor, System.Drawing.Color ForeColor) {
			this.pan_Bottom.BackColor = BackColor;
			this.pan_Bottom.ForeColor = ForeColor;
		}
		#endregion
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent() {
			panel2 = new System.Windows.Forms.Panel();
			rtb_Info = new System.Windows.Forms.RichTextBox();
			pan_Bottom = new System.Windows.Forms.Panel();
			btn_retry = new System.Windows.Forms.Button();
			lab_abort = new System.Windows.Forms.Label();
			tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			pan_Color = new System.Windows.Forms.Panel();
			progressBar = new System.Windows.Forms.ProgressBar();
			panel2.SuspendLayout();
			pan_Bottom.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			pan_Color.SuspendLayout();
			SuspendLayout();
			// 
			// panel2
			// 
			panel2.BackColor = System.Drawing.SystemColors.Window;
			panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panel2.Controls.Add(rtb_Info);
			panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			panel2.Location = new System.Drawing.Point(3, 15);
			panel2.Name = "panel2";
			panel2.Padding = new System.Windows.Forms.Padding(11, 12, 9, 8);
			panel2.Size = new System.Drawing.Size(567, 357);
			panel2.TabIndex = 1;
			// 
			// rtb_Info
			// 
			rtb_Info.BackColor = System.Drawing.SystemColors.Window;
			rtb_Info.BorderStyle = System.Windows.Forms.BorderStyle.None;
			rtb_Info.Dock = System.Windows.Forms.DockStyle.Fill;
			rtb_Info.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
			rtb_Info.ForeColor = System.Drawing.SystemColors.MenuText;
			rtb_Info.Location = new System.Drawing.Point(11, 12);
			rtb_Info.Name = "rtb_Info";
			rtb_Info.ReadOnly = true;
			rtb_Info.Size = new System.Drawing.Size(545, 335);
			rtb_Info.TabIndex = 0;
			rtb_Info.Text = "Please apply magnet as specified in the user magnet. ";
			// 
			// pan_Bottom
			// 
			pan_Bottom.Controls.Add(btn_retry);
			pan_Bottom.Controls.Add(lab_abort);
			pan_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			pan_Bottom.Location = new System.Drawing.Point(0, 375);
			pan_Bottom.Margin = new System.Windows.Forms.Padding(0);
			pan_Bottom.Name = "pan_Bottom";
			pan_Bottom.Size = new System.Drawing.Size(573, 28);
			pan_Bottom.TabIndex = 0;
			// 
			// btn_retry
			// 
			btn_retry.Dock = System.Windows.Forms.DockStyle.Right;
			btn_retry.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			btn_retry.FlatAppearance.BorderSize = 2;
			btn_retry.FlatStyle = System.Windows.Forms.FlatStyle.System;
			btn_retry.Location = new System.Drawing.Point(447, 0);
			btn_retry.Margin = new System.Windows.Forms.Padding(0);
			btn_retry.Name = "btn_retry";
			btn_retry.Size = new System.Drawing.Size(126, 28);
			btn_retry.TabIndex = 1;
			btn_retry.Text = "Retry";
			btn_retry.UseVisualStyleBackColor = true;
			// 
			// lab_abort
			// 
			lab_abort.AutoSize = true;
			lab_abort.Dock = System.Windows.Forms.DockStyle.Left;
			lab_abort.Location = new System.Drawing.Point(0, 0);
			lab_abort.Name = "lab_abort";
			lab_abort.Size = new System.Drawing.Size(225, 25);
			lab_abort.TabIndex = 0;
			lab_abort.Text = "Close this window to abort";
			lab_abort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(pan_Bottom, 0, 2);
			tableLayoutPanel1.Controls.Add(panel2, 0, 1);
			tableLayoutPanel1.Controls.Add(pan_Color, 0, 0);
			tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 3;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			tableLayoutPanel1.Size = new System.Drawing.Size(573, 403);
			tableLayoutPanel1.TabIndex = 0;
			// 
			// pan_Color
			// 
			pan_Color.Controls.Add(progressBar);
			pan_Color.Dock = System.Windows.Forms.DockStyle.Fill;
			pan_Color.Location = new System.Drawing.Point(0, 0);
			pan_Color.Margin = new System.Windows.Forms.Padding(0);
			pan_Color.Name = "pan_Color";
			pan_Color.Size = new System.Drawing.Size(573, 12);
			pan_Color.TabIndex = 2;
			// 
			// progressBar
			// 
			progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
			progressBar.Location = new System.Drawing.Point(0, 0);
			progressBar.Margin = new System.Windows.Forms.Padding(0);
			progressBar.MarqueeAnimationSpeed = 30;
			progressBar.Name = "progressBar";
			progressBar.Size = new System.Drawing.Size(573, 12);
			progressBar.TabIndex = 3;
			// 
			// ApplyMagnetPanel
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(tableLayoutPanel1);
			Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
			Name = "ApplyMagnetPanel";
			Size = new System.Drawing.Size(573, 403);
			panel2.ResumeLayout(false);
			pan_Bottom.ResumeLayout(false);
			pan_Bottom.PerformLayout();
			tableLayoutPanel1.ResumeLayout(false);
			pan_Color.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion

	}
}
