/*
 * A form that hosts one control filling its client area and takes its title from the given
 * caption. Only the parameterless constructor runs the designer setup, while the control-taking
 * constructors size the form to the control instead. InvokeClose closes the form through
 * InvokeOrCallOrWhatever.
 */
using DevUI.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace DevUI.WinForms
{
    public class SingleControlForm : Form
    {
        private System.ComponentModel.IContainer components;

        public SingleControlForm()
        {
            InitializeComponent();
        }
        public SingleControlForm(Control c, string FormTilte)
        {
            // Size is copied before docking, so the form starts at the control's size and the
            // control then fills it.
            this.Size = c.Size;
            this.Controls.Add(c);
            c.Dock = DockStyle.Fill;
            this.Text = FormTilte;
        }

        public void InvokeClose()
        {
            this.InvokeOrCallOrWhatever(this.Close);
        }


        public SingleControlForm(Control c) : this(c, "") { }


        public SingleControlForm(Control c, string formTilte, FormStartPosition position) : this(c, formTilte)
        {
            this.StartPosition = position;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when one exists, and base disposal runs in
            // every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(10F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new Size(720, 408);
            this.Name = "SingleControlForm";
            this.Text = "SingleControlForm";
            this.ResumeLayout(false);
        }
    }
}
