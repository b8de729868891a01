using DevUI.GUI_Elements;
using DevUI.WinForms;

namespace RTA.Panels;

/// <summary>
/// The folder grid and buttons manage the folder list, and the files grid shows the files found in
/// those folders.
/// </summary>
public interface IKeyFilesManagementPanel {
    IButton AddFolder { get; }
    IButton RemoveFolder { get; }
    IButton RefreshFolder { get; }
    IGridView FolderGrid { get; }

    IGridView FilesGrid { get; }

    /// <summary>
    /// Hides or will display the description panel
    /// </summary>
    void DescriptionVisible(bool isVisible);
}
