/*
 * Exposes the designer-built controls of the conversion panel through interface properties, so
 * view code such as HTMLConvertView works against IConvertPanel instead of WinForms types. The
 * constructor must run InitializeComponent first, because the wrappers are built from the fields
 * it creates, and it starts with the progress bar panel hidden.
 */
using DevUI.Controls;
using DevUI.GUI_Elements;
using DevUI.WinForms;

namespace DevUI.HTML_Converter {
    public partial class HTML_ConvertPanel : UserControl, IConvertPanel {
        public ILinkLabel SourceDirectory { get; }
        public IBindableDataGrid Table { get; }
        public ITextBox NameSearch { get; }
        public ITextBox DateSearch { get; }
        public IButton ConvertButton { get; }
        public ICheckBox AutoConvert { get; }
        public ControlHider ProgressBarHider { get; }
        public ICheckBox PreConvert { get; }
        public HTML_ConvertPanel() {
            InitializeComponent();
            SourceDirectory = link_folder.AsInterface();
            Table = bindableDataGrid.AsInterface();
            NameSearch = tb_Suchfeld.AsInterface();
            DateSearch = tb_Monate.AsInterface();
            ConvertButton = btn_convert.AsInterface();
            AutoConvert = cb_AutoConvert.AsInterface();
            PreConvert = cb_PreConvert.AsInterface();
            ProgressBarHider = new(pan_PrBar);
            ProgressBarHider.Hide();
        }
    }
}
