/*
 * Describes a data grid: a name, ordered column definitions and four option records. The shorthand
 * properties read and write single fields of those records. Each write replaces the whole record
 * with a `with` copy, so in an object initializer the later assignment wins. For example, setting
 * AllowDoubleClicks before BehaviourOptions loses the shorthand value.
 */
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace DevUI.GUI_Elements;

public class DataGridDefinition : IMayHaveName
{
    private List<GridColumnDefinition> columns = [];
    public string Name { get; set; } = "";
    public bool WriteCellsDirectly { get; init; } = false;
    public IReadOnlyList<GridColumnDefinition> Columns => columns;

    public GridSelectionOptions SelectionOptions { get; init; } = new();
    public GridStylingOptions StylingOptions { get; init; } = new();
    public GridBehaviourOptions BehaviourOptions { get; init; } = new();
    public GridColorOptions ColorOptions { get; init; } = new();

    /// <summary>
    /// Shorthand for <see cref="GridBehaviourOptions.AllowDoubleClicks"/>.
    /// </summary>
    public bool AllowDoubleClicks
    {
        get => BehaviourOptions.AllowDoubleClicks;
        // Copies the current BehaviourOptions, so the other behaviour settings already assigned
        // are kept.
        init => BehaviourOptions = BehaviourOptions with { AllowDoubleClicks = value };
    }
    /// <summary>
    /// Shorthand for <see cref="GridSelectionOptions.AllowEmptySelection"/>: a selected row is
    /// deselected when it is clicked again.
    /// </summary>
    public bool CanDeselect
    {
        get => SelectionOptions.AllowEmptySelection;
        init => SelectionOptions = SelectionOptions with { AllowEmptySelection = value };
    }
    /// <summary>
    /// Header, gridline and alternating-row settings in one; they land in
    /// <see cref="StylingOptions"/> and <see cref="ColorOptions"/>.
    /// </summary>
    public GridStyling Styling
    {
        // Builds a new GridStyling on each read, so changing the returned value does not affect
        // this definition.
        get => new() { ShowHeader = StylingOptions.ShowHeader, ShowRowHeader = StylingOptions.ShowRowHeader, ShowGridlines = StylingOptions.ShowGridlines, AlternatingRowColors = ColorOptions.AlternateRowColors };
        init
        {
            // Header and gridline settings go to StylingOptions, while alternating colours go to
            // ColorOptions.
            StylingOptions = StylingOptions with { ShowHeader = value.ShowHeader, ShowRowHeader = value.ShowRowHeader, ShowGridlines = value.ShowGridlines };
            ColorOptions = ColorOptions with { AlternateRowColors = value.AlternatingRowColors };
        }
    }

    public GridColumnDefinition AddColumn(string name, TextProvider<int> contentProvider)
    {
        // Duplicate names get an asterisk appended, and the check repeats on the new name: adding
        // "Name" three times gives "Name", "Name*" and "Name**".
        if(columns.ContainsName(name))
            return AddColumn(name + '*', contentProvider);

        var column = new GridColumnDefinition(name, contentProvider);
        columns.Add(column);
        return column;
    }
}
