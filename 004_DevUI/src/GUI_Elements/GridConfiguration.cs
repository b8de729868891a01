using System.Drawing;
using DevUI.Formating;
using NorleRo.Generics;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace DevUI.GUI_Elements;

/// <summary>
/// Options to configure styling of the datagrid
/// </summary>
public sealed record GridStylingOptions
{
    /// <summary>
    /// Controls the visibility of the header of the grid (containing the sortoption and the column header)
    /// </summary>
    public bool ShowHeader { get; init; } = true;
    /// <summary>
    /// Controls the visibility of the header beside the rows
    /// </summary>
    public bool ShowRowHeader { get; init; } = false;
    /// <summary>
    /// Controls if lines are shown between the cells
    /// </summary>
    public bool ShowGridlines { get; init; } = true;
    /// <summary>
    /// default column style (used for all columns where no style is given)
    /// </summary>
    public Optional<GridColumnStyling> DefaultColumnStyling { get; init; } = new();
}
/// <summary>
/// Configures the selection options of the datagrid
/// </summary>
public sealed record GridSelectionOptions
{
    /// <summary>
    /// Allows a user to select items via a double press
    /// </summary>
    public bool SelectionEnabled { get; init; } = true;
    /// <summary>
    /// Allows multiple selection
    /// </summary>
    public bool MultiSelect { get; init; } = false;
    /// <summary>
    /// Allows that an element is deselected when its clicked again
    /// </summary>
    public bool AllowEmptySelection { get; init; } = true;
}
/// <summary>
/// Configures the behaviour of the datagrid
/// </summary>
public sealed record GridBehaviourOptions
{
    /// <summary>
    /// Does not allow to change the content of cells by the user
    /// </summary>
    public bool ReadOnly { get; init; } = true;
    /// <summary>
    /// Dispatches double click events
    /// </summary>
    public bool AllowDoubleClicks { get; init; } = false;
    /// <summary>
    /// Dispatches cell click events
    /// </summary>
    public bool AllowCellClicks { get; init; } = false;
    /// <summary>
    /// Allows empty clicks (clicks that are not on the cells)
    /// </summary>
    public bool AllowEmptyClicks { get; init; } = false;
}
/// <summary>
/// Options for the cells of a column
/// </summary>
public sealed record GridColumnStyling
{
    /// <summary>
    /// Width in pixels. When null the width is adjusted automaticly
    /// </summary>
    public int? Width { get; init; } = null;
    /// <summary>
    /// The column fills the width the other columns leave; Width is then not used
    /// </summary>
    public bool Fill { get; init; } = false;
    /// <summary>
    /// Font to use for the cells. When null the default font is used
    /// </summary>
    public Optional<Font> ColumnFont { get; init; } = new();
    /// <summary>
    /// Alignment of the text in the column
    /// </summary>
    public CellAlignment TextAlignment { get; init; } = CellAlignment.Left;
    /// <summary>
    /// Ellements overrides this format with their special format
    /// </summary>
    public Optional<FontFormat> DefaultFormat { get; set; } = new();
}
/// <summary>
/// Properties of a column of a datagrid
/// </summary>
[System.Diagnostics.DebuggerDisplay("{Name}")]
public class GridColumnDefinition : IHasName
{
    /// <inheritdoc />
    public string Name { get; } = "";
    /// <summary>
    /// Is the column sortable
    /// </summary>
    public bool Sortable { get; set; } = true;
    /// <summary>
    /// Provides the content of the cell from the data of the row ( and optionally a index)
    /// </summary>
    public TextProvider<int> ContentProvider { get; } = new TextProvider<int>(_ => (FormatedString)"");

    /// <summary>
    /// Stylings for this column
    /// </summary>
    public GridColumnStyling Styling { get; set; } = new();
    /// <summary>
    /// Tooltip provider for the column
    /// </summary>
    public TooltipProvider ToolTips { get; set; } = new();

    /// <summary>
    /// Create a datagrid column definition 
    /// </summary>
    /// <param name="name">name of the column</param>
    /// <param name="contentProvider">provides the data for the cells</param>
    public GridColumnDefinition(string name, TextProvider<int> contentProvider)
    {
        // The name is set only here and has no setter afterwards, so it stays the same for the
        // whole life of the column.
        Name = name;
        // This replaces the default provider, which yields an empty formatted string. That default
        // is used only if no provider is given, and the constructor always supplies one.
        ContentProvider = contentProvider;
    }
}

/// <summary>
/// Extensions for grid column definitons
/// </summary>
public static class GridColumnDefinitionExtensions
{
    /// <summary>
    /// Add a column to a datagrid
    /// </summary>
    /// <param name="name">name of the column</param>
    /// <param name="width">with of the column in pixels</param>
    /// <param name="contentProvider">provides the data of a cell</param>
    /// <returns>the added column (fluidic extension)</returns>
    public static GridColumnDefinition AddColumn(this DataGridDefinition self, string name, int width, TextProvider<int> contentProvider)
    {
        // Adds the column through the definition first and only then sets the width, so the width
        // lands on the column the definition holds. The fixed width replaces the default null
        // width that would mean automatic sizing.
        return self.AddColumn(name, contentProvider).SetWidth(width);
    }
}

/// <summary>
/// Fluidic interface extensions for column definition
/// </summary>
public static class GridColumnStylingExtensions
{
    /// <summary>
    /// Align Cells in this column centered
    /// </summary>
    public static GridColumnDefinition AlignCenter(this GridColumnDefinition self)
    {
        // Centering maps to CellAlignment.Middle. The alignment is stored in the column styling,
        // just like a call to Align.
        return self.Align(CellAlignment.Middle);
    }
    /// <summary>
    /// Algn cells in this column
    /// </summary>
    /// <returns>this</returns>
    public static GridColumnDefinition Align(this GridColumnDefinition self, CellAlignment align)
    {
        // Styling is a record, so "with" builds a new copy rather than changing the old one. A
        // styling object shared with other columns is left unchanged, and only this column gets
        // the new alignment.
        self.Styling = self.Styling with { TextAlignment = align };
        return self;
    }
    /// <summary>
    /// Sets the width of the column
    /// </summary>
    /// <param name="width">width in pixels</param>
    /// <returns>this</returns>
    public static GridColumnDefinition SetWidth(this GridColumnDefinition self, int width)
    {
        // A copy is made here too, so a styling instance shared between columns keeps its original
        // width. The value is not checked, so zero or a negative width is passed on unchanged.
        self.Styling = self.Styling with { Width = width };
        return self;
    }

    /// <summary>
    /// The column fills the width the other columns leave
    /// </summary>
    /// <returns>this</returns>
    public static GridColumnDefinition Fill(this GridColumnDefinition self)
    {
        self.Styling = self.Styling with { Fill = true, Width = null };
        return self;
    }

    /// <summary>
    /// Sets the tooltips for this column from a getter; a row the getter answers false for gets
    /// no tooltip
    /// </summary>
    /// <returns>this</returns>
    public static GridColumnDefinition SetTooltips(this GridColumnDefinition self, PredicateGetter<int, string> tooltips)
        => self.SetTooltips(new TooltipProvider(id => tooltips(id) is (true, var text) ? text : ""));

    /// <summary>
    /// Sets the tooltips for this column
    /// </summary>
    /// <param name="tooltips">tooltip description</param>
    /// <returns>this</returns>
    public static GridColumnDefinition SetTooltips(this GridColumnDefinition self, TooltipProvider tooltips)
    {
        // The new provider fully replaces the current one. Columns that never call this keep a
        // new, empty TooltipProvider.
        self.ToolTips = tooltips;
        return self;
    }
}
