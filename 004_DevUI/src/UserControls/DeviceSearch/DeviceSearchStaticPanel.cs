/*
 * Wraps the designer-built title label, found-target label and search button as WinForms
 * interfaces for IStaticDeviceSearchPanel, the fixed-type panel the factory pairs with
 * StaticDeviceSearchView.
 */
using DevUI.WinForms;

namespace DevUI.UserControls.DeviceSearch
{
    public partial class DeviceSearchStaticPanel : System.Windows.Forms.UserControl , IStaticDeviceSearchPanel
    {
        public DeviceSearchStaticPanel()
        {
            InitializeComponent();
            FoundTarget = lab_foundScope.AsInterface();
            DeviceSearch = btn_Search.AsInterface();
            SearchTitle = lab_SearchTitle.AsInterface();
        }

        public DevUI.WinForms.ILabel SearchTitle { get; }
        public DevUI.WinForms.ICheckBox OnlySpecific { get; }
        public DevUI.WinForms.ILabel FoundTarget { get; }

        public DevUI.WinForms.IButton DeviceSearch { get; }
    }


   
}
