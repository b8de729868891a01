using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DevUI.WinForms
{
    /// <summary>
    /// Auto scrolling Rich Text Box, inherited from the Rich Text Box class.
    /// </summary>
    public class ScrollingRichTextBox : RichTextBox
    {
        /// <summary>
        /// Win32 message WM_VSCROLL (0x0115) with scroll code SB_BOTTOM.
        /// </summary>
        const int _WM_VSCROLL = 277;
        const int _SB_BOTTOM = 7;

        private System.ComponentModel.IContainer components;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern nint SendMessage(nint hWnd, uint Msg, nint wParam, nint LParam);

        /// <summary>
        /// An impletation of the scrollToBottom function to be used by the RichTextBox.
        /// </summary>
        public void ScrollToBottom()
        {
            // The Handle getter creates the window if it does not exist yet, so calling this
            // before the box is shown builds the handle early.
            SendMessage(this.Handle, _WM_VSCROLL, new IntPtr(_SB_BOTTOM), new IntPtr(0));
        }

        /// <summary>
        /// Also disposes the designer components container when it was created.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
