using DevUI.Formating;
using DevUI.WinForms;
using ReleaseTransmitterApp.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RTA.Panels
{
    public class RTA_AboutPanel : UserControl
    {
        public RTA_AboutPanel()
        {
            InitializeComponent();

            Font = FontCreator.Create(FontFamilies.Arial, 10);
            pan_Buttom.BackColor = AppColors.SynenexBlue;
            lab_AppTitle.Text = AppSignature.AppName + " " + AppSignature.AppVersion;
            
            // A missing website or support address shows as empty link text instead of the
            // designer text.
            ll_Website.Text = AppSignature.Website ?? "";
            ll_Website.LinkColor = AppColors.SynenexBlue;
            
            ll_Support.Text = AppSignature.SupportMail ?? "";
            ll_Support.LinkColor = AppColors.SynenexBlue;

            // The year is taken from today's date each time the panel is built, not stored in the
            // signature.
            lab_CopyRight.Text = $"{AppSignature.Copyright} {DateTime.Today.Year}";
            lab_CopyRight.ForeColor = AppColors.SynenexText;

            // Event wiring
            Click += (ss, ee) => FormClose.Invoke();
            // Clicks on the panel, the close link, the logo or the bottom strip all go through
            // FormClose.
            ll_close.AsInterface().OnClick(() => FormClose.Invoke());
            pan_Logo.Click += (ss, ee) => FormClose.Invoke();
            pan_Buttom.Click += (ss, ee) => FormClose.Invoke();

            // The links open the signature's values, so they stay in step with the text set above.
            ll_Website.AsInterface().OpenWebsite(AppSignature.Website);
            ll_Support.AsInterface().OpenMail(AppSignature.SupportMail);
        }

        /// <summary>
        /// Starts as an empty action, so clicks before a host assigns it do nothing instead of
        /// failing on null.
        /// </summary>
        public Action FormClose = new Action(() => { });

        private Panel pan_Logo;
        private Panel panel2;
        private LinkLabel ll_Support;
        private Label label2;
        private LinkLabel ll_Website;
        private Label label1;
        private Label lab_AppTitle;
        private Label lab_CopyRight;
        private Panel pan_Buttom;
        private LinkLabel ll_close;
        private IContainer components = null;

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
            pan_Logo = new Panel();
            panel2 = new Panel();
            ll_Support = new LinkLabel();
            label2 = new Label();
            ll_Website = new LinkLabel();
            label1 = new Label();
            lab_AppTitle = new Label();
            lab_CopyRight = new Label();
            pan_Buttom = new Panel();
            ll_close = new LinkLabel();
            panel2.SuspendLayout();
            pan_Buttom.SuspendLayout();
            SuspendLayout();
            // 
            // pan_Logo
            // 
            pan_Logo.BackgroundImage = ReleaseTransmitterApp.Properties.Resources.Synenex_Aerospace_Logo___Horizontal;
            pan_Logo.BackgroundImageLayout = ImageLayout.Zoom;
            pan_Logo.Location = new Point(15, 46);
            pan_Logo.Name = "pan_Logo";
            pan_Logo.Size = new Size(502, 114);
            pan_Logo.TabIndex = 0;
            // 
            // panel2
            // 
            panel2.Controls.Add(ll_Support);
            panel2.Controls.Add(label2);
            panel2.Controls.Add(ll_Website);
            panel2.Controls.Add(label1);
            panel2.Location = new Point(25, 238);
            panel2.Name = "panel2";
            panel2.Size = new Size(468, 79);
            panel2.TabIndex = 1;
            // 
            // ll_Support
            // 
            ll_Support.AutoSize = true;
            ll_Support.Location = new Point(108, 41);
            ll_Support.Name = "ll_Support";
            ll_Support.Size = new Size(259, 25);
            ll_Support.TabIndex = 3;
            ll_Support.TabStop = true;
            ll_Support.Text = "mail@company.example";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(8, 40);
            label2.Name = "label2";
            label2.Size = new Size(54, 25);
            label2.TabIndex = 2;
            label2.Text = "Email";
            // 
            // ll_Website
            // 
            ll_Website.AutoSize = true;
            ll_Website.Location = new Point(109, 10);
            ll_Website.Name = "ll_Website";
            ll_Website.Size = new Size(318, 25);
            ll_Website.TabIndex = 1;
            ll_Website.TabStop = true;
            ll_Website.Text = "https://www.company.example/";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(6, 9);
            label1.Name = "label1";
            label1.Size = new Size(75, 25);
            label1.TabIndex = 0;
            label1.Text = "Website";
            // 
            // lab_AppTitle
            // 
            lab_AppTitle.AutoSize = true;
            lab_AppTitle.Location = new Point(15, 200);
            lab_AppTitle.Name = "lab_AppTitle";
            lab_AppTitle.Size = new Size(161, 25);
            lab_AppTitle.TabIndex = 3;
            lab_AppTitle.Text = "Drop-Off Manager";
            // 
            // lab_CopyRight
            // 
            lab_CopyRight.AutoSize = true;
            lab_CopyRight.Location = new Point(13, 5);
            lab_CopyRight.Name = "lab_CopyRight";
            lab_CopyRight.Size = new Size(360, 25);
            lab_CopyRight.TabIndex = 5;
            lab_CopyRight.Text = "Copyright by Sample Devices Ltd";
            // 
            // pan_Buttom
            // 
            pan_Buttom.Controls.Add(lab_CopyRight);
            pan_Buttom.Dock = DockStyle.Bottom;
            pan_Buttom.Location = new Point(0, 352);
            pan_Buttom.Name = "pan_Buttom";
            pan_Buttom.Size = new Size(530, 36);
            pan_Buttom.TabIndex = 6;
            // 
            // ll_close
            // 
            ll_close.AutoSize = true;
            ll_close.Font = new Font("Segoe UI Semibold", 9F, FontStyle.Bold, GraphicsUnit.Point);
            ll_close.LinkColor = Color.FromArgb(64, 64, 64);
            ll_close.Location = new Point(437, 6);
            ll_close.Name = "ll_close";
            ll_close.Size = new Size(83, 25);
            ll_close.TabIndex = 7;
            ll_close.TabStop = true;
            ll_close.Text = "Close [x]";
            // 
            // RTA_AboutPanel
            // 
            AutoScaleDimensions = new SizeF(10F, 25F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(ll_close);
            Controls.Add(pan_Buttom);
            Controls.Add(lab_AppTitle);
            Controls.Add(panel2);
            Controls.Add(pan_Logo);
            MinimumSize = new Size(508, 314);
            Name = "RTA_AboutPanel";
            Size = new Size(530, 388);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            pan_Buttom.ResumeLayout(false);
            pan_Buttom.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
