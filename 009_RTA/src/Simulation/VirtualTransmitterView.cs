/*
 * Shows virtual release transmitters in a grid and lets the user add, plug in, unplug and remove
 * them. A private VirtualTransmitterCreator owns the devices. The view reads them through a lookup
 * of row entries that is rebuilt on every Changed signal, and each entry asks the creator for its
 * live plugged state. Left click toggles that state. Right click opens a menu with the opposite
 * plug action and removal. The Add button or Confirm in the text box creates a transmitter from a
 * uint ID.
 */
using System;
using DevUI;
using LanmeDex;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using DevUI.Classes;
using DevUI.GUI_ControlTypes;
using DevUI.GUI_Elements;
using DevUI.UserControls;
using DevUI.WinForms;
using System.Linq;

namespace RTA.Simulation
{
    public class VirtualTransmitterView : BaseView
    {
        //Grid selection
        private LockingLookup<virtualTransmitter> Lookup = new();
        /// <summary>
        /// Row entry. It holds a getter instead of a bool, so the State column and the click
        /// handlers read the plugged state at the time of use, not when the entry was built.
        /// </summary>
        private class virtualTransmitter : Entry
        {
            public bool Plugged => plugged();
            private readonly NorleRo.Classes.Getter<bool> plugged;
            [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
            public virtualTransmitter(ReleaseTransmitter tm, NorleRo.Classes.Getter<bool> plugged)
            {
                ID = tm.ID;
                // The display name uses DeviceID, while ID keys both the lookup and the creator's
                // dictionary.
                Name = $"RT {tm.DeviceID}";
                this.plugged = plugged;
            }
        }

        /// <summary>
        /// Each view builds its own creator, so each view instance holds its own set of
        /// transmitters.
        /// </summary>
        private VirtualTransmitterCreator creator = new VirtualTransmitterCreator();

        public VirtualTransmitterView(IVirtualDevicePanel._transmitter panel)
        {
            //// Init textbox
            panel.IDText.Input.Subscribe(t => panel.AddButton.IsEnabled = uint.TryParse(t, out _), callOnCreation: true);

            var grid = transmitterGrid(panel.Table);
            grid.RightClick(ev =>
            {
                // Clicks on row IDs not in the lookup are ignored.
                if (!Lookup.Value.TryGetValue(ev.ID, out var tm))
                    return;

                var menu = new DevUI.GUI_ControlTypes.ContextMenu($"Edit {tm.Name}");
                menu.Seperator();

                // The menu offers only the action opposite to the current state: a plugged device
                // gets Unplug, an unplugged one gets Plug in.
                if (tm.Plugged)
                    menu.Add("Unplug Device", () => creator.ChangeConnectionState(tm, false));
                else
                    menu.Add("Plug in Device", () => creator.ChangeConnectionState(tm, true));

                menu.Add("Remove Device", () => creator.Delete(tm));

                menu.Show(ev.Location);
            });

            grid.LeftClick(ev =>
            {
                if (!Lookup.Value.TryGetValue(ev.ID, out var tm))
                    return;

                // Toggles the state, so a plugged device is unplugged and the reverse.
                creator.ChangeConnectionState(tm, !tm.Plugged);
            });



            // Adding new transmitter
            var _add = () =>
            {
                var text = panel.IDText.Input.Value;
                // Text that does not parse leaves the field as it is. A parsed ID that already
                // exists is ignored by CreateTransmitter, but the caption is still cleared.
                if (uint.TryParse(text, out uint ID))
                {
                    creator.CreateTransmitter(ID);
                    panel.IDText.Caption = "";
                }
            };
            panel.AddButton.OnClick(_add);
            panel.IDText.ControlInput.Subscribe(action =>
            {
                if (action == InputAction.Confirm)
                    _add();
            });


            // Rebuilds the lookup and grid on every change; callOnCreation fills them once at start.
            creator.OnChanged(() =>
            {
                // Update lookup
                Lookup.UpdateSource(creator.Transmitters.Values.Select(v => (v.ID, new virtualTransmitter(v, () => creator.Connected(v)))));

                // Update table
                grid.Push(creator.Transmitters.Values);
            }, callOnCreation: true);
        }


        private DataGridBinding transmitterGrid(IGridView grid)
        {

            DataGridDefinition defintion = new DataGridDefinition()
            {
                StylingOptions = new GridStylingOptions()
                {
                    ShowGridlines = false,
                    ShowHeader = false,
                    ShowRowHeader = false,
                },
                ColorOptions = new GridColorOptions() { AlternateRowColors = true },
            };

            // State column text: "available" when the entry's getter reports plugged, otherwise
            // "unplugged".
            var plugged = Lookup.Provide(tm =>
            {
                if (tm.Plugged)
                    return "available";
                else
                    return "unplugged";
            });

            defintion.AddColumn("Transmitter", Lookup.Provide(tm => tm.Name));
            defintion.AddColumn("State", plugged);



            var _grid = new DataGridBinding(grid, defintion);
            // Only one row can be selected at a time.
            _grid.Multiselect.Value = false;
            return _grid;
        }
    }
}
