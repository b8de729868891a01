using DevUI.Controls;
using System.Drawing;
using System.Windows.Forms;


namespace DevUI.UserControls.DataDownload
{
    /// <summary>
    /// Form shell for the accelerometer download screen; the body is a DynamicRowsTable that fills
    /// its rows at runtime.
    /// </summary>
    public class DataDownloadForm : FormBase
    {
        private bool launched = false;

        /// <summary>
        /// The height is fixed at 210 while the rows come from the table.
        /// </summary>
        public override Size? FormSize => new Size(800, 210);
        public override string FormTitle => "Acc Data Download";

        public override Control BuildPanel()
        {
            return new DynamicRowsTable();
        }
    }

}
