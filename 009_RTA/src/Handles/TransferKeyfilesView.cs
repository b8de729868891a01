/*
 * Builds a transfer screen with two grids: one lists every key file, and the other lists the
 * selected transmitter's displayed device IDs, where the user stages additions and removals before
 * writing them. The constructor wires the panel's controls to a transmitter bus, to
 * per-transmitter staged state held in States, to a throttled key-file feed and to a debounced
 * search box. Through setState it returns a delegate that lets outside code impose staged changes.
 * Staging actions change the current state and then call _updateTable, which redraws the
 * transmitter grid and toggles the write button. All subscriptions are collected and disposed with
 * the view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using DevUI.Classes;
using DevUI.Formating;
using DevUI.GUI_ControlTypes;
using ContextMenu = DevUI.GUI_ControlTypes.ContextMenu;
using DevUI.GUI_Elements;
using DevUI.UserControls;
using DevUI.WinForms;
using MoreLinq;
using RTA.Panels;
using DallaDex.KeyFiles;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.FileSystem;
using NorleRo.Formatters;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;
using static NorleRo.Threading.Timers;


namespace RTA.Handles
{
    public class TransferKeyfilesView : BaseView
    {
        /// <summary>
        /// The default missions only call MissionLog.Failed, so a handle built without init
        /// overrides reports each add or remove as failed instead of doing it.
        /// </summary>
        public record _handle(IBusChannel<ReleaseTransmitter> Transmitters, IKeyFileHandle KeyFiles)
        {
            public TransmitterDeviceMission AddKeyFiles
            { get; init; } = new((d, tm) => MissionLog.Failed(nameof(TransferKeyfilesView), nameof(AddKeyFiles)));
            public TransmitterDeviceMission RemoveKeyFiles
            { get; init; } = new((d, tm) => MissionLog.Failed(nameof(TransferKeyfilesView), nameof(RemoveKeyFiles)));
        }


        /// <summary>
        /// Holds two views of the latest key files, both refilled together in updateKeyFiles: Files
        /// serves the folder column of the file grid, and Search pairs each file's ID text with the
        /// file for the search box.
        /// </summary>
        private class lookup
        {
            public LockingLookup<KeyFile> Files
            { get; } = new();

            public LockingList<(string, KeyFile)> Search
            { get; } = new();
        }


        private lookup Lookup = new();
        /// <summary>
        /// Keeps the staged adding, removing and displaying selections per transmitter; the State
        /// property below always reads its current entry.
        /// </summary>
        private TransferKeyfilesStates States = new();
        /// <summary>
        /// Markers for the transmitter grid's first column: Right, colored green, marks an ID
        /// staged for adding, and Left, colored red, marks one staged for removal; both are
        /// recolored copies of one shared font format.
        /// </summary>
        private record arrows
        {
            public FormatedString Right
            { get; }

            public FormatedString Left
            { get; }


            private FontFormat arrowsFormating = FontCreator.Create(FontFamilies.WingDings, 10);
            public arrows()
            {
                Right = $"{'\u00e8'}";
                Right.Formating  = arrowsFormating.Colored(Color.Green);
                Left = $"{'\u00e7'}";
                Left.Formating = arrowsFormating.Colored(Color.Red);
            }
        }

        private TransferKeyfilesStates.currentState State => States.Current;
        /// <summary>
        /// Selection of every file from the last key-file push, replaced on each update; the search
        /// filter intersects its matches with it.
        /// </summary>
        NorleRo.Interfaces.Selection currentFiles = new NorleRo.Interfaces.Selection();
        private arrows FormatedArrows = new arrows();

        public TransferKeyfilesView(RTA.Panels.IDropOffManagmentPanel panel, KeyfileAppHandle handle, out DropOffManagementStateDelegate setState)
        {
            var fileGrid = keyFilesGrid(panel.Keyfiles.Table).Named("File Table");
            var editGrid = transmitterGrid(panel.Transmitter.Table).Named("Transmitter Table");

            var transmitterBus = handle.TransmitterBus.Bus.Participate(this, "React to Combobox");
            var transmitterBinding = handle.TransmitterBus.Binding.Sign(this, "Transmitter Combobox").BindComboboxAndBus(panel.Transmitter.Available, handle.TransmitterBus.Bus);

            // Converts the given devices to DeviceID selections, replaces the staged adding and
            // removing sets for that transmitter, then posts the transmitter on the bus.
            DropOffManagementStateDelegate updateState = (transmitter, adding, removing) =>
                {
                    if (this.LoggingRequested(out var log))
                        log(this, () => $"External sender set state of {transmitter} [add: {adding.Count}, remove: {removing.Count}]");

                    States.SetState(transmitter, adding.Select(d => d.DeviceID).AsSelection(), removing.Select(d => d.DeviceID).AsSelection());
                    transmitterBus.Post(transmitter);
                };

            setState = updateState;

            // Set by the binding subscription further down; it blocks the write click and both
            // right-click menus while no transmitter is available.
            bool noTransmitterSelected = false;
            var writeClick = () =>
                {
                    if (noTransmitterSelected)
                        return;

                    // Removal uses the devices stored on the transmitter whose IDs are staged in
                    // Removing, while adding uses the loaded key files picked by the Adding
                    // selection; the ! assumes key files have been loaded. Additions are sent
                    // before removals, and an empty list is never sent.
                    var stored = State.Transmitter.StoredDevices.Where(d => State.Currently.Removing.Includes((int)d.DeviceID)).ToList<IHasDeviceID>();
                    var add = handle.Keyfiles.Keyfiles.Value!.ApplySelection(State.Currently.Adding).ToList<IHasDeviceID>();

                    if (add.Any())
                        handle.AddKeyfiles(add,   State.Transmitter);

                    if (stored.Any())
                        handle.RemoveKeyfiles(stored, State.Transmitter);
                };
            panel.Buttons.WriteButton.OnClick(writeClick);
            // Redraws the transmitter grid from the Displaying selection sorted by ascending ID,
            // so IDs 7, 3, 12 show as 3, 7, 12.
            var _updateTable = () =>
                {
                    var sortedFiles = State.Currently.Displaying.AsIDObjects().ToList();
                    sortedFiles.Sort((one, two) => one.ID.CompareTo(two.ID));


                    // Adding and Removing are tested separately, so a transmitter with only staged
                    // removals still counts as changed.
                    var hasChanges = State.Currently.Adding.NotEmpty  || State.Currently.Removing.NotEmpty;


                    if (hasChanges)
                    {
                        // Each caption line is paired with a flag telling whether it applies, e.g.
                        // with 2 additions and no removals only the Adding flag is true.
                        panel.UpdateInfo.Caption =
                            new MultiLineText(
                                              () => (State.Currently.Adding.NotEmpty,    $"Adding {State.Currently.Adding.Count} Drop Offs"),
                                              () => (State.Currently.Removing.NotEmpty, $"Removing {State.Currently.Removing.Count} Drop Offs"))
                               .ToString();
                    }
                    else
                        panel.UpdateInfo.Clear();

                    // The right-click menu on the transmitter grid later reads this flag as its
                    // "has changes" value, so it must stay in step with the staged sets.
                    panel.Buttons.WriteButton.IsEnabled = hasChanges;
                    editGrid.Push(sortedFiles);
                };

            // Every key-file update is pushed into the file grid, throttled and capped inside
            // updateKeyFiles.
            var keysFileDisposable = updateKeyFiles(handle.Keyfiles.Keyfiles, fileGrid.Push);

            var searchbar = searchFilter(panel.Keyfiles.Search, panel.FilterFlag, selKeyFiles =>
                {
                    fileGrid.Filter(selKeyFiles);
                });

            // Selecting a transmitter switches the staged state to that transmitter and redraws
            // its grid.
            var transmitterDisposable = transmitterBus.Subscribe(transmitter =>
                {
                    States.SetState(transmitter);
                    _updateTable();
                });
            var fileHandles = Disposables.Collect(keysFileDisposable, searchbar, transmitterDisposable);

            // When the transmitter list becomes empty, the staged state is reset to the null state
            // and the grid is redrawn, so changes for a vanished transmitter cannot stay on
            // screen.
            handle.TransmitterBus.Binding.Sign((this, "Clear When no Transmitter"))
                                         .Subscribe(transmitters =>
                                              {
                                                  noTransmitterSelected = !transmitters.Any();
                                                  if (noTransmitterSelected)
                                                  {
                                                      States.SetNULLState();
                                                      _updateTable();
                                                  }
                                              });




            // Selecting rows in one grid clears the other; the returned post actions let the
            // staging lambdas below clear a grid's selection after moving its rows.
            var selectionDisposable = synchronizeSelections(fileGrid.SelectionBus, editGrid.SelectionBus, out var updateFileSelection,
                                                            out var updateTransmitterSelection);
            // Stages the selected file IDs for the transmitter, clears the file grid selection,
            // and redraws.
            var addToTransmitter = (Selection sel) =>
                {
                    this.changesAdd(sel);
                    updateFileSelection(new Selection());

                    _updateTable();
                };

            // Stages the selected IDs for removal, clears the transmitter grid selection, and
            // redraws.
            var removeFromTransmitter = (Selection sel) =>
                {
                    this.changesRemove(sel);
                    updateTransmitterSelection(new Selection());

                    _updateTable();
                };

            // Drops all staged changes without writing anything; the transmitter grid's context
            // menu offers it.
            var clearChanges = () =>
                {
                    State.Currently.Adding.Clear();
                    State.Currently.Removing.Clear();

                    _updateTable();
                };


            // The selection is read only after a 50 ms delay. Since the clicked row must be
            // included and the count at most one, the action runs only when exactly that row is
            // selected and the bus holds a transmitter.
            var add = fileGrid.DoubleClick(async click =>
                                           {
                                               await Task.Delay(50);

                                               var sel = fileGrid.Selection();
                                               if (sel.Count <= 1 && sel.Includes(click) && transmitterBus.HasValue)
                                                   addToTransmitter(new Selection(click.ID));
                                           });

            var remove = editGrid.DoubleClick(async click =>
                                              {
                                                  // Rows with ID 0 are ignored by double-click before
                                                  // any waiting.
                                                  if (click.ID == 0)
                                                      return;

                                                  await Task.Delay(50);

                                                  var sel = editGrid.Selection();
                                                  if (sel.Count <= 1 && sel.Includes(click) && transmitterBus.HasValue)
                                                      removeFromTransmitter(new Selection(click.ID));
                                              });
            // The arrow buttons move the whole current selection of their grid, not a single row.
            var buttonOnClicks = Disposables.Collect(panel.Buttons.Right.OnClick(() => addToTransmitter(fileGrid.Selection())),
                                                     panel.Buttons.Left.OnClick(() => removeFromTransmitter(editGrid.Selection())));



            // One menu builder serves both grids and is handed the same staging actions the
            // buttons use.
            var contextMenu = new TransferKeyfilesContextMenu(addToTransmitter, removeFromTransmitter);
            var rightClickPopup = Disposables.Collect(fileGrid.RightClick(click =>
                                                               {
                                                                   if (noTransmitterSelected)
                                                                       return;

                                                                   ContextMenu menu = contextMenu.FilesClick(fileGrid.Selection());
                                                                   menu.Show(click.Location);
                                                               }),
                                                      editGrid.RightClick(click =>
                                                               {
                                                                   if (noTransmitterSelected)
                                                                       return;

                                                                   // Copied now, when the click happens, so the menu's
                                                                   // callback later reports the state the user
                                                                   // right-clicked on.
                                                                   var hasChanges = panel.Buttons.WriteButton.IsEnabled;

                                                                   var transmitterSelection = editGrid.Selection();
                                                                   // The menu opens only if rows are selected or
                                                                   // changes are staged; it also gets the write and
                                                                   // clear actions so it can offer them.
                                                                   if (transmitterSelection.NotEmpty|| hasChanges)
                                                                   {
                                                                       ContextMenu menu = contextMenu.TransmitterClick(transmitterSelection,
                                                                                                                       () => (hasChanges,
                                                                                                                           (writeClick, clearChanges)));
                                                                       menu.Show(click.Location);
                                                                   }
                                                               }));


            var displayHandles = Disposables.Collect(selectionDisposable, rightClickPopup);

            // Ties both grids, the combobox binding and every subscription to the view's lifetime,
            // with disposal logged.
            Disposables.Collect(fileGrid, editGrid, transmitterBinding, fileHandles, displayHandles)
                       .DisposeLogged(this);
        }


        /// <summary>
        /// Caps the rows pushed into the file grid; the lookups and currentFiles still receive
        /// every file.
        /// </summary>
        private const int KEYFILE_DISPLAY_LIMIT = 10000;
        /// <summary>
        /// A non-empty selection in either grid posts an empty selection to the other. Empty
        /// selections post nothing, so the clearing post does not bounce back and forth between the
        /// grids.
        /// </summary>
        private IDisposable synchronizeSelections(
            IBus<Selection>                   fileSelectionBus, IBus<Selection> transmitterSelectionBus,
            out Action<Selection> updateFileSelection, out Action<Selection> updateTransmitterSelection)
        {
            var filesSelection = fileSelectionBus.Participate(this, "clear selection");
            var transmitterSelection = transmitterSelectionBus.Participate(this, "clear selection");

            updateFileSelection = filesSelection.Post;
            updateTransmitterSelection = transmitterSelection.Post;

            return Disposables.Collect(
                                                  filesSelection.Subscribe(selection =>
                                                                         {
                                                                             if (selection.Count > 0)
                                                                                 transmitterSelection.Post(new Selection());
                                                                         }),
                                                  transmitterSelection.Subscribe(selection =>
                                                                             {
                                                                                 if (selection.Count > 0)
                                                                                     filesSelection.Post(new Selection());
                                                                             }));
        }


        private IDisposable updateKeyFiles(IListChannel<KeyFile> keyfiles, Action<IEnumerable<IHasID>> push)
        {
            // Calls are throttled to one per 100 ms. The lookups are refreshed before the push,
            // because the folder column reads Lookup.Files when the grid draws its rows.
            var pushKeyfiles = ThrottledCall(TimeSpan.FromMilliseconds(100),
                                             (IEnumerable<KeyFile> files) =>
                                                 {
                                                     Lookup.Files.UpdateSource(files);
                                                     Lookup.Search.UpdateSource(files.Select(f => (f.ID.ToString()!, f)));

                                                     // Replaced with the full list before the display cap
                                                     // is applied, so search results can name files
                                                     // beyond the first 10000 shown.
                                                     currentFiles = files.AsSelection();
                                                     
                                                     push(files.TakeMax(KEYFILE_DISPLAY_LIMIT));
                                                 });

            return keyfiles.Sign(this, "Updating Files")
                                     .Subscribe(files =>
                                          {
                                              // Each incoming list goes through a logged wrapper
                                              // of the throttled call, so every update is
                                              // recorded.
                                              pushKeyfiles.Logged(this, () => "Keyfiles Updated")(files);
                                          });
        }


        /// <summary>
        /// Numeric input matches by ID prefix, e.g. "12" matches 12, 120 and 1234 but not 312. Any
        /// other text, including the empty string, is matched against each file's path.
        /// </summary>
        private IDisposable searchFilter(ITextBox search, Action<bool> flagFilter, Action<Selection> applyFilter)
        {
            var _applyFilter = (string input) =>
                               {
                                   var data = Lookup.Search.Value;

                                   var filtered = int.TryParse(input, out var _)
                                                      ? data.Where(f => f.Item1.StartsWith(input))
                                                      : data.Where(f => f.Item2.PathContains(input, true));

                                    var filterSelection = filtered.Select(f => f.Item2).AsSelection();

                                    // Keeps only matches that are also in the last pushed file
                                    // set.
                                    var selection = currentFiles.Filter(filterSelection);

                                   applyFilter(selection);

                                   // Raises the panel's filter flag whenever the search box holds
                                   // any text.
                                   flagFilter(input != "");
                               };

            // Inputs arriving within 100 ms are gathered and only the last non-null one is
            // applied, so fast typing filters once per burst.
            var collectedFilter = CollectAsync<string>(TimeSpan.FromMilliseconds(100),
                                                       input =>
                                                           {
                                                               var arg = input.LastOrDefault();
                                                               if (arg is not null)
                                                                   _applyFilter.Logged(this, () => "Filter Applied " + arg)(arg);
                                                           },
                                                       false);


            // Aborting the search clears the box's caption, which feeds back as new input.
            return
                Disposables.Collect(
                                    search.Subscribe(collectedFilter),
                                    search.SubscribeAbort(() => search.Caption = ""));
        }


        /// <summary>
        /// Both helpers only change the current transmitter's staged state; callers redraw
        /// afterwards.
        /// </summary>
        private void changesAdd(Selection sel) => State.Currently.AddToDisplay(sel);
        private void changesRemove(Selection sel) => State.Currently.RemoveFromDisplay(sel);


        /// <summary>
        /// Both columns are keyed by file ID: the first prints the number, and the second asks
        /// Lookup.Files for that file to show its folder name.
        /// </summary>
        private DataGridBinding keyFilesGrid(IGridView files)
        {
            var keyFilesTable = new DataGridDefinition
            {
                AllowDoubleClicks = true,
                Styling = new GridStyling
                {
                    ShowGridlines = false,
                }
            };

            var idText = new TextProvider<int>(id => $"{id}");
            keyFilesTable.AddColumn("Drop Off IDs", idText)
                         .SetWidth(150)
                         .AlignCenter();


            var folderText = new TextProvider<KeyFile>(file => file.Path.FolderName());

            keyFilesTable.AddColumn("Folder", Lookup.Files.Provide(folderText))
                         .Fill();


            return new DataGridBinding(files, keyFilesTable);
        }

        /// <summary>
        /// Defines the transmitter grid: a narrow marker column followed by the device ID.
        /// </summary>
        private DataGridBinding transmitterGrid(IGridView transmitterGrid)
        {
            var transmitterTable = new DataGridDefinition
            {
                AllowDoubleClicks = true,
                Styling = new GridStyling
                {
                    ShowGridlines = false,
                }
            };

            // Adding is checked first, so an ID staged both ways shows the Right marker; unstaged
            // IDs get an empty cell.
            var syncText = new TextProvider<int>(id =>
                                                 {
                                                     if (State.Currently.Adding.Includes(id))
                                                         return FormatedArrows.Right;
                                                     else if (State.Currently.Removing.Includes(id))
                                                         return FormatedArrows.Left;

                                                     return "";
                                                 });

            transmitterTable.AddColumn("", syncText)
                            .SetWidth(75)
                            .AlignCenter();

            // The second column prints the device ID as plain text and fills the remaining width.
            var keyfileText = new TextProvider<int>(id => $"{id}");

            transmitterTable.AddColumn("On Transmitter", keyfileText)
                            .Fill();

            return new DataGridBinding(transmitterGrid, transmitterTable);
        }
    }
}
