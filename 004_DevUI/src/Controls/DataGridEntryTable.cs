/*
 * Turns a container of row containers into column names and rows of cells for a grid. Column names
 * come from the headers of the first row only, and each row, including the first, becomes a
 * DataGridEntryRow holding its cell entries in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Attributes;
using NorleRo.Linq;
using NorleRo.Types;

namespace DevUI.Controls
{
    public class DataGridEntryTable
    {
        public List<string> Columns { get; } = new();
        public List<DataGridEntryRow> Rows { get; set; } = new();

        public DataGridEntryTable(DisplayableContainer displayable)
        {
            // An empty container leaves both lists empty. Otherwise the first item must be a
            // DisplayableContainer, or asDataGridRow throws ArgumentNullException.
            if (displayable.Count == 0) return;

            var firstRows = displayable.FirstOrDefault() as DisplayableContainer;

            var listOfHeaders = firstRows.asDataGridRow().Select(r => r.Header).ToArray();

            // Repeated headers are numbered so that columns stay distinct, with the first
            // occurrence keeping its name: ["A","B","A","A"] becomes ["A","B","A2","A3"].
            var nameAmount = listOfHeaders.GroupBy(s => s).Select(s => (header: s.Key, count: s.Count()));

            foreach (var item in nameAmount)
            {
                if (item.count > 1)
                {
                    for (int i = 0, j = 0; i < listOfHeaders.Length; i++)
                    {
                        if (listOfHeaders[i] == item.header)
                        {
                            listOfHeaders[i] = (j++ == 0) ? item.header : $"{item.header}{j}";
                        }
                    }
                }
            }

            Columns = listOfHeaders.ToList();

            Rows = new List<DataGridEntryRow>(displayable.Select(d => new DataGridEntryRow(d as DisplayableContainer)));
        }

    }
    public class DataGridEntryRow : IDisplayableEntry
    {
        public List<DataGridEntry> Cells { get; set; }
        public IDisplayable Displayable { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        public DataGridEntryRow(DisplayableContainer Rows)
        {
            // A row item that is not a container becomes a row with no cells.
            Cells = Rows == null ? new List<DataGridEntry>() : new List<DataGridEntry>(Rows.Select(r => r.asDataGridEntry()));
        }
    }
}
