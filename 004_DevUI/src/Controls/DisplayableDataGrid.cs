/*
 * Read-only grid panel that renders a container of row containers. DisplayData builds a
 * DataGridEntryTable, then replaces every column and row, filling the cells with each entry's
 * value text and tooltip. As a panel it asks to fill its space and reports a small fixed minimum
 * size.
 */
using DevUI.Controls.Panels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRo.Attributes;
using NorleRo.EventTypes;
using NorleRo.Types;

namespace DevUI.Controls
{
    public class DisplayableDataGrid : DataGridView, IDisplayablePanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The starting size reported to the layout is 1000 by 1000.
        /// </summary>
        public Size InitialSize { get; private set; } = new Size(1000, 1000);

        public DisplayableDataGrid()
        {
            InitializeComponent();
            initLayout();
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one joins the container before initialising.
        /// </summary>
        public DisplayableDataGrid(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            initLayout();
        }

        private void initLayout()
        {
            ReadOnly = true;
            RowHeadersVisible = false;
            MultiSelect = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            AllowUserToAddRows = false;
            AllowUserToResizeRows = false;
            BackgroundColor = DefaultCellStyle.BackColor;
        }

        public List<string> ColumnHeaders { get; set; }


        /// <summary>
        /// Always reports 0 by 20, whatever value was assigned.
        /// </summary>
        public override Size MinimumSize
        {
            get => new Size(0, 20);
        }




        public PanelSizeType PanSizeType => PanelSizeType.Fill;

        /// <summary>
        /// Input that is not a DisplayableContainer is ignored; the update itself goes through
        /// InvokeOrCallOrWhatever.
        /// </summary>
        public void DisplayData(IDisplayable data)
        {
            if (data is DisplayableContainer container)
                this.InvokeOrCallOrWhatever(() => displayData(container));
        }

        private void displayData(DisplayableContainer container)
        {
            var dataGridDataTable = new DataGridEntryTable(container);

            //Clear Current Data
            Rows.Clear();
            // Rows are cleared before columns, and the columns are then rebuilt from the table's
            // deduplicated headers.
            Columns.Clear();


            //Add New Columns
            dataGridDataTable.Columns.ForEach(c => Columns.Add(c, c));

            //Add New Rows;
            if (dataGridDataTable.Rows.Count > 0 && Columns.Count > 0)
                Rows.Add(dataGridDataTable.Rows.Count);

            // Rows were added in one call, and only when there are both rows and columns, since
            // DataGridView refuses rows when it has no columns. Cells past the last column are
            // dropped by the break, and a short row leaves its remaining cells empty. With 3
            // columns, a row of 4 cells fills 3, and a row of 2 leaves the third blank.
            for (int r = 0; r < dataGridDataTable.Rows.Count; r++)
            {
                var row = dataGridDataTable.Rows[r];
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    if (!(i < dataGridDataTable.Columns.Count)) { break; };
                    var cell = row.Cells[i];

                    Rows[r].Cells[i].Value = cell.Value;
                    // Only non-empty tooltips are set, so cells from entries without a description
                    // keep the grid's default tooltip.
                    if (cell.ToolTip != "")
                        Rows[r].Cells[i].ToolTipText = cell.ToolTip;

                }
            }
        }

        public void UpdateDisplayable(IDisplayable entry)
        {
            throw new NotSupportedException();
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

        public void ClearAllEventSubscribers()
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
