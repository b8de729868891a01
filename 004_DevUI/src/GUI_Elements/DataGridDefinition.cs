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
    /// A duplicate name gets an asterisk appended, repeated until unique: a third "Name" becomes
    /// "Name**".
    /// </summary>
    public GridColumnDefinition AddColumn(string name, TextProvider<int> contentProvider)
    {
        if(columns.ContainsName(name))
            return AddColumn(name + '*', contentProvider);

        var column = new GridColumnDefinition(name, contentProvider);
        columns.Add(column);
        return column;
    }
}
