/*
 * Builds context menus for the key file tree. For a file, it offers to add the file to connected
 * transmitters or remove it from the transmitters that own it. Each entry calls the handle's add
 * or remove mission with the file and one transmitter, then passes the result to missionDump. For
 * a folder, it offers to remove that folder or, when several are selected, all selected folders.
 * Transmitters and keyfiles are read through the handle each time, so menus reflect the state at
 * the time they are built.
 */
using DevUI.GUI_ControlTypes;
using MoreLinq;
using RTA.Handles;
using System;
using System.Collections.Generic;
using System.Linq;
using DallaDex.KeyFiles;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Interfaces;
using ContextMenu = DevUI.GUI_ControlTypes.ContextMenu;

namespace RTA.Behaviour
{
    internal class KeyFilesManagementContextMenu
    {
        private IKeyFileHandle files => handle.Keyfiles;
        private readonly Getter<Selection> selectedFolders;
        private readonly Action<KeyFile, ICompletableResult> missionDump;
        private KeyfileAppHandle handle;
        /// <summary>
        /// Current value of the transmitter binding, read anew at each access.
        /// </summary>
        IReadOnlyList<ReleaseTransmitter> Transmitters => handle.TransmitterBus.Binding.Value;

        public KeyFilesManagementContextMenu(KeyfileAppHandle handle, Getter<Selection> selectedFolders, Action<KeyFile, ICompletableResult> _missionDump)
        {
            this.handle = handle;
            this.selectedFolders = selectedFolders;
            this.missionDump = _missionDump;
        }

        public ContextMenu FileClicked(KeyFile file, IEnumerable<ReleaseTransmitter> owners)
        {
            // Connected transmitters at the moment the menu is built; a later change of connection
            // does not update an open menu.
            var selection = Transmitters.AsSelection();
            var curMenu = new ContextMenu($"Drop Off {file.ID}").Seperator();

            // Each entry captures its mission and transmitter now but runs only when clicked. The
            // mission is given the clicked file.
            var _executeDropOffs = new Func<TransmitterDeviceMission, ReleaseTransmitter, Action>((mission, tm) => () => missionDump(file, mission(new() { file }, tm)));

            // A placeholder entry with an empty action, so the menu still says why no actions are
            // offered.
            if (selection.Count == 0)
            {
                curMenu.Add("No Transmitters connected", () => { });
            }
            else
            {
                // Owners are the transmitters that already hold this file; only they appear under
                // Remove.
                var removeFromSelection = owners.AsSelection();
                if (removeFromSelection.NotEmpty)
                {
                    var removeContext = new ContextMenu();
                    var transmitterToRemove = Transmitters.ApplySelection(removeFromSelection);
                    foreach (var tm in transmitterToRemove)
                    {
                        removeContext.Add($"{tm.DeviceID}", _executeDropOffs(handle.RemoveKeyfiles, tm));
                    }

                    // The All entry appears only with two or more owners, and on click it runs the
                    // remove mission for each owner in turn.
                    if (removeFromSelection.Count > 1)
                    {
                        var dumpAll = new Action(() => owners.ForEach(tm => _executeDropOffs(handle.RemoveKeyfiles, tm)()));
                        removeContext.Seperator().Add("All Transmitters", dumpAll);
                    }
                    curMenu.Add("Remove From Transmitter", removeContext);
                }

                // The Add menu is built from the connected selection filtered by the owners
                // selection.
                var addToSelection = selection.Filter(removeFromSelection);

                if (addToSelection.NotEmpty)
                {
                    var addMenu = new ContextMenu();


                    //add
                    var transmitterToAdd = Transmitters.ApplySelection(addToSelection);
                    foreach (var tm in transmitterToAdd)
                    {
                        addMenu.Add($"{tm.DeviceID}", _executeDropOffs(handle.AddKeyfiles, tm));
                    }

                    curMenu.Add("Add To Transmitter", addMenu);
                }
            }
            return curMenu;
        }

        public ContextMenu FolderClicked(KeyFileFolder folder)
        {
            var folderMenu = new ContextMenu(folder.Name).Seperator().Add("Remove Folder '" + folder.Name + "'", () => files.RemoveFolder(folder));
            var folderSelection = selectedFolders();
            // The multi-folder entry appears only when more than one folder is selected.
            if (folderSelection.Count > 1)
            {
                // The folder count is fixed when the menu is built, but the folder list is read
                // only when the entry is clicked.
                folderMenu.Add($"Remove {folderSelection.Count} Folders", () =>
                {
                    List<KeyFileFolder> remove = files.KeyFileFolders.Value.ApplySelection(folderSelection).ToList(); //ToList to remove sequence
                    files.RemoveFolders(remove);
                });
            }
            return folderMenu;
        }
    }
}
