/*
 * Exposes the designer-built controls of the device data screen through the IDeviceDataPanel
 * interfaces, so a view can drive them without WinForms types.
 */
using DevUI.InvocationService.DisplayInterfaces;
using DevUI.UserControls;
using DevUI.UserControls.ReadData;
using DevUI.WinForms;
using System.Reactive.Subjects;
using System.Windows.Forms;
using DallaDex.Data;
using LanmeDex.Data;
using LanmeDex.Serialization;
using LanmeDex.Types;
using NorleRo;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Types;


namespace DevUI.UseCases.DeviceData
{
    public partial class DeviceDataPanel : UserControl, IDeviceDataPanel
    {

        public DeviceDataPanel()
        {
            InitializeComponent();
            // Wrapped once here and stored, so every read of AvailableContent and Info returns the
            // same wrapper.
            AvailableContent = cb_availableData.AsInterface();
            Info = lab_dataInfo.AsInterface();
        }
        public IComboBox AvailableContent { get; }

        /// <summary>
        /// DeviceDataView passes this on whenever it builds a batch tree for a new comm type.
        /// </summary>
        public IBatchTreePanel BatchTreePanel => null;

        public IDataDisplayPanel DataDisplay => datadisplayPanel;

        public ILabel Info { get; }
    }
}
