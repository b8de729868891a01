/*
 * Hosts the designer-built layout: a batch tree beside tabs for serialized and raw data, with an
 * info label above them. It hands each child control out through the panel interfaces, so callers
 * never touch the WinForms types. The constructor builds the controls first, then wraps the label
 * and clears it.
 */
using DevUI.DataDisplay;
using DevUI.UseCases.DeviceData;
using DevUI.WinForms;
using System.Windows.Forms;

namespace DevUI.UserControls.ReadData
{
    //----------------------------------------------------------------
    //	DataDisplayPanel - Class
    //	----------
    //		Data Display using Tree Control for Main Data
    //      Single Data may contain
    //		Developed with WinForms Designer
    //----------------------------------------------------------------
    public partial class DataDisplayPanel : UserControl, IDeviceDataPanel, IDataDisplayPanel
    {
        public IBatchTreePanel BatchTreePanel
        {
            get
            {
                return batchTreePanel;
            }
        }

        /// <summary>
        /// Returns the same raw-data panel as RawDataPanel.
        /// </summary>
        public IRawDataDisplayPanel ViewRawData
        {
            get
            {
                return rawDataPanel;
            }
        }

        public IRawDataDisplayPanel RawDataPanel
        {
            get
            {
                return rawDataPanel;
            }
        }

        public ISerializedDataDisplayPanel SerializedDataPanel
        {
            get
            {
                return serializedDataPanel;
            }
        }

        public ILabel Info { get; }
        public IDataDisplayPanel DataDisplay { get { return this; }}

        public DataDisplayPanel()
        {
            // This must run first, because lab_info is null until the designer code creates it.
            InitializeComponent();
            Info = lab_info.AsInterface();
            lab_info.Text = "";
        }
    }
}
