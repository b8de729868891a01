/*
 * Manages key files through a panel with two grids: one lists key files and one lists folders.
 * Both grids are fed from the handle's observable collections. Changes to folders, files and
 * transmitters go into the shared Lookup record, and the folder and file updates are throttled to
 * 100 ms; the grid columns then read their text from Lookup. Selecting folders filters the file
 * grid and resets the Remove Folder button. Right-clicking a row opens a context menu. The
 * bindings and subscriptions are gathered at the end of the constructor and handed to
 * DisposeLogged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevUI.Classes;
using DevUI.Forms;
using DevUI.GUI_Elements;
using DevUI.UserControls;
using DevUI.WinForms;
using RTA.Panels;
using DallaDex.KeyFiles;
using LanmeDex;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Formatters;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Logging;
using NorleRo.Reactive;
using RTA.Handles;
using NorleRo.Threading;
using NorleRo.Types;
using static NorleRo.Formatters.MultiLineText;

namespace RTA.Behaviour;

public class KeyFilesManagementView : BaseView
{
    /// <summary>
    /// Shared state for this view: the updateGUI subscriptions write to it, and the column
    /// providers and the file right-click handler read from it.
    /// </summary>
    lookup Lookup = new();

    readonly KeyfileAppHandle handle;

    public KeyFilesManagementView(IKeyFilesManagementPanel panel, KeyfileAppHandle handle)
    {
        var files  = handle.Keyfiles;
        this.handle = handle;

        // The bindings must exist before the menus, filters and update subscriptions below are
        // attached to them.
        var fileBinding   = keyFilesGrid(panel.FilesGrid);
        var folderBinding = folderGrid(panel.FolderGrid);

        // Files are chosen one at a time, while several folders can be selected so that the file
        // filter can cover more than one folder.
        fileBinding.Multiselect.Value   = false;
        folderBinding.Multiselect.Value = true;

        // Carries the current folder selection, which the menu factory reads and two subscribers
        // react to.
        var folderBus = folderBinding.SelectionBus.Participate(this, "Folder Filter");


        var buttons = Disposables.Collect(
            panel.AddFolder.OnClick(async ()
                                        => {
                                               var folder = await DialogForms.OpenFolderDialog("Select Keyfile Folder", "");

                                               // The single folder picked in the dialog is wrapped
                                               // in a one-element list for AddFolders.
                                               files.AddFolders(new FilePath(folder).ToSingleElementList());

                                           }),
            panel.RefreshFolder.OnClick(files.Refresh));


        // When a menu action succeeds, the callback waits 50 ms and then refreshes only the
        // affected folder's row.
        KeyFilesManagementContextMenu? menuFactory = new(handle, 
                                 () => folderBus.Value,               
                                 (key, res) => res.OnSuccess(
                                                             async () => 
                                                             {
                                                                 await Task.Delay(50);
                                                                 folderBinding.UpdateRow(key);
                                                             }));

        var   menus       = contextMenu(files, fileBinding, folderBinding, menuFactory);
        var   folderEvent = filterFromFolderSelection(folderBus,files, selection => fileBinding.Filter(selection, false));
        var   update      = updateGUI(files, fileBinding, folderBinding);
        
        // Rebuilds the Remove Folder button on every selection change. For example, one folder
        // named A gives "Remove Folder A", and three folders give "Remove 3 Folders". On an empty
        // selection the button is disabled and its caption cleared, but the click handler set
        // earlier stays in place.
        folderBus.Subscribe(selection =>
                            {
                                panel.RemoveFolder.IsEnabled = selection.NotEmpty;

                                if (selection.IsEmpty)
                                {
                                    panel.RemoveFolder.Caption = "";
                                    return;
                                }

                                var folders = files.KeyFileFolders.Value.ApplySelection(selection).ToList();

                                panel.RemoveFolder.Caption =
                                    folders.Count == 1
                                        ? "Remove Folder " + folders.First().Name
                                        : $"Remove {folders.Count} Folders";

                                // The handler captures the folder list resolved at selection time,
                                // not at click time.
                                panel.RemoveFolder.OnClickHandler = () => handle.RemoveFolder(folders);
                            });


        var   watch       = files.KeyFileFolders.Sign(this, "Show/Hide Description").Subscribe(folders =>
                            {
                                // The description shows only while no folders are present.
                                var show = !folders.Any();
                                
                                panel.DescriptionVisible(show);
                            });  

        Disposables.Collect(fileBinding,
                            folderBinding,
                            menus,
                            folderEvent,
                            update,
                            buttons,
                            watch).DisposeLogged(this);
    }

    IDisposable contextMenu(IKeyFileHandle files, DataGridBinding fileBinding, DataGridBinding folderBinding, KeyFilesManagementContextMenu menuFactory)
    {
        return Disposables.Collect(
                                           fileBinding.RightClick(click =>
                                                                  {
                                                                      // A click whose ID is not among the current key
                                                                      // files is ignored.
                                                                      if(!files.Keyfiles.Value.TryGetID(click, out KeyFile? file)) return;

                                                                      // Files missing from the drop-off lookup get an
                                                                      // empty transmitter list.
                                                                      if(!Lookup.DropOff.Value.TryGetValue(click.ID, out var transmitters)) transmitters = new();

                                                                      // The menu is built for each click from the file and
                                                                      // the transmitters that hold its drop-off.
                                                                      menuFactory.FileClicked(file, transmitters).Show(click.Location);
                                                                  }),
                                           folderBinding.RightClick(click =>
                                                                    {
                                                                        // A click whose ID is not among the current folders
                                                                        // is ignored.
                                                                        if(!files.KeyFileFolders.Value.TryGetID(click, out KeyFileFolder? folder)) return;

                                                                        menuFactory.FolderClicked(folder).Show(click.Location);                           
                                                                    })
                                          );
    }

    IDisposable updateGUI(IKeyFileHandle files, DataGridBinding fileBinding, DataGridBinding folderBinding)
    {
		var updateFolders =
	        files.KeyFileFolders.Sign(this, "Updating Folders")
	             .Subscribe(Timers.ThrottledCall(TimeSpan.FromMilliseconds(100),
	                                       (IReadOnlyList<KeyFileFolder> folders) =>
	                                       {
	                                           var value = files.KeyFileFolders.Value;

	                                           // Lookup is updated before Push so that the columns,
	                                           // which read from Lookup, resolve the new rows.
	                                           Lookup.Folder.UpdateSource(value);

	                                           folderBinding.Push(value);
	                                       }).Logged(this, () => "Folders Updated"));

        var updateFiles =
	        files.Keyfiles.Sign(this, "Updating Files")
	             .Subscribe(Timers.ThrottledCall(TimeSpan.FromMilliseconds(100),
	                                       (IReadOnlyList<KeyFile> files) =>
	                                       {
	                                           Lookup.Files.UpdateSource(files);

	                                           // Lookup receives the full list, but the grid gets
	                                           // at most KEYFILE_DISPLAY_LIMIT rows.
	                                           fileBinding.Push(files.TakeMax(KEYFILE_DISPLAY_LIMIT));
	                                       }).Logged(this, () => "Files Updated"));

        // This subscription is not throttled. After DropOff changes, RefreshAll makes the On
        // Device column and its tooltips recompute.
        var updateTransmitters =
	        handle.TransmitterBus.Binding.Sign(this, "DropOff Lists query")
	              .Subscribe(transmitters =>
	                         {
	                             Lookup.DropOff.UpdateSource(transmitters);

	                             fileBinding.RefreshAll();
	                         });

    
        return Disposables.Collect(updateFolders, updateFiles, updateTransmitters);
    }

    /// <summary>
    /// Turns a folder selection into a file selection. The filter accepts a file when no folder is
    /// selected or when the file's path starts with any selected folder's location. The selection
    /// handed on holds the files that fail the filter. So an empty folder selection gives an empty
    /// file selection, and selecting one folder yields every file outside it.
    /// </summary>
    IDisposable filterFromFolderSelection(BusParticipantHandle<Selection> folderBus, IKeyFileHandle files, Action<Selection> performFilter) =>
        folderBus.Subscribe(folderSelection =>
                            {
                                var empty = folderSelection.Count == 0;

                                var paths =
                                    files.KeyFileFolders.Value.ApplySelection(folderSelection)
                                         .Select(f => f.Location)
                                         .ToList();

                                Predicate<KeyFile> filter = file => empty || paths.Any(f => file.Path.Path.StartsWith(f));

                                var selection = files.Keyfiles.Value.WherePredicate(filter.Not()).AsSelection();

                                performFilter(selection);
                            });

    DataGridBinding keyFilesGrid(IGridView files)
    {
        DataGridDefinition def = new()
                                 {
                                     AllowDoubleClicks = true,
                                     Styling = new GridStyling()
                                               {
                                                   AlternatingRowColors = true,
                                                   ShowGridlines        = false
                                               }
                                 };

        // Shows the file's DeviceID, looked up from Lookup.Files.
        def.AddColumn("Drop Off ID", Lookup.Files.Provide<KeyFile>(file => $"{file.DeviceID}")).SetWidth(150);

        // The tooltip text is a header line followed by the friendly name of each transmitter
        // holding the file.
        TextProvider<int> toolTip =
            Lookup.DropOff.Provide(transmitters => Create("Drop Off present on:",
                                                                                  string.Join("\t\n",
                                                                                              transmitters.Select(t => t.FriendlyName()))));

        // A tooltip is shown only when the provider returns non-empty text.
        PredicateGetter<int, string> tooltipPred =
            id =>
            {
                var value = toolTip(id);

                return (value != "", value);
            };

        // For example, three transmitters give "Yes (3)"; files missing from DropOff show "- No
        // -".
        TextProvider<List<ReleaseTransmitter>> present = transmitters => $"Yes ({transmitters.Count})";

        def.AddColumn("On Device", Lookup.DropOff.Provide(present, "- No -")).AlignCenter().SetTooltips(tooltipPred);
        def.AddColumn("Source",
                      Lookup.Files.Provide<KeyFile>(file => file.Path.FriendlyCompact())).Fill();

        return new DataGridBinding(files, def);
    }

    DataGridBinding folderGrid(IGridView grid)
    {
        // Deselection allows an empty folder selection, which clears the file filter.
        DataGridDefinition def = new()
                                 {
                                     CanDeselect = true
                                 };

        // A null folder name shows as empty text.
        def.AddColumn("Folder Name", Lookup.Folder.Provide<KeyFileFolder>(folder => folder.Name ?? ""));

        def.AddColumn("Keyfiles",
                      Lookup.Folder.Provide<KeyFileFolder>(folder => $"{folder.Keyfiles.Count} Keyfiles")).AlignCenter();

        def.AddColumn("Source",
                      Lookup.Folder.Provide<KeyFileFolder>(folder => folder.Location.FriendlyInfo())).Fill();

        return new DataGridBinding(grid, def);
    }

    /// <summary>
    /// This is the cap on rows pushed to the file grid; the Lookup still holds every file.
    /// </summary>
    const int KEYFILE_DISPLAY_LIMIT = 10_000;

    record lookup
    {
        public LockingLookup<KeyFile> Files { get; } = new();

        public LockingLookup<KeyFileFolder> Folder { get; } = new();

        /// <summary>
        /// Maps a file ID to the transmitters its drop-off is on; both the right-click handler and
        /// the On Device column use it.
        /// </summary>
        public TransmitterReverseCollarList DropOff { get; } = new();
    }
}
