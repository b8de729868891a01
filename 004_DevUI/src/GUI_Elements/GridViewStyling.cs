/*
 * Extension methods on GridHandle, a record that wraps a GridView, set the row and header colors,
 * the selection colors, column sizing and the header and gridline visibility.
 * GridView.applyGridStyling calls ApplyColors, HideSelections and ApplyStyling in that order.
 * ApplyTable calls AdjustColumns when a table has no column stylings.
 */
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using NorleRo.Attributes;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;


namespace DevUI.GUI_Elements
{
    internal record class GridHandle(GridView Grid);
    internal static class GridViewColoringOptions
    {
        /// <summary>
        /// Uses the same color choice as ApplyColors, but for selection colors, so selected rows
        /// look the same as unselected ones.
        /// </summary>
        public static void HideSelections(this GridHandle self, GridColorOptions colors)
        {
            var grid = self.Grid;
            grid.DefaultCellStyle.SelectionForeColor = colors.DefaultColor.ForeGround;
            grid.DefaultCellStyle.SelectionBackColor = colors.DefaultColor.BackGround;
            if (!colors.AlternateRowColors)
            {
                grid.AlternatingRowsDefaultCellStyle.SelectionForeColor = colors.DefaultColor.ForeGround;
                grid.AlternatingRowsDefaultCellStyle.SelectionBackColor = colors.DefaultColor.BackGround;
                return;
            }
            grid.AlternatingRowsDefaultCellStyle.SelectionForeColor = colors.AlternatingColor.ForeGround;
            grid.AlternatingRowsDefaultCellStyle.SelectionBackColor = colors.AlternatingColor.BackGround;

        }
        /// <summary>
        /// When AlternateRowColors is off, alternating rows get the default colors, so all rows
        /// match. Header colors are changed only when HeaderColor has a value.
        /// </summary>
        public static void ApplyColors(this GridHandle self, GridColorOptions colors)
        {
            var grid = self.Grid;
            grid.DefaultCellStyle.ForeColor = colors.DefaultColor.ForeGround;
            grid.DefaultCellStyle.BackColor = colors.DefaultColor.BackGround;

            if (!colors.AlternateRowColors)
            {
                grid.AlternatingRowsDefaultCellStyle.ForeColor = colors.DefaultColor.ForeGround;
                grid.AlternatingRowsDefaultCellStyle.BackColor = colors.DefaultColor.BackGround;
            }
            else
            {
                grid.AlternatingRowsDefaultCellStyle.ForeColor = colors.AlternatingColor.ForeGround;
                grid.AlternatingRowsDefaultCellStyle.BackColor = colors.AlternatingColor.BackGround;
            }

            if (colors.HeaderColor.HasValue)
            {
                // Inside this branch, EnableHeadersVisualStyles is always set to false.
                grid.EnableHeadersVisualStyles = false;
                grid.ColumnHeadersDefaultCellStyle.ForeColor = colors.HeaderColor.ForeGround;
                grid.ColumnHeadersDefaultCellStyle.BackColor = colors.HeaderColor.BackGround;
            }
        }
    }
    internal static class GridViewStylingOptions
    {
        /// <summary>
        /// For example, with 3 columns, columns 0 and 1 are sized to all their cells and centered,
        /// and column 2 fills the remaining width and is left-aligned. The lastColumn &gt;= 0 check
        /// skips the last-column step when there are no columns.
        /// </summary>
        public static void AdjustColumns(this GridHandle self)
        {
            var grid = self.Grid;
            for (var i = 0; i < grid.ColumnCount - 1; i++)
            {
                grid.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                grid.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }
            var lastColumn = grid.ColumnCount - 1;
            if (lastColumn >= 0)
            {
                grid.Columns[lastColumn].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                grid.Columns[lastColumn].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }

            grid.AutoResizeColumns();
        }
        /// <summary>
        /// CellBorderStyle is set here by the same rule that GridView.applyGridStyling uses before
        /// it calls this method.
        /// </summary>
        public static void ApplyStyling(this GridHandle self, GridStylingOptions options)
        {
            var grid = self.Grid;
            grid.RowHeadersVisible = options.ShowRowHeader;
            grid.ColumnHeadersVisible = options.ShowHeader;
            grid.CellBorderStyle = options.ShowGridlines ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.None;

        }
    }
}
