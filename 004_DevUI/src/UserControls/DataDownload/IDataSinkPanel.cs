/*
 * Sink settings: a create-subfolder check box, a directory link label and a filename box.
 */
using DevUI.WinForms;

namespace DevUI.UserControls.DataDownload;

public interface IDataSinkPanel
{
    ICheckBox CreateSubfolder { get; }
    ILinkLabel Directory { get; }
    ITextBox Filename { get; }
}
