/*
 * Behaviour that a grid view binds to: a changeable DataTable for content, a selection bus, a
 * formatting stream, a cell writer, and click and tooltip callbacks.
 */
using DevUI.Formating;
using NorleRo.Reactive;
using NorleRo.Interfaces;
using System;
using NorleRo.Logging;
using NorleRo.Generics;
using System.Windows.Forms;
using NorleRo.Classes;
using System.Data;

namespace DevUI.GUI_Elements;

public interface IGridBindingHandle
{
    ICanChange<DataTable> ContentBinding { get; }
    IBus<Selection> SelectedRows { get; }
    IObservable<CellFormating> Formating { get; }
    void SetCellWriter(GridView.CellWriter writer);
    void OnCellClicked(ClickEventArgs args);
    /// <summary>
    /// Try-pattern: returns whether the cell at row and column has a tooltip and passes its text
    /// out through tooltip.
    /// </summary>
    bool HasTooltip(int row, int column, out string tooltip);
}

public interface IClickHandler
{
    IObservable<ClickEvent> RowClicked { get; }
}
