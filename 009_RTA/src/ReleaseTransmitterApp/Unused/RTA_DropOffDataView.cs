/*
 * Shows a transmitter's drop-off records as rows in either a data grid or a tree view. Each
 * constructor builds the column binding and hands back, through an out parameter, a delegate. That
 * delegate turns a drop-off reply into numbered entries, rebuilds the shared lookup and pushes the
 * rows to the binding. Column text providers receive only a row ID and read the lookup field when
 * they render, so each push must rebuild the lookup before its rows are shown. A reply without a
 * data value is treated as an empty list.
 */
namespace ReleaseTransmitterApp.Unused
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DevUI;
    using DevUI.Bindings;
    using DevUI.Controls;
    using DevUI.Formating;
    using DevUI.GUI_Elements;
    using DevUI.UserControls;
    using DallaDex.Configuration.Devices;
    using LanmeDex.Data;
    using NorleRo;
    using NorleRo.Formating;
    using NorleRo.Formatters;
    using NorleRo.Generics;
    using NorleRo.Interfaces;
    using NorleRo.Structures;
    using NorleRo.Types;
    using Str = NorleRo.Formatters.MultiLineText;
    public class RTA_DropOffDataView : BaseView
    {
        /// <summary>
        /// Assigned only by the tree constructor; DisplayData pushes through it and skips the push
        /// when it is null.
        /// </summary>
        private DevUI.UserControls.TreeViewBinding binding;

        private delegate string convert( _dropDateEntry data );
        /// <summary>
        /// Maps row IDs to entries and is replaced rather than updated on each refresh, so the
        /// providers read the newest set.
        /// </summary>
        private Dictionary<int, _dropDateEntry> lookup = new Dictionary<int, _dropDateEntry>();
        public RTA_DropOffDataView( IGridView gridView, out Action<DRANOVEXDropOff> displayData )
        {
            // Kept in a local that the delegate captures; the field stays unset here, so
            // DisplayData has no binding to push to on a grid-built view.
            var binding = createTableBinding( gridView );

            displayData = ( DRANOVEXDropOff dropOff ) =>
            {
                // A reply without data becomes an empty list, so an empty set of rows is pushed.
                var data = dropOff.Data.HasValue ? dropOff.Data.Value : new List<DropOffData>();
                createLookup( data, out var dropEntries );
                binding.Push( (IEnumerable<IHasID>)dropEntries );
            };
        }

        public RTA_DropOffDataView( ITreeView dataTree, out Action<DRANOVEXDropOff> displayData )
        {
            var binding = this.binding = createBinding( dataTree );

            displayData = ( DRANOVEXDropOff dropOff ) =>
            {
                var data = dropOff.Data.HasValue ? dropOff.Data.Value : new List<DropOffData>();
                createLookup( data, out var dropEntries );
                binding.Push( orderAsTree( dropEntries ));
            };
        }

        private DataGridBinding createTableBinding( IGridView gridView )
        {
            // Adapts a per-entry formatter into a provider that takes a row ID, resolves it
            // through the lookup and yields an empty string for an unknown ID.
            Func<convert, TextProvider<int>> convert = ( convert ) => new TextProvider<int>( ( id ) =>
            {
                if (lookup.TryGetValue(id, out var entry ))
                    return convert( entry );
                else
                    return "";
            } );

            // With lCol1 at 40, this gives lCol 30, lCol3 90, lcol4 50 and wColL 290; lCol
            // goes to Log Count, Fire Count and RF Enabled.
            int lCol1 = 0 + 40, lCol = lCol1 - 10, lCol3 = lCol1 + 50, lcol4 = lCol1 + 10,
                wColL = lCol1 + 250;

            var definition = new DataGridDefinition();

            definition.AddColumn( "Log Count", lCol, convert( ( dropEntry ) => $"{dropEntry.Data.LogCount}" ) );
            definition.AddColumn( "Fire Count", lCol, convert( ( dropEntry ) => $"{dropEntry.Data.FireCount}" ) );
            definition.AddColumn( "Timer Mode", lcol4, convert( ( dropEntry ) => $"{dropEntry.Data.TimerMode}" ) );
            definition.AddColumn( "RF Enabled", lCol, convert( ( dropEntry ) => dropEntry.Data.RFEnabled.Value == 0 ? "No" : "Yes" ) );
            definition.AddColumn( "Fire Cause", lCol3, convert( ( dropEntry ) => $"{dropEntry.Data.FireReason}" ) );
            definition.AddColumn( "Fire State", lCol3, convert( ( dropEntry ) => dropEntry.Data.FireMethod.Value == 0 ? "" : $"{dropEntry.Data.FireState}" ) );
            definition.AddColumn( "Fire Method", (lCol3 + 20), convert( ( dropEntry ) => $"{dropEntry.Data.FireMethod}" ) );
            definition.AddColumn( "Time Fired", wColL, convert( ( dropEntry ) => dropEntry.DropDate.Time1 ) );
            var handle = definition.AddColumn( "Time Configured", wColL, convert( ( dropEntry ) => dropEntry.DropDate.Time2 ) );
            // The last column fills the remaining grid width instead of keeping the fixed 290.
            handle.Width = (DataGridColumnHandle.ColumnWidth.Fill, null);

            return new DataGridBinding( gridView, definition );
        }

        private TreeViewBinding createBinding( ITreeView dataTree )
        {
            Func<convert, TextProvider<IHasID>> convert = ( convert ) => new TextProvider<IHasID>( ( id ) =>
            {
                if (lookup.TryGetValue( id.ID, out var entry ))
                    return convert( entry );
                else
                    return "";
            } );

            // Here lcol4 derives from lCol3: with lCol1 at 40 it is 100, lCol3 is 90, lCol is 30,
            // and wCol and wColL are both 190.
            int lCol1 = 0+40, lCol = lCol1 - 10, lCol3 = lCol1 + 50, lcol4 = lCol3 + 10,
                wCol = lCol1 + 150, wColL = lCol1 + 150;

            var definition = new TreeViewDefinition();
            definition.AddColumn( "Timer Mode", lcol4, convert( ( dropEntry ) => $"{dropEntry.Data.TimerMode}" ) );
            definition.AddColumn( "Fire Cause", lCol3, convert( ( dropEntry ) => $"{dropEntry.Data.FireReason}" ) );
            // Fire State is left blank whenever the FireMethod value is 0.
            definition.AddColumn( "Fire State", lCol3, convert( ( dropEntry ) => dropEntry.Data.FireMethod.Value == 0 ? "" : $"{dropEntry.Data.FireState}" ) );
            definition.AddColumn( "Fire Method", wCol, convert( ( dropEntry ) => $"{dropEntry.Data.FireMethod}" ) );
            definition.AddColumn( "Time Fired", wColL, convert( ( dropEntry ) => dropEntry.DropDate.Time1 ) );
            definition.AddColumn( "Time Configured", wColL, convert( ( dropEntry ) => dropEntry.DropDate.Time2 ) );
            definition.AddColumn( "RF Enabled", lCol, convert( ( dropEntry ) => dropEntry.Data.RFEnabled.Value == 0 ? "No" : "Yes" ) );

            return new TreeViewBinding( definition, dataTree );
        }

        public void DisplayData( DRANOVEXDropOff drop )
        {
            var data = drop.Data.HasValue ? drop.Data.Value : new List<DropOffData>();
            displayData( data );
        }

        private record _dropTime(int ID, string Time1, string Time2) : IHasID;
        /// <summary>
        /// Name defaults to the ID as text, and DropDate is computed once when the entry is
        /// created.
        /// </summary>
        private record _dropDateEntry(int ID, DropOffData Data) : IEntry
        {
            public string Name { get; init; } = $"{ID}";

            public _dropTime DropDate { get; } = getDropTime( ID, Data.DropOff );

            private static _dropTime getDropTime( int id, IDropOffTime time )
            {
                // Relative drop times show the fire and config runtimes as 24-hour strings,
                // absolute ones show their dates to the second, and any other kind gives two empty
                // strings.
                return time is RelativeDropTime timeR ? new _dropTime( id,timeR.FireRuntime.Split().Friendly24String(), timeR.ConfigRuntime.Split().Friendly24String() ) :
                       time is AbsoluteDropTime timeD ? new _dropTime( id, timeD.FireDate.FriendlyDateTillSeconds(), timeD.ConfigDate.FriendlyDateTillSeconds() ) :
                                                        new _dropTime( id, "", "" );
            }
        }

        private void createLookup( List<DropOffData> data, out List<_dropDateEntry> dropEntries )
        {
            // IDs count from 1 in input order, so three records become entries 1, 2 and 3; the
            // same record gets a different ID if its position changes.
            int id = 1;
            dropEntries = (from d in data select new _dropDateEntry( id++, d )).ToList<_dropDateEntry>();
            lookup = dropEntries.AsLookup();
        }

        private void displayData(List<DropOffData>data)
        { 
            createLookup( data, out var dropEntries);
            var tree = orderAsTree( dropEntries );

            binding?.Push( tree );
        }

        private Tree orderAsTree( IEnumerable<_dropDateEntry> idData )
        {
            // Every node is parented on the root, so the tree is a single flat level with one node
            // per entry.
            var enumerable = from data in idData
                             select new NodeStruct( data, Tree.RootID );
            
            return new Tree( (IEnumerable<NodeStruct>)enumerable);
        }
    }
}
