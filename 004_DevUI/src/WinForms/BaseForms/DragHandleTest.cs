/*
 * A form whose panel acts as a drag handle: pressing it moves the whole window as if the title bar
 * had been grabbed, by handing the mouse press to Windows through user32.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DevUI.WinForms.BaseForms
{
    public class DragHandleTest : Form
    {
        public DragHandleTest()
        {
            InitializeComponent();
        }

        public const int WM_NCLBUTTONDOWN = 0xA1; // Linke Maustaste im Nicht-Clientbereich gedrückt
        public const int HTCAPTION = 0x2; // Caption-Leiste

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam); // Nachricht wird an ein Fenster geschickt

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture(); // Mauserfassung wird freigegeben


        public void moveHandle()
        {
            // The panel holds the mouse capture after the press; releasing it first lets the
            // window's own move loop, started by the next message, take over the mouse.
            ReleaseCapture(); // Wenn Maustaste losgelassen wird, wird das Ziehen gestoppt (notwendiger Listener)
            SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0); // gemeinsam 2 Nachrichten nötig: nötiger gedrückte Maustaste & nötige Caption-Leiste


        }


        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) // wenn linke Maustaste gedrückt wird
            {
                moveHandle();
            }
        }

        /// <summary>
        /// Calls moveHandle without checking which button was used, unlike the MouseDown handler.
        /// </summary>
        private void panel1_Click(object sender, EventArgs e)
        {
            moveHandle();
        }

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
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.panel1.Location = new System.Drawing.Point(218, 125);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(300, 150);
            this.panel1.TabIndex = 0;
            this.panel1.Click += new System.EventHandler(this.panel1_Click);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // DragHandleTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.panel1);
            this.Name = "DragHandleTest";
            this.Text = "DragHandleTest";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private Panel panel1;
    }
}
