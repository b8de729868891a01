/*
 * Builds a table binding for an injected grid view from the grid definition. DisplayData does
 * nothing here; subclasses are expected to override it.
 */
using NorleRo.CleanUp;

namespace DevUI.DataDisplay.DisplayData;

using GUI_Elements; using UserControls; using LanmeDex.Data;

public class GridDataDisplayBehaviour : Component {
    protected ITableBinding Binding { get; }

    protected virtual DataGridDefinition GridDefinition { get; } = new();

    public GridDataDisplayBehaviour(IGridView view) {
        // The binding is built once, from whatever GridDefinition returns at construction, and is
        // handed to DisposeWith with this component.
        Binding = view.BindTable(GridDefinition, nameof(GridDefinition)).DisposeWith(this);
    }

    public virtual void DisplayData(DRANOVEXDeviceData data) {
        }
    }
