/*
 * Lets the user pick an output folder. Clicking the display or select control opens a folder
 * dialog, and the chosen folder is stored in SelectedFolder. Each change of SelectedFolder updates
 * the caption, enables the open-folder control only for an existing directory and points its click
 * at the file explorer. StoreFolderIO loads the value from user settings, then writes it back and
 * saves on disposal.
 */
using DevUI.Forms;
using DevUI.WinForms;
using DallaDex.FileSystem;
using NorleRo.CleanUp;
using NorleRo.FileSystem;
using NorleRo.Reactive;

namespace DevUI.UserControls;

public class SelectFolderBehaviour : Component
{
    private readonly ISelectFolderPanel panel;
    private bool validFolder;

    /// <summary>
    /// Setting SelectedFolder from the stored setting runs the subscription, so the panel refreshes
    /// at once.
    /// </summary>
    public void StoreFolderIO(DevUI.Interfaces.IComponent owner, string keyword = "OuputFolder")
    {
        var file = AppFilesOld.UserSettings.GetProperty(owner, keyword);
        SelectedFolder.Value = file.Value;
        Disposables.DoCollect(
            () => file.Value = SelectedFolder.Value,
            file.Save).DisposeWith(this);
    }

    public Changeable<Folder> SelectedFolder { get; } = new((Folder)"");

    public Func<Folder, string> PathDisplay { get; set; } = folder => folder.Location.FriendlyCompact();

    protected virtual string selectFolderText { get; } = "Results Output Folder";

    public SelectFolderBehaviour(ISelectFolderPanel panel)
    {
        this.panel = panel;

        Disposables.Collect(
            panel.DisplayFolder.OnClick(selectFolderHandler),
            panel.SelectFolder.OnClick(selectFolderHandler)
        ).DisposeWith(this);

        SelectedFolder.Subscribe(path =>
        {
            validFolder = path.Location.IsDirectory();
            panel.DisplayFolder.Caption = validFolder
                ? PathDisplay(SelectedFolder)
                : "<< no folder selected >>";
            panel.OpenFolder.IsEnabled = validFolder;
            panel.OpenFolder.OnClickHandler = validFolder
                ? () => FileDialogs.OpenFileExplorer(path)
                : () => { };
        }).DisposeWith(this);
    }

    private async void selectFolderHandler()
    {
        var location = SelectedFolder.Value.Location;
        var folder = (Folder)await FileDialogs.SelectFolder(selectFolderText, location);
        // A cancelled or invalid selection leaves the current folder unchanged; the dialog opens
        // at the current folder's location.
        if (folder.IsValid)
        {
            SelectedFolder.Set(new Folder(folder));
            panel.DisplayFolder.Caption = PathDisplay(SelectedFolder);
        }
    }
}
