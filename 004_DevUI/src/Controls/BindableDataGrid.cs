/*
 * Shows tabular data in a read-only grid that selects whole rows and lets users reorder columns,
 * but not add rows or resize rows. SetBinding copies a TableDataBinding's headers and rows into a
 * new DataTable of string columns and binds it. It then sizes the columns so that the column shown
 * last fills the leftover width. Whenever the user moves a column, the handler set up in the
 * constructor reruns the same sizing, because which column is last depends on display order.
 */
using DevUI;
using DevUI.UserControls.ReadData;
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using NorleRo.Linq;
using System.Collections.Generic;
using NorleRo.Attributes;
using NorleRo.Threading;
using DallaDex;
using System.ComponentModel;
using NorleRo.Classes;
using DevUI.GUI_Elements;
using System.Linq;

namespace DevUI.Controls
{
    public class BindableDataGrid : DataGridView, IBindableDataGrid
    {
        private Debouncer clickDebouncer = new Debouncer(100);
        private Debouncer doubleClickDebouncer = new Debouncer(100);
        IList<IDisplayable> dispRows = new List<IDisplayable>();
        #region Init
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public BindableDataGrid()
        {
            InitializeComponent();
            initLayout();


            // resizeColumns picks the Fill column by DisplayIndex, so widths must be recomputed
            // after a column is dragged into or out of the last position. Each display-index
            // change signals this DelayedActionDebouncer, created with 100 and the resize action,
            // rather than resizing directly.
            var onColumnsReordered = new DelayedActionDebouncer(100, () => {
                this.InvokeOrCallOrWhatever(() => resizeColumns());
            });

            ColumnDisplayIndexChanged += (ss, ee) => onColumnsReordered.Signal();
        }

        private void initLayout()
        {
            ReadOnly = true;
            RowHeadersVisible = false;
            MultiSelect = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            AllowUserToAddRows = false;
            AllowUserToOrderColumns = true;
            AllowUserToResizeRows = false;
            CellBorderStyle = DataGridViewCellBorderStyle.None;
            // Matching the background to the cell colour keeps the empty area below the last row
            // from showing a different colour.
            BackgroundColor = DefaultCellStyle.BackColor;
        }

        /// <summary>
        /// Calls the parameterless constructor first, so the layout and the reorder handler are in
        /// place before the grid joins the container.
        /// </summary>
        public BindableDataGrid(IContainer container) : this()
        {
            container.Add(this);
        }

        #endregion

        /// <summary>
        /// The whole rebuild runs through InvokeOrCallOrWhatever. Each header becomes a string
        /// column in header order, and each row's values are added by position, so a row's nth
        /// value lands under the nth header. DataTable rejects duplicate column names, so the
        /// headers must be distinct.
        /// </summary>
        public void SetBinding(TableDataBinding binding) =>
            Invoke(() =>
            {
                var table = new DataTable();
                binding.Header.ForEach(header => table.Columns.Add(header, typeof(string)));
                binding.Rows.ForEach(row =>
                {
                    table.Rows.Add(row.ToArray());
                });

                // The data source is reset to null before the new table is assigned. Sizing runs
                // afterwards because the grid's columns are regenerated from the new table, and
                // the sizing must apply to those columns.
                DataSource = null;
                DataSource = table;
                resizeColumns();

            });

        private void Invoke(Action action) => InvokeExtensions.InvokeOrCallOrWhatever(this, action);


        /// <summary>
        /// Example: with three columns, where the user dragged column 0 to the end, column 0 has
        /// DisplayIndex 2 and gets Fill, while columns 1 and 2 size to their displayed cells. With
        /// no columns the loop does nothing.
        /// </summary>
        private void resizeColumns()
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                var c = Columns[i];
                if (c.DisplayIndex == Columns.Count - 1)
                    c.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                else
                    c.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            }
        }

        private void setColumns(List<string> columns)
        {
            columns.ForEach(c => Columns.Add(c, c));
            resizeColumns();
        }


        private void Clear()
        {
            try
            {
                Rows.Clear();
                Columns.Clear();
            }
            catch
            {
            }
        }


        private void setDoubleBuffered()
        {
            typeof(DataGridView).InvokeMember("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.SetProperty, null, this, new object[] { true });
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
