/*
 * Shows a software manual in a PDF viewer control that fills the panel and is shown only after a
 * manual is loaded.
 */
using RTA.Behaviour;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRo.FileSystem;

namespace RTA.Panels
{
    public class ManualPanel : UserControl
    {
        public ManualPanel()
        {
            InitializeComponent();
            // Hidden by default, so the parameterless constructor, or a runtime that cannot run,
            // leaves an empty panel.
            pdfControlSoftware.Visible = false;
        }

        public ManualPanel(FilePath SofwareManual) : this()
        {
            if (PDFManualRuntime.CanRun)
                displaymanual(pdfControlSoftware, SofwareManual);
        }

        /// <summary>
        /// Points the control at the reader's folder and executable from PDFManualRuntime before
        /// loading, because the designer default has no path; opens at page 1 and then makes it
        /// visible.
        /// </summary>
        private void displaymanual(SumatraPDF.SumatraPDFControl control, FilePath  manual)
        {
            
            control.SumatraPDFPath = PDFManualRuntime.PDFReaderPath.Folder;
            control.SumatraPDFExe = PDFManualRuntime.PDFReaderPath.File;
            control.LoadFile(manual, 1);
            control.Visible = true;
        }

        private SumatraPDF.SumatraPDFControl pdfControlSoftware;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ManualPanel));
            pdfControlSoftware = new SumatraPDF.SumatraPDFControl();
            SuspendLayout();
            // 
            // pdfControlSoftware
            // 
            pdfControlSoftware.BackColor = SystemColors.ActiveBorder;
            pdfControlSoftware.BackgroundImage = (Image)resources.GetObject("pdfControlSoftware.BackgroundImage");
            pdfControlSoftware.BackgroundImageLayout = ImageLayout.Center;
            pdfControlSoftware.DisplayMode = default;
            pdfControlSoftware.Dock = DockStyle.Fill;
            pdfControlSoftware.KeyAccelerators = false;
            pdfControlSoftware.Location = new Point(0, 0);
            pdfControlSoftware.Name = "pdfControlSoftware";
            pdfControlSoftware.NamedDest = null;
            pdfControlSoftware.Page = 0;
            pdfControlSoftware.Size = new Size(906, 1034);
            pdfControlSoftware.SumatraPDFExe = "SumatraPDF.exe";
            pdfControlSoftware.SumatraPDFPath = null;
            pdfControlSoftware.TabIndex = 1;
            pdfControlSoftware.Text = "sumatrapdfControl1";
            pdfControlSoftware.TocVisible = false;
            pdfControlSoftware.ToolBarVisible = false;
            pdfControlSoftware.Zoom = 0F;
            pdfControlSoftware.ZoomVirtual = default;
            // 
            // ManualPanel
            // 
            AutoScaleDimensions = new SizeF(10F, 25F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pdfControlSoftware);
            Name = "ManualPanel";
            Size = new Size(906, 1034);
            ResumeLayout(false);
        }
    }
}
