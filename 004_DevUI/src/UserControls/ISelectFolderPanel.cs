/*
 * Three controls for selecting, displaying and opening a folder.
 */
using DevUI.WinForms;

namespace DevUI.UserControls;

public interface ISelectFolderPanel
{
    IControl SelectFolder { get; }
    IControl DisplayFolder { get; }
    IControl OpenFolder { get; }
}
