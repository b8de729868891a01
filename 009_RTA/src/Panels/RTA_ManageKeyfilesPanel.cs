/*
 * Splits the view horizontally, with the folder grid and its three buttons in the upper half and
 * the file grid in the lower half. An optional description line sits above both halves. The
 * buttons are handed out as IButton wrappers, and the grids are exposed directly through their
 * IGridView type.
 */
using System.Windows.Forms;
using DevUI.GUI_Elements;
using DevUI.WinForms;

namespace RTA.Panels;

/// <summary>
/// The key file folders with their add, remove and refresh buttons above the files found in them;
/// the description line can be hidden.
/// </summary>
public class RTA_ManageKeyfilesPanel : UserControl, IKeyFilesManagementPanel
{
    public IButton AddFolder { get; }
    public IButton RemoveFolder { get; }
    public IButton RefreshFolder { get; }
    public IGridView FolderGrid => grid_folders;
    public IGridView FilesGrid => grid_files;

    private readonly GridView grid_folders = new() { Dock = DockStyle.Fill };
    private readonly GridView grid_files = new() { Dock = DockStyle.Fill };
    private readonly Label lab_description = new()
    {
        Dock = DockStyle.Top,
        AutoSize = true,
        Text = "Key files are read from the folders below."
    };

    public RTA_ManageKeyfilesPanel()
    {
        var btn_add = new Button { Text = "Add Folder", AutoSize = true };
        var btn_remove = new Button { Text = "Remove Folder", AutoSize = true };
        var btn_refresh = new Button { Text = "Refresh", AutoSize = true };
        var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        buttons.Controls.AddRange([btn_add, btn_remove, btn_refresh]);

        var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
        split.Panel1.Controls.Add(grid_folders);
        // Buttons are added after the grid, so they dock to the top first and the Fill grid takes
        // the space beneath them.
        split.Panel1.Controls.Add(buttons);
        split.Panel2.Controls.Add(grid_files);

        // The split is added before the label, so the label docks to the top first and the split
        // fills the rest below it.
        Controls.Add(split);
        Controls.Add(lab_description);

        AddFolder = btn_add.AsInterface();
        RemoveFolder = btn_remove.AsInterface();
        RefreshFolder = btn_refresh.AsInterface();
    }

    /// <summary>
    /// Hiding the label lets the split grow into the label's space at the next layout.
    /// </summary>
    public void DescriptionVisible(bool isVisible) => lab_description.Visible = isVisible;
}
