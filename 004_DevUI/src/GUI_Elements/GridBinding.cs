/*
 * Binds a list of IDs to a grid, where each ID becomes one row whose cells come from the column
 * content providers of a DataGridDefinition. Rows go either into a DataTable that listeners read
 * through ContentBinding, or straight into a GridView cell writer once direct writing is on and a
 * writer has been set. Each push or filter rebuilds a two-way lookup between row index and ID.
 * Tooltips, click events and selection syncing all use that lookup to turn a row back into an ID.
 * Selections can be set as row indexes or as IDs, and each bus is copied into the other through
 * the lookup, while fonts and colours travel separately on the Formating stream.
 */
using System.Data;
using System.Reactive;
using System.Reactive.Subjects;

using DevUI.Formating;

using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Extensions;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DevUI.GUI_Elements
{
    public sealed class GridBinding : DisposableObject, IGridBinding, IGridBindingHandle, IGridBinding.filter, IMayHaveName
    { 
        private readonly contentGenerator content;
        private readonly selectionController selections;
        /// <summary>
        /// Computed once in the constructor, so HasTooltip can skip the column lookup when no
        /// column defines tooltips.
        /// </summary>
        private bool someHaveTooltips;

        public DataGridDefinition Definition { get; }
     
        public ICanChange<DataTable> ContentBinding => content;
        public DataGridClickEvents ClickEvents { get; }

        public IBus<Selection> SelectedRows => selections.SelectedRows;
        public IBus<Selection> Selected => selections.SelectedIds;

        public IGridBinding.filter Filter => this;

        public string Name { get ; set ; } = "";

        public GridBinding(DataGridDefinition definition)
        {
            Definition = definition;
            // The generator is built first because the selection controller and the click events
            // both read its row-to-ID lookup.
            content = new contentGenerator(definition);
            selections = new selectionController(content).DisposeWith(this);
            ClickEvents = new DataGridClickEvents(definition.Columns, content.GetIDofRow, definition.BehaviourOptions);
            someHaveTooltips = Definition.Columns.Any(d => d.ToolTips.HasValue);
            // This only marks the writer path as wanted. Until SetCellWriter supplies a writer,
            // pushes still fill the DataTable.
            if (definition.WriteCellsDirectly) { content.PushWithWriter = true; }
        }

        public void OnCellClicked(ClickEventArgs args)
            => ClickEvents.OnCellClicked(args);

        public void OnSelectedRowsChanged(Selection seletedRows)
        {
        }
     
        public bool HasTooltip(int row, int column, out string tooltip)
        {
            if (someHaveTooltips && this.Definition.Columns.TryGetValueByIndex(column, out var c) && c.ToolTips.HasValue)
            {
                // A row index missing from the lookup yields ID 0, which is still passed on to the
                // column's tooltip source.
                var id = content.GetIDofRow(row);
                return c.ToolTips.HasTooltip(id, out tooltip);
            }
            tooltip = "";
            return false;
        }

        public Task Push(IEnumerable<IHasID> rows)
            => content.Push(rows);

        public Task Update(IHasID row)
            => content.Update(row);
   
        public void Refresh()
            => content.Refresh();

        public void FilterIDs(Selection IDs)
            => content.FilterIDs(IDs);

        public void ClearFilter()
            => content.ClearFilter();

        public void SetCellWriter(GridView.CellWriter writer)
            => content.Writer = writer;

        public void Push(DataTable table)
            => content.Push(table);

        public IObservable<CellFormating> Formating => content.Formating;

        /// <summary>
        /// IDLookup maps row index to ID, and RowLookup maps ID to row index. For IDs [7, 3] they
        /// hold {0:7, 1:3} and {7:0, 3:1}.
        /// </summary>
        record lookup
        {
            public Dictionary<int, int> IDLookup { get; init; } = new Dictionary<int, int>();
            public Dictionary<int, int> RowLookup { get; init; } = new Dictionary<int, int>();
        }

        private class selectionController : DisposableObject
        {
            private readonly contentGenerator generator;
            /// <summary>
            /// This is read through the generator on every call, so conversions always use the
            /// lookup from the most recent push or filter.
            /// </summary>
            private lookup Lookup => generator.Lookup;

            private Bus<Selection> selectedIDs = new Bus<Selection>(Selection.Empty);
            private Bus<Selection> selectedrows = new Bus<Selection>(Selection.Empty);

            public selectionController(contentGenerator generator)
            {
                this.generator = generator;
                initSync(selectedIDs, selectedrows).DisposeWith(this);
            }

            public IBus<Selection> SelectedIds => selectedIDs;
            public IBus<Selection> SelectedRows => selectedrows;

            /// <summary>
            /// Setting IDs fills the row bus through RowLookup, and setting rows fills the ID bus
            /// through IDLookup. With IDLookup {0:7, 1:3}, selecting row 1 sets IDs {3}. Both
            /// handlers run inside the same SyncFlag, so the copy made by one handler is written
            /// while that flag is held.
            /// </summary>
            private IDisposable initSync(Bus<Selection> selectedIDs, Bus<Selection> selectedrows)
            {
                var flag = new SyncFlag("initSync");
                return Disposables.Collect(
                    selectedIDs.Subscribe((sender, ids) 
                        => flag.Locked(() => {
                            Selection keys = Lookup.RowLookup.GetSelection(ids).AsSelection();
                            SelectedRows.Set(sender, keys);
                        })
                    ),
                    selectedrows.Subscribe((sender, rows) 
                        => flag.Locked(() =>
                        {
                            Selection keys = Lookup.IDLookup.GetSelection(rows).AsSelection();
                            selectedIDs.Set(sender, keys);
                        })
                    )
                    );
            }
        }

        private class contentGenerator : Changeable<DataTable>, IGridContent, IGridBinding.filter
        {
            private readonly DataGridDefinition definition;
            public bool PushWithWriter { get; set; }
            public GridView.CellWriter? Writer { get; set; }
            public Subject<CellFormating> Formating { get; } = new Subject<CellFormating>();

            public lookup Lookup = new lookup();
            /// <summary>
            /// Holds the last pushed IDs. Filtering does not change it, so ClearFilter can restore
            /// the full set.
            /// </summary>
            Selection SourceIds = new Selection([]);
          
            public contentGenerator(DataGridDefinition definition) : base(new DataTable()) 
                => this.definition = definition;
          
            /// <summary>
            /// Runs on a thread-pool task, so content providers and listeners are called off the
            /// caller's thread.
            /// </summary>
            public Task Push(IEnumerable<IHasID> rows)
                => Task.Run(() => push(rows));

            public void push(IEnumerable<IHasID> rows)
            {
                // SourceIds is replaced before either path runs, so a later ClearFilter shows this
                // push and not an older one.
                SourceIds = rows.AsSelection();
                if(PushWithWriter && Writer is not null)
                {
                    pushWithWriter(SourceIds);
                    return;
                }
                pushSelection(SourceIds);
            }

            private lookup mapLookup(Selection selection) 
            {
                lookup lookup = new();
                int r = 0;
                foreach (var id in selection)
                {
                    // r counts rows in enumeration order, so the row a cell lands in matches its
                    // position in the selection.
                    lookup.IDLookup.AddOrUpdate(r, id);
                    lookup.RowLookup.AddOrUpdate(id, r);
                    r++;
                }
                return lookup;
            }

            private void pushWithWriter(Selection selection)
            {
                // The row count is set before the lookup and the cells, and it is set even for an
                // empty selection, which clears the grid. The writer path sends no formatting
                // events, because the FormatedString values go to the writer unchanged.
                this.Writer!.SetRowCount(selection.Count);
                Lookup = mapLookup(selection);
                if (selection.IsEmpty) { return; }

                int r = 0;
                foreach (var id in selection)
                {
                    var items = definition.Columns.Select(handle => handle.ContentProvider(id)).ToArray();
                    for (int i = 0; i < items.Length; i++)
                    {
                        this.Writer!.WriteCell(r, i, items[i]);
                    }
                    r++;
                }

            }

            private void pushSelection(Selection selection)
            {
                // An empty selection replaces the table with one that has no columns, and the
                // lookup is cleared with it.
                if (selection.IsEmpty) { Lookup = mapLookup(selection); base.Set(new DataTable()); return; }
                var table = newTable();
                // Formatting for the whole push is gathered into one Range and sent as a single
                // event.
                var cellformating = new CellFormating.Range();
                int row = 0; 
                foreach (var id in selection)
                {
                    var items = definition.Columns.Select(handle => handle.ContentProvider(id)).ToArray();
                    if (items.Any(i => i.IsFormated))
                    {
                        items.SearchWithIndex(cell => cell.IsFormated).Select(item => new CellFormating.Cell
                        {
                            Font = item.Item2.Formating.Font,
                            FontColor = item.Item2.Formating.FontColor,
                            ColumnIndex = item.Item1,
                            RowIndex = row,
                        }).ForEach(cellformating.Add);
                    }
                    table.Rows.Add(items.Select(i => i.Text).ToArray());
                    row++;
                }
                // The lookup is replaced before the table is set, so code that maps rows to IDs
                // while reacting to the new table sees the matching IDs.
                Lookup = mapLookup(selection);
                base.Set(table);
                // This is sent after the table is set, so the row and column indexes refer to the
                // rows that now exist.
                this.Formating.OnNext(cellformating);
            }

            public Task Update(IHasID row)
                => Task.Run(() => update(row));

            public void update(IHasID id)
            {
                // IDs that are not in the current lookup, such as filtered-out rows, are ignored.
                if (Lookup.RowLookup.TryGetValue(id, out var rowIndex))
                {
                    var items = definition.Columns.Select(handle => handle.ContentProvider(id.ID)).ToArray();
                    if (PushWithWriter && Writer is not null)
                    {
                        for (int i = 0; i < items.Length; i++)
                        {
                            this.Writer.WriteCell(rowIndex, i, items[i]);
                        }
                        return;
                    }
                    // The existing DataRow is changed in place rather than replaced with a new
                    // table, so one event is sent for each formatted cell instead of one Range.
                    var row = this.Value.Rows[rowIndex];
                    UnsafeAction.TryLogged(()
                        =>
                    {
                        for (int i = 0; i < items.Length; i++)
                        {
                            FormatedString item = items[i];
                            row[i] = item.Text;
                            if (item.IsFormated)
                            {
                                Formating.OnNext(new CellFormating.Cell
                                {
                                    Font = item.Formating.Font,
                                    FontColor = item.Formating.FontColor,
                                    ColumnIndex = i,
                                    RowIndex = rowIndex,
                                });
                            }
                        }
                    }
                        , "update");
                }
            }

            private DataTable newTable()
            {
                var table = new DataTable();
                foreach (var column in definition.Columns)
                {
                    // Every column is a string column, because rows are filled with the Text of
                    // each FormatedString.
                    var col = new DataColumn(column.Name, typeof(string));

                    table.Columns.Add(col);
                }
                return table;
            }

            public int GetIDofRow(int row)
            {
                // Returns 0 for any row index that the current lookup does not hold.
                if (Lookup.IDLookup.TryGetValue(row, out var id))
                { return id; }
                return 0;
            }

            /// <summary>
            /// Redraws only the given IDs and leaves SourceIds alone. The rows are renumbered from
            /// 0, so the lookup follows the filtered set.
            /// </summary>
            public void FilterIDs(Selection IDs)
            {
                if (PushWithWriter && Writer is not null)
                {
                    pushWithWriter(IDs);
                    return;
                }
                pushSelection(IDs);
            }

            public void ClearFilter()
                => FilterIDs(SourceIds);

            /// <summary>
            /// Refresh clears the filter, so it rebuilds every pushed row by calling the content
            /// providers again.
            /// </summary>
            public void Refresh()
               => ClearFilter();

            /// <summary>
            /// This sets the table directly and does not touch Lookup or SourceIds, so row-to-ID
            /// mapping still reflects the last ID push.
            /// </summary>
            public void Push(DataTable table)
                => Set(table);
        }
    }


}
