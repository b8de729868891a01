/*
 * Exposes the controls of a conversion view: a source-directory link label, a bindable table, name
 * and date search boxes, a convert button, auto-convert and pre-convert check boxes, and a
 * progress bar hider.
 */
using DevUI.GUI_Elements;
using DevUI.WinForms;

namespace DevUI.HTML_Converter
{
    public interface IConvertPanel
    {
        public ILinkLabel SourceDirectory { get; }
        public IBindableDataGrid Table { get; }
        public ITextBox NameSearch { get; }
        public ITextBox DateSearch { get; }
        public IButton ConvertButton { get; }
        public ICheckBox AutoConvert { get; }
        public ICheckBox PreConvert { get; }
        public ControlHider ProgressBarHider { get; }
    }
}
