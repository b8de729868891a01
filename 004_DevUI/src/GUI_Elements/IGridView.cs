/*
 * A grid view binds either to a styled-table handle or to a definition plus a behaviour handle,
 * and each returns an IDisposable; IImmediateGridBinding gives the row count, the definition and
 * the text of each cell.
 */
using System;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Generics;
using System.Windows.Forms;
using DevUI.UserControls;
using DevUI.Formating;
using System.Drawing.Printing;
using DevUI.Classes;
using NorleRo.Classes;

namespace DevUI.GUI_Elements
{
    public interface IImmediateGridBinding
    {
        int RowCount { get; }
        DataGridDefinition Definition { get; }
        FormatedString GetTextValue(int row, int column);
    }

    public interface IGridView
    {
        IDisposable Bind(IGridTableHandle handle);
        IDisposable Bind(DataGridDefinition definition, IGridBindingHandle behaviour);
    }
}
