/*
 * Lays out controls in a single-column table, one row per control, and derives the table's
 * MinimumSize and InitialSize from the controls it holds. There are two ways to fill it. A builder
 * list of (strich, con) pairs goes through drawTableNew, from Create or from the builder overload
 * of AddControls. Plain controls are collected in rows and laid out by drawTable. Both paths clear
 * every row style and control before laying out again, so each call replaces whatever the other
 * path placed.
 */
using DevUI.GUI_Elements.LayoutPanels;
using DevUI.Extensions;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Generics;
using NorleRo.Classes;
using NorleRo.CleanUp;

namespace DevUI.Controls
{
    public class DynamicRowsTable : TableLayoutPanel
    {
        private IContainer components;

        public EventHandler CloseForm { get; set; }

        /// <summary>
        /// Controls passed to AddControls(params Control[]); the list only grows, so each call lays
        /// out all earlier controls again.
        /// </summary>
        List<Control> rows = new List<Control>();

        public Size InitialSize { get; private set; } = new Size(0, 0);
        /// <summary>
        /// A builder entry whose strich equals this value (2) gets a percent row with its control
        /// docked to Fill; any other value gives an auto-size row docked to Top.
        /// </summary>
        int percent = 2;
        public DynamicRowsTable()
        {
            InitializeComponent();
        }

        public static DynamicRowsTable Create(DynamicTableBuilder builder)
        {
            var table = new DynamicRowsTable();
            table.drawTableNew(builder.list);
            table.Size = table.InitialSize;
            return table;
        }

        public DynamicRowsTable(IContainer container)
        {
            // Registering with the container ties this table's disposal to the container's.
            container.Add(this);
            InitializeComponent();
        }

        public DynamicRowsTable AddControls(Action<DynamicTableBuilder> creationToken)
        {
            var builder = new DynamicTableBuilder();
            creationToken(builder);
            drawTableNew(builder.list);
            return this;
        }

        private void drawTableNew(List<(int strich, Control con)> list)
        {
            this.RowCount = list.Count;
            RowStyles.Clear();
            Controls.Clear();
            int row = 0;
            // Both sizes restart at zero, so the result reflects only this list, not earlier
            // calls.
            InitialSize = new Size(0, 0);
            MinimumSize = new Size(0, 0);

            foreach (var (strich, con) in list)
            {
                con.Dock = strich == percent ? DockStyle.Fill : DockStyle.Top;

                var style = strich == percent ? new RowStyle(SizeType.Percent) : new RowStyle(SizeType.AutoSize);
                RowStyles.Add(style);
                Controls.Add(con, 0, row++);

                // Each control's minimum and current size are accumulated with AddFormSizesExt
                // into the table's MinimumSize and InitialSize.
                var (cMin, cSize) = minimumAndCurrent(con);
                MinimumSize = MinimumSize.AddFormSizesExt(cMin);
                InitialSize = InitialSize.AddFormSizesExt(cSize);
            }


            Size = InitialSize;
        }

        private (Size minimum, Size current) minimumAndCurrent(Control c)
        {
            return (c.MinimumSize, c.Size);
        }
        public void AddControl(Control control) => AddControls(control.ToSingleElementList().ToArray());

        /// <summary>
        /// Controls collected here are kept in a separate list, and drawTable clears the
        /// table and lays out every collected control again, one auto-size row each.
        /// </summary>
        public void AddControls(params Control[] controls)
        {
            controls.ForEach(c => rows.Add(c));
            drawTable();
        }

        private void drawTable()
        {
            // Setzt Anzahl Reihen des Konstrukts
            // muss im Designer angepasst werden
            this.RowCount = rows.Count;

            // Entfernt alle Style-Elemente
            this.RowStyles.Clear();
            // Entfernt alle Steuerelemente
            Controls.Clear();

            int row = 0;
            InitialSize = new Size(0, 0);
            foreach (var c in rows)
            {
                RowStyles.Add(new RowStyle(SizeType.AutoSize));
                Controls.Add(c, 0, row++);
                // Only InitialSize is accumulated here; MinimumSize keeps whatever the last
                // drawTableNew call left.
                InitialSize = InitialSize.AddFormSizesExt(c.Size);
            }

            this.Size = InitialSize;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose, not on the
            // finalizer path.
            if (disposing && (components != null))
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
