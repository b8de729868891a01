/*
 * Builds right-click menus for a file grid and a transmitter grid, and tracks for each transmitter
 * which device IDs are pending to be added or removed relative to what it currently stores. The
 * menus forward the grid selection to the add and remove callbacks given at construction, and
 * offer apply and clear actions when the caller reports pending changes. TransferKeyfilesStates
 * keeps pending state per transmitter in a dictionary and exposes the selected one as Current.
 * SetState reconciles saved pending sets against the transmitter's freshly read stored device IDs.
 */
using DevUI.GUI_ControlTypes;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using static NorleRo.Interfaces.SelectionExtensions;
using LanmeDex;
using static System.Windows.Forms.AnchorStyles;
using Serilog;
using ContextMenu = DevUI.GUI_ControlTypes.ContextMenu;

#pragma warning disable CS8523 // reuse of some variable names, is hard to find out when lambda called

namespace RTA.Handles;

/// <summary>
/// A new menu is built on every click; the only state held is the two callbacks.
/// </summary>
internal class TransferKeyfilesContextMenu
{
    public TransferKeyfilesContextMenu(Action<Selection> addToTransmitter, Action<Selection> removeFromTransmitter)
    {
        this.addToTransmitter = addToTransmitter;
        this.removeFromTransmitter = removeFromTransmitter;
    }

    public ContextMenu FilesClick(Selection fileGridSelection)
    {
        ContextMenu contextMenu = new();
        Selection selection = fileGridSelection;
        if(selection.NotEmpty)
        {
            // A single entry is named in the label; a selection of 3 reads "3 Drop Offs".
            string SelectionInfo = selection.Count is 1 ? $"Drop Off {selection.First()}" : $"{selection.Count} Drop Offs";
            contextMenu.Add("Add " + SelectionInfo, () => addToTransmitter(selection));
        }
        return contextMenu;
    }
    public ContextMenu TransmitterClick(Selection transmitterGridSelection, PredicateGetter<(Action Apply, Action Clear)> hasChanges)
    {
        ContextMenu contextMenu = new();
        Selection selection = transmitterGridSelection;
        // removed only records that a Remove item exists, so the separator is added only when both
        // groups of items are present.
        bool removed = false;
        (Action Apply, Action Clear) ApplyClear = default;
        if(selection.NotEmpty)
        {
            string SelectionInfo = selection.Count is 1 ? $"Drop Off {selection.First()}" : $"{selection.Count} Drop Offs";
            contextMenu.Add("Remove " + SelectionInfo, () => removeFromTransmitter(selection));
            removed = true;
        }
        // The getter reports whether changes are pending and, if so, yields the apply and clear
        // actions bound to the two items.
        if(hasChanges.TryGet(out ApplyClear))
        {
            if(removed) contextMenu.Seperator();
            contextMenu.Add("Clear Changes", ApplyClear.Clear);
            contextMenu.Add("Apply Changes", ApplyClear.Apply);
        }
        return contextMenu;
    }

    private readonly Action<Selection> addToTransmitter;
    private readonly Action<Selection> removeFromTransmitter;
}

internal class TransferKeyfilesStates
{
    /// <summary>
    /// Starts with no transmitter and an empty state, the same value SetNULLState restores.
    /// </summary>
    public currentState Current { get; private set; } = new (null, new state(new Selection()));
    private Dictionary<ReleaseTransmitter, state> TransmitterStates = new();

    public record currentState(ReleaseTransmitter Transmitter, state Currently)
    {
        public override string ToString() => $"{Transmitter} stored {Currently.Stored}, Changes {Currently}";
    }

    internal record state(Selection Stored)
    {
        public Selection Displaying => Stored.Concat(Adding).Concat(Removing);
        public Selection Adding { get; init; } = new();
        public Selection Removing { get; init; } = new();

        public void AddToDisplay(Selection selection)
        {
            Displaying.Add(selection);
            Adding.Add(selection.Filter(Stored));
            Removing.Remove(selection);                     // it would not remove something that isn't there, those do not count as Removing
        }
        public void RemoveFromDisplay(Selection selection)
        {
            // Only IDs the transmitter already stores can become pending removals; removing an
            // unstored ID just drops it from Adding.
            Selection NewRemoving = Stored.IntersectSelections(selection);

            Adding.Remove(selection);                     // these selections must be disjunct
            Removing.Add(NewRemoving);
        }

        /// <summary>
        /// The parameter shadows the record's Stored, so the returned state carries the freshly
        /// read stored set. notDone is computed once here, and the getter yields it with that new
        /// state.
        /// </summary>
        public PredicateGetter<state> NotDone(Selection Stored)
        {
            Selection notAdded = Adding.Filter(Stored);
            // A pending removal whose ID is no longer stored is dropped; Removing {A,B} with
            // stored {B,C} leaves {B}.
            Selection notRemoved = Stored.IntersectSelections(Removing);

            bool notDone = notAdded.NotEmpty || notRemoved.NotEmpty;
            
            return () => (notDone, new (Stored) { Adding = notAdded, Removing = notRemoved });
        }
        public override string ToString() => $"{Adding.Count} : {Removing.Count}";
    }
    public void SetState(ReleaseTransmitter transmitter)
    {
        // A transmitter without saved state gets empty adding and removing sets.
        state Currently = TransmitterStates.TryGetValue(transmitter, out state S) ? S : new (new Selection());
        SetState(transmitter, Currently.Adding, Currently.Removing);
    }
    public void SetNULLState()
    {
        // The dictionary is left untouched, so pending changes remain saved for when that
        // transmitter is selected again.
        Current = new (null, new (new Selection()));
    }
    public void SetState(ReleaseTransmitter transmitter, Selection adding, Selection removing)
    {
        Selection Stored = transmitter.StoredDevices.Select(d => d.DeviceID).AsSelection();

        // An existing saved state takes precedence over the adding and removing arguments; those
        // only seed a transmitter with no entry yet.
        state Currently = TransmitterStates.TryGetValue(transmitter, out state S) ? S : new (Stored) { Adding = adding, Removing = removing };

        // Reconciling against the current stored IDs decides whether the transmitter keeps a saved
        // entry.
        if(Currently.NotDone(Stored).TryGet(out Currently))
            TransmitterStates.AddOrUpdate(transmitter, Currently);
        else TransmitterStates.Remove(transmitter);

        Current = new (transmitter, Currently);

        TransmitterStates.AddOrUpdate(transmitter, Currently);  // to update Stored
    }
}
#pragma warning restore CS8523
