/*
 * Turns a numeric ID typed into the keyfile panel into a virtual keyfile. Pressing Add or
 * confirming in the text box parses the text as uint. On success it fetches the virtual folder,
 * adds the ID, calls the change callback and clears the caption. Text that does not parse does
 * nothing and keeps the button disabled.
 */
using System;
using NorleRo;
using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.Types;
using DevUI;
using DevUI.WinForms;
using System.Linq;
using RTA.Handles;
using DevUI.UserControls;
using NorleRo.Classes;
using DallaDex.KeyFiles;
using NorleRo.Reactive;

namespace RTA.Simulation
{
    public class VirtualKeyfileAddView : BaseView
    {
        public VirtualKeyfileAddView(IVirtualDevicePanel._keyfiles panel, KeyFileHandle handle)
        {
            // Adding multiple Virtual Keyfiles
            {
                // Checked on every add, so a virtual folder missing from the handle's folders is
                // replaced on the next add.
                Predicate _folderExists = () => handle.KeyFileFolders.AssertIf(f => f.Any(c => c is VirtualKeyFileFolder));
                VirtualKeyFileFolder folder = new VirtualKeyFileFolder();

                // Empty until a folder is registered. AddFolderUnsave then replaces it through its
                // out parameter, and _add calls it after each ID.
                var somethingChanged = () => { };
                Getter<VirtualKeyFileFolder> _getFolder = () =>
                {
                    // When no virtual folder exists, a new one is created and registered, and the
                    // captured folder variable is replaced by it.
                    if (!_folderExists())
                    {
                        folder = new VirtualKeyFileFolder();
                        handle.AddFolderUnsave(folder, out somethingChanged);
                    }
                    return folder;
                };

                var _add = () =>
                {
                    var text = panel.KeyFileID.Input.Value;
                    if (uint.TryParse(text, out uint ID))
                    {
                        var f = _getFolder();
                        f.AddID(ID);
                        somethingChanged();
                        // Cleared only after a successful parse; invalid text stays in the box.
                        panel.KeyFileID.Caption = "";
                    }
                };
                panel.AddButton.OnClick(_add);

                // The button is enabled only while the text parses as uint; callOnCreation sets it for
                // the initial text.
                panel.KeyFileID.Input.Subscribe(t => panel.AddButton.IsEnabled = uint.TryParse(t, out _), callOnCreation: true);
                panel.KeyFileID.ControlInput.Subscribe(action =>
                {
                    if(action == InputAction.Confirm)
                        _add();
                });

            }
        }
    }
}
