using DevUI.GUI_Elements.ConnectivityPanels;
using DevUI.WinForms;

namespace DevUI.UserControls.ConnectedDevices
{
    partial class BLEConnectPanel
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
            this.lab_Device = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btn_Connect = new System.Windows.Forms.Button();
            this.cb_Devices = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lab_Device
            // 
            this.lab_Device.AutoSize = true;
            this.lab_Device.Location = new System.Drawing.Point(3, 4);
            this.lab_Device.Name = "lab_Device";
            this.lab_Device.Size = new System.Drawing.Size(64, 25);
            this.lab_Device.TabIndex = 0;
            this.lab_Device.Text = "Device";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cb_Devices);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.lab_Device);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(904, 35);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btn_Connect);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(632, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(272, 35);
            this.panel2.TabIndex = 3;
            // 
            // btn_Connect
            // 
            this.btn_Connect.Dock = System.Windows.Forms.DockStyle.Top;
            this.btn_Connect.Location = new System.Drawing.Point(0, 0);
            this.btn_Connect.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Connect.Name = "btn_Connect";
            this.btn_Connect.Size = new System.Drawing.Size(272, 35);
            this.btn_Connect.TabIndex = 0;
            this.btn_Connect.Text = "Connect";
            this.btn_Connect.UseVisualStyleBackColor = true;
            // 
            // cb_Devices
            // 
            this.cb_Devices.FormattingEnabled = true;
            this.cb_Devices.Location = new System.Drawing.Point(73, 1);
            this.cb_Devices.Name = "cb_Devices";
            this.cb_Devices.Size = new System.Drawing.Size(553, 33);
            this.cb_Devices.TabIndex = 4;
            // 
            // BLEConnectPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "BLEConnectPanel";
            this.Size = new System.Drawing.Size(904, 35);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lab_Device;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btn_Connect;
        private System.Windows.Forms.ComboBox cb_Devices;

        public IButton ConnectAction { get; }
        public ILabel DeviceLabel { get; }
        public IComboBox DevicesBinding { get; }
    }
}
