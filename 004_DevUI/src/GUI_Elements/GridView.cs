/*
 * GridView is a DataGridView subclass that turns a binding handle's content, styling, formatting
 * and selection into grid state. Bind(IGridTableHandle) follows a stream of StyledTable values: it
 * sets each as the DataSource and applies the font, the colors and the column sizing on the UI
 * thread. Bind(DataGridDefinition, IGridBindingHandle) gives the behaviour a CellWriter, then
 * either binds a stream of DataTables or creates named columns for direct writes. It also
 * subscribes to cell formatting and attaches a GridViewSelectionHandler that shares the
 * changingRows flag. Both Bind paths store their subscription in currentBinding. Mouse clicks and
 * tooltip lookups are routed through the nested eventHandler to the bound behaviour.
 */
using DevUI.Controls;
using DevUI.Formating;
using DevUI.GUI_Elements;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Types.Integer;

namespace DevUI.GUI_Elements
{
    /// <summary>
    /// Wrapper for the datagrid view.  Is meant to be used in conjunction with the the IGridBindingHandle to 
    /// gain bindability for the dataset.
    /// </summary>
    public class GridView : DataGridView, IGridView
    {
        /// <summary>
        /// Receives the mouse events wired in init; its Handle stays empty until Bind(definition,
        /// behaviour) sets it, and until then clicks and tooltips are not forwarded.
        /// </summary>
        private eventHandler events;
        /// <summary>
        /// Wrapper around this control that the GridHandle extension methods in GridViewStyling act
        /// on for colors, sizing and header settings.
        /// </summary>
        private readonly GridHandle grid;
        /// <summary>
        /// Created by InitializeComponent and disposed in Dispose.
        /// </summary>
        private IContainer components;
        public GridView()
        {
            InitializeComponent();
            grid = new(this);
            init();
        }
        public GridView(IContainer container)
        {
            // Adding the control to the container ties its disposal to that container.
            container.Add(this);
            InitializeComponent();
            grid = new(this);
            init();
        }
        private void init()
        {
            setDoubleBuffered();
            events = new eventHandler()
            {
                Grid = this
            };
            AllowUserToResizeRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToAddRows = false;
            AllowUserToResizeColumns = true;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Single and double clicks both go to events.Click, which marks the click as a double
            // click when Clicks is greater than 1.
            CellMouseDoubleClick += (ss, ee) => events.Click(ee);
            CellMouseClick += (ss, ee) => events.Click(ee);
            CellMouseEnter += (ss, ee) => events.ShowTooltip(ee);
            // MouseClick is raised for the control as a whole, so EmptyClick must wait to find out
            // whether a cell click also arrived before it treats the click as one on empty space.
            MouseClick += (ss, ee) => events.EmptyClick(ee);
        }
        /// <summary>
        /// Turns WinForms mouse events into ClickEventArgs for the bound IGridBindingHandle and
        /// switches cell tooltips on or off.
        /// </summary>
        class eventHandler : gridhandler
        {
            /// <summary>
            /// Blocks re-entry while EmptyClick awaits its delay, so a second MouseClick during
            /// that wait is dropped.
            /// </summary>
            bool handling;
            /// <summary>
            /// Set by EmptyClick and cleared by Click; if it is still set after the delay, no cell
            /// click came in.
            /// </summary>
            bool notFired;
            bool isShowingToolips;
            /// <summary>
            /// For example, a right-click below the last row sets notFired, no CellMouseClick
            /// follows, and after 3 ms OnCellClicked receives Row -1, Column -1 and IsRightClick
            /// true. A left click on empty space raises nothing.
            /// </summary>
            public async void EmptyClick(MouseEventArgs ee)
            {
                if (handling) return;
                handling = true;
                notFired = true;
                await Task.Delay(3);
                if (notFired && Handle.HasValue(out var h))
                {
                    if (ee.Button == MouseButtons.Right)
                    {
                        h.OnCellClicked(new ClickEventArgs()
                        {
                            Column = -1,
                            Row = -1,
                            IsDoubleClick = false,
                            IsRightClick = true,
                            Location = ee.Location,
                        });
                    }
                }
                // Both flags are reset after the await, which resumes on the UI thread, so the
                // next click starts from a clean state.
                handling = false;
                notFired = false;
            }
            /// <summary>
            /// Header clicks give row or column index -1. Location here is the cursor's screen
            /// position from Control.MousePosition, while EmptyClick passes ee.Location, which is
            /// relative to the grid.
            /// </summary>
            public void Click(DataGridViewCellMouseEventArgs e)
            {
                notFired = false;
                if (Handle.HasValue(out var h))
                {
                    h.OnCellClicked(new ClickEventArgs()
                    {
                        Column = e.ColumnIndex,
                        Row = e.RowIndex,
                        IsDoubleClick = e.Clicks > 1,
                        IsRightClick = e.Button == MouseButtons.Right,
                        Location = Control.MousePosition,
                    });
                }
            }
            /// <summary>
            /// ShowCellToolTips is switched for the whole grid on each cell entry: it is turned on
            /// and the cell text set when the behaviour supplies a tooltip, and turned off when it
            /// does not.
            /// </summary>
            public void ShowTooltip(DataGridViewCellEventArgs e)
            {
                if(Handle.HasValue(out var h))
                {
                    if(h.HasTooltip(e.RowIndex,e.ColumnIndex,out string tooltip))
                    {
                        Grid.ShowCellToolTips = true;
                        Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = tooltip;
                    }
                    else
                    {
                        Grid.ShowCellToolTips = false;
                    }
                }
            }
        }
        /// <summary>
        /// Shared base that holds the owning grid and an Optional binding handle, which starts out
        /// empty.
        /// </summary>
        class gridhandler
        {
            public GridView Grid { get; set; }
            public Optional<IGridBindingHandle> Handle { get; set; } = new();
        }
        /// <summary>
        /// Holds the disposable returned by the latest Bind call.
        /// </summary>
        UniqueDisposable currentBinding = new UniqueDisposable();
        /// <summary>
        /// The same flag instance is passed to GridViewSelectionHandler, and CellWriter.SetRowCount
        /// rebuilds rows inside changingRows.Locked.
        /// </summary>
        internal SyncFlag changingRows = new("changingRows");
        /// <summary>
        /// Column stylings are applied by position, with the i-th styling going to Columns[i], so
        /// there must be no more stylings than the columns the DataSource produced. With no
        /// stylings, AdjustColumns sizes the columns instead.
        /// </summary>
        private void ApplyTable(StyledTable styledTable)
        {
            var i = 0;
            // Setting the DataSource first creates the columns that the styling loop indexes.
            DataSource = styledTable.Content;
            if (styledTable.GlobalFont.HasValue(out var gf))
            {
                DefaultCellStyle.Font = gf.Font.Value;
            }
            applyGridStyling(styledTable.StylingOptions, styledTable.ColorOptions);
            if (styledTable.ColumnStylings.Any())
            {
                foreach (var c in styledTable.ColumnStylings)
                {
                    var currentColumn = Columns[i];
                    currentColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    // applyColumnStyling sets AutoSizeMode in each of its branches, so the
                    // column's styling decides the final sizing.
                    applyColumnStyling(currentColumn, c);
                    i++;
                }
            }
            else
            {
                grid.AdjustColumns();
            }
        }
        /// <summary>
        /// Each emitted StyledTable is applied through Invoke, so emissions from other threads
        /// change the control on the UI thread. Invoke is synchronous, so the emitting thread waits
        /// until the table has been applied.
        /// </summary>
        public IDisposable Bind(IGridTableHandle handle)
        {
            var dispo = handle.ContentBinding.Subscribe(s =>
            {
                Invoke(() =>
                {
                    ApplyTable(s);
                });
            });
            currentBinding.Value = dispo;
            return dispo;
        }
        private void DefineColumns(DataGridDefinition definition)
        {
            int displaydCount = 0;
            Predicate cannotDefine = () =>
            {
                if(Columns.Count != definition.Columns.Count)
                {
                    return true;
                }
                if(displaydCount == definition.Columns.Count)
                {
                    return true;
                }
                return false;
            };
            var action = () =>
            {
                Invoke(() =>
                {
                    if (cannotDefine()) return;
                    var i = 0;
                    foreach (var c in definition.Columns)
                    {
                        var column = Columns[i];
                        applyColumnStyling(column, c.Styling, c.Sortable);
                        if (i == definition.Columns.Count - 1)
                        {
                            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                            column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        }
                        i++;
                    }
                    displaydCount = Columns.Count;
                });
            };
        }
        /// <summary>
        /// Does nothing when the column count differs from the definition, for example before a
        /// DataSource has produced columns. Otherwise it styles each column by position and makes
        /// the last column fill and left-align. For example, with 3 definitions and 3 columns,
        /// columns 0 and 1 keep their own styling, and column 2 gets its styling and then Fill and
        /// MiddleLeft on top of it.
        /// </summary>
        private void defineColumnStyle(DataGridDefinition definition)
        {
            if(Columns.Count != definition.Columns.Count)
            {
                return;
            }
            var i = 0;
            foreach (var c in definition.Columns)
            {
                var column = Columns[i];
                applyColumnStyling(column, c.Styling, c.Sortable);
                if (i == definition.Columns.Count - 1)
                {
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                i++;
            }
        }
        /// <summary>
        /// Handed to the behaviour so it can size and fill the grid cell by cell when the
        /// definition sets WriteCellsDirectly.
        /// </summary>
        public class CellWriter
        {
            private readonly GridView view;
            public CellWriter(GridView view)
            {
                this.view = view;
            }
            /// <summary>
            /// For example, with 4 columns and value 3, the existing rows are cleared and three
            /// rows of four empty strings are added. A value of 0 just clears the grid. emptyRow is
            /// built from ColumnCount on the calling thread, before the UI call.
            /// </summary>
            public void SetRowCount(int value)
            {
                string[] emptyRow = view.ColumnCount.AsRange().Select(_ => "").ToArray();
                view.InvokeOrCallOrWhatever(() =>
                {
                    view.changingRows.Locked(() =>
                    {
                        if (view.Rows.Count > 0)
                        {
                            view.Rows.Clear();
                        }
                        value.AsRange().ForEach(_ =>
                        {
                            view.Rows.Add(emptyRow);
                        });
                    });
                });
            }
            /// <summary>
            /// The text is written in every case, and the style only when the value is formatted. A
            /// missing font or color falls back to the grid default, so formatting from an earlier
            /// write does not carry over. An invalid row or column throws inside the try, and that
            /// write is dropped.
            /// </summary>
            public void WriteCell(int row, int column, FormatedString value)
            {
                view.InvokeOrCallOrWhatever(() =>
                {
                    try
                    {
                        var cell = view.Rows[row].Cells[column];
                        cell.Value = value.Text;
                        if (value.IsFormated)
                        {
                            if (value.Formating.Font.HasValue(out var f))
                            {
                                cell.Style.Font = f;
                            }
                            else
                            {
                                cell.Style.Font = view.DefaultCellStyle.Font;
                            }
                            if (value.Formating.FontColor.HasValue(out var c))
                            {
                                cell.Style.ForeColor = c;
                            }
                            else
                            {
                                cell.Style.ForeColor = view.DefaultCellStyle.ForeColor;
                            }
                        }
                    }
                    catch
                    {
                    }
                });
            }
        }
        /// <summary>
        /// The CellWriter is handed over before the UI setup runs. Inside Invoke, the grid is
        /// styled, the handle is set for click and tooltip routing, and then either the current
        /// DataTable is bound or columns are built from the definition names. defineColumnStyle
        /// runs last, so it sees the new columns.
        /// </summary>
        public IDisposable Bind(DataGridDefinition definition, IGridBindingHandle behaviour)
        {
            behaviour.SetCellWriter(new CellWriter(this));
            Invoke(() =>
            {
                applyGridStyling(definition.StylingOptions, definition.ColorOptions);
                events.Handle.Value = behaviour;
                if (!definition.WriteCellsDirectly)
                {
                    DataSource = behaviour.ContentBinding.Value;
                }
                else
                {
                    // Rebuilding the columns from the definition makes the count match, so
                    // defineColumnStyle can apply the styling straight away.
                    Columns.Clear();
                    foreach (var c in definition.Columns)
                    {
                        Columns.Add(c.Name, c.Name);
                    }
                }
                ReadOnly = definition.BehaviourOptions.ReadOnly;
                defineColumnStyle(definition);
            });
            GUIFlag _lock = new GUIFlag("GridView");
            // Only Cell formats that have a value change the grid. The cell is looked up on the
            // subscribing thread, and only the font and color are set inside Invoke. Unlike
            // WriteCell, a missing font or color leaves the current style as it is.
            Action<CellFormating> applyFormat = format =>
            {
                if (format is CellFormating.Cell c)
                {
                    var GUIcell = Rows[c.RowIndex].Cells[c.ColumnIndex];
                    if (c.HasValue)
                    {
                        Invoke(() =>
                        {
                            c.Font.OnValue(f => GUIcell.Style.Font = f);
                            c.FontColor.OnValue(f => GUIcell.Style.ForeColor = f);
                        });
                    }
                }
            };

            var formatingDispo = behaviour.Formating.Subscribe(format =>
            {
                // A Range format is expanded into its contained formats, each of which goes
                // through applyFormat.
                if (format is CellFormating.Range r)
                {
                    r.Value.ForEach(applyFormat);
                }
                else
                {
                    applyFormat(format);
                }
            });
            // Each DataTable emission replaces the DataSource and then restyles the columns the
            // new source produced. The work runs under _lock with a Selection sized to the row
            // count and a label such as the definition name followed by "(12 rows)". Exceptions
            // thrown while binding are discarded.
            var query = (DataTable table) =>
            {
                Invoke(() =>
                {
                    _lock.Invoke(new Selection(table.Rows.Count), () =>
                    {
                        try
                        {
                            Invoke(() =>
                            {
                                DataSource = table;
                                defineColumnStyle(definition);
                            });
                        }
                        catch (Exception)
                        {
                        }

                    }, $"{definition.Name} ({table.Rows.Count} rows)");
                });
            };
            // In direct-write mode there is no DataTable subscription, because content comes only
            // through the CellWriter.
            var dataTableDispo = definition.WriteCellsDirectly ? Disposables.DoNothing : behaviour.ContentBinding.Subscribe(query);
            var selectionDispo = new GridViewSelectionHandler(this, behaviour, definition.SelectionOptions,definition.ColorOptions,changingRows);
            // Disposing the composite ends the formatting, data and selection subscriptions
            // together.
            var compositeDispo = Disposables.Collect(formatingDispo, dataTableDispo, selectionDispo);
            currentBinding.Value = compositeDispo;
            return compositeDispo;
        }

        /// <summary>
        /// ApplyColors runs before HideSelections, so the selection colors first match the normal
        /// row colors. GridViewSelectionHandler brings visible selection colors back through
        /// showSelections.
        /// </summary>
        private void applyGridStyling(GridStylingOptions options, GridColorOptions colors)
        {
            CellBorderStyle = options.ShowGridlines ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.None;
            grid.ApplyColors(colors);
            grid.HideSelections(colors);
            grid.ApplyStyling(options);
        }
        /// <summary>
        /// Fill takes precedence over Width, and with neither set the column is sized to its cells
        /// without the header. A TextAlignment other than Left or Middle keeps the column's current
        /// alignment. The font and color from DefaultFormat are applied when present.
        /// </summary>
        private void applyColumnStyling(DataGridViewColumn column, GridColumnStyling styling,bool sortable = true)
        {
            if (styling.Fill)
            {
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            else if (styling.Width.HasValue)
            {
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                column.Width = styling.Width.Value;
            }
            else
            {
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            }
            column.SortMode = sortable ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
            var cellStyle = column.DefaultCellStyle;
            cellStyle.Alignment = styling.TextAlignment switch
            {
                CellAlignment.Left => DataGridViewContentAlignment.MiddleLeft,
                CellAlignment.Middle => DataGridViewContentAlignment.MiddleCenter,
                _ => column.DefaultCellStyle.Alignment,
            };
            if (styling.DefaultFormat.HasValue)
            {
                styling.DefaultFormat.Value.Font.OnValue(font => column.DefaultCellStyle.Font = font);
                styling.DefaultFormat.Value.FontColor.OnValue(color => column.DefaultCellStyle.ForeColor = color);
            }
        }
        /// <summary>
        /// DoubleBuffered is a non-public property of DataGridView, so it is set through reflection
        /// to cut redraw flicker.
        /// </summary>
        private void setDoubleBuffered()
        {
            typeof(DataGridView).InvokeMember("DoubleBuffered",
            BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null,
            this, new object[] { true });
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
