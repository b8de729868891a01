/*
 * Ways to feed a grid: refresh it, push rows or a DataTable, or update a single row; the row-based
 * calls return a Task.
 */
using DevUI.Formating;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using NorleRo.Interfaces;

namespace DevUI.GUI_Elements
{
    public interface IGridContent
    {
        void Refresh();
        Task Push(IEnumerable<IHasID> rows);
        Task Update(IHasID row);
        void Push(DataTable table);
    }
}
