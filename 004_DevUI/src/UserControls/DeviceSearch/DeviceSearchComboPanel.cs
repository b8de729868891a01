/*
 * Wraps the designer-built device type combo box, check box, found-target label and search button
 * in the WinForms interface types, so a view can drive the selectable device search through the
 * panel interfaces without touching the controls.
 */
using DevUI.WinForms;

namespace DevUI.UserControls.DeviceSearch
{
    public partial class DeviceSearchComboPanel : System.Windows.Forms.UserControl, IDeviceSearchPanel , IStaticDeviceSearchPanel
    {
        public DeviceSearchComboPanel()
        {
            InitializeComponent();
            // The wrappers are made after InitializeComponent because the control fields are null
            // until it has run.
            DeviceType = comboDeviceType.AsInterface();
            OnlySpecific = cb_DoDeviceSearch.AsInterface();
            FoundTarget = lab_foundScope.AsInterface();
            DeviceSearch = btn_Search.AsInterface();
        }

        public DevUI.WinForms.IComboBox DeviceType { get; }

        public DevUI.WinForms.ICheckBox OnlySpecific { get; }

        public DevUI.WinForms.ILabel FoundTarget { get; }

        public DevUI.WinForms.IButton DeviceSearch { get; }
        public DevUI.WinForms.ILabel SearchTitle { get; }
    }


    
}
