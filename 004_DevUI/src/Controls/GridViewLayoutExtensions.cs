/*
 * Fluent helpers that change a DataGridView's layout in place and return the same grid, so calls
 * can be chained.
 */
using System.Windows.Forms;

namespace DevUI.Controls
{
    public static class GridViewLayoutExtensions
    {
        public static DataGridView NoRowHeader(this DataGridView self)
        {
            self.RowHeadersVisible = false;
            return self;
        }

        public static DataGridView NoColumnHeader(this DataGridView self)
        {
            self.ColumnHeadersVisible = false;
            return self;
        }

        /// <summary>
        /// Sets the window background colour and hides both the row and column headers.
        /// </summary>
        public static DataGridView ApplyDefaultLayout(this DataGridView self)
        {
            self.BackgroundColor = System.Drawing.SystemColors.Window;
            return self.NoRowHeader().NoColumnHeader();
        }
    }
}
