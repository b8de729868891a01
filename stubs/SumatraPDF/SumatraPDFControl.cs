// Stand-in for the SumatraPDF viewer control (an external PDF reader, not served by any registry): a
// plain control with the members 009_RTA's ManualPanel sets. It renders nothing: LoadFile only keeps
// the file and page it was asked to show.
using System.Windows.Forms;

namespace SumatraPDF
{
    public enum DisplayMode { Automatic }

    public enum ZoomVirtual { None }

    public class SumatraPDFControl : Control
    {
        public string SumatraPDFPath { get; set; }
        public string SumatraPDFExe { get; set; }
        public DisplayMode DisplayMode { get; set; }
        public bool KeyAccelerators { get; set; }
        public string NamedDest { get; set; }
        public int Page { get; set; }
        public bool TocVisible { get; set; }
        public bool ToolBarVisible { get; set; }
        public float Zoom { get; set; }
        public ZoomVirtual ZoomVirtual { get; set; }
        public string FileName { get; private set; }

        public void LoadFile(string fileName, int page)
        {
            FileName = fileName;
            Page = page;
        }
    }
}
