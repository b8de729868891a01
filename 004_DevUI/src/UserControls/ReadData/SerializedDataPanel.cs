/*
 * Shows a TableDataBinding in a read-only grid. SetBinding passes each table to the grid through
 * InvokeOrCallOrWhatever, and Reset binds a fresh empty table. TableDataBinding holds a header
 * list and the rows, and AddRows replaces the rows as a whole.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Windows.Forms;
using DevUI.Controls;
using DevUI.GUI_ControlTypes;
using DevUI.GUI_Elements;
using NorleRo.Linq;

namespace DevUI.UserControls.ReadData
{
    public partial class SerializedDataPanel : UserControl, ISerializedDataPanel
    {
        public SerializedDataPanel()
        {
            InitializeComponent();
            // Built after InitializeComponent because it wraps the tab control and panel that the
            // designer creates.
            tabControl = new TabControlVirtualizer(virtualTabControl, pan_Display);
        }

        public void Reset() => SetBinding(TableDataBinding.Empty);

        public void SetBinding(TableDataBinding dataBinding) => Invoke(() =>
        {
            dataTableGrid.SetBinding(dataBinding);
        });

        private void Invoke(Action action) => this.InvokeOrCallOrWhatever(action);
    }


    public class TableDataBinding
    {
        /// <summary>
        /// Returns a new instance on each access, so callers never share its lists.
        /// </summary>
        public static TableDataBinding Empty => new TableDataBinding();
        public List<string> Header { get; set; } = new List<string>();
        public List<IEnumerable<string>> Rows { get; } = new List<IEnumerable<string>>();

        TableDataBinding() { }

        public TableDataBinding(List<String> Header)
        {
            this.Header = Header;
        }

        public TableDataBinding(List<String> Header, IEnumerable<DevUI.Bindings.TreeRow> rows)
        {
            this.Header = Header;

        }

        public void AddRows(IEnumerable<IEnumerable<string>> rows)
        {
            var maxCells = Header.Count();
            // Replaces the rows rather than appending. Each row goes through TakeMax with the
            // header's cell count, for example 3 for a three-column header.
            Rows.Clear();
            foreach (var e in rows)
            {
                Rows.Add(e.TakeMax(maxCells));
            }
        }
    }
}
