/*
 * Converts displayable items into grid cell entries, each with a header, value text and tooltip,
 * and keeps a reference to the source item. Objects show their value and unit, containers show a
 * placeholder with a tooltip summarising their children, and any other input gives an empty entry.
 */
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Attributes;
using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.Types;

namespace DevUI.Controls
{
    public class DataGridEntry: IDisplayableEntry
    {
        public IDisplayable Displayable { get; set; }
        public string Header { get; set; } = "";
        public string Value { get; set; } = "";
        public string ToolTip { get; set; } = "";
    }

    public static class DataGridEntryExtensions
    {
        /// <summary>
        /// Maps each child of the container, in order, to one entry; a null container throws
        /// ArgumentNullException.
        /// </summary>
        public static List<DataGridEntry> asDataGridRow(this DisplayableContainer cont)
        {
            if (cont == null) throw new ArgumentNullException();
            try
            {
                return cont.Select(d => d.asDataGridEntry()).ToList();
            }
            catch
            {

                throw;
            }
        }
        public static DataGridEntry asDataGridEntry(this IDisplayable value)
        {
            if (value is DisplayableObject p && p != null)
            {
                // The value text joins the value and the unit with a space; for example, 5 and "V"
                // give "5 V".
                return new()
                {
                    Header = p.Name,
                    Value = $"{p.Value} {p.Unit}",
                    ToolTip = p.Description,
                    Displayable = p
                };
            }
            else if (value is DisplayableContainer c && c != null)
            {
                string tooltipText = "";
                // Builds one tooltip line per child, in the form "Header :", a tab, then the
                // value. The call recurses, so a nested container contributes "[...]" as its
                // value.
                c.Select(d => d.asDataGridEntry()).ForEach(e => tooltipText += e.Header + " : \t" + e.Value +"\n");

                return new()
                {
                    Header = c.Name,
                    Value = "[...]",
                    ToolTip = tooltipText,
                    Displayable = c
                };
            }

            else return new DataGridEntry();
        }
    }
}
