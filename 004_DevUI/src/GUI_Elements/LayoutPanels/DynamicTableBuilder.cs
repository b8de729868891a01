/*
 * Collects controls, each tagged with a row sizing kind, in the order they were added. Build
 * passes the builder to DynamicRowsTable.Create.
 */
using DevUI.Controls;

using System.Windows.Forms;

namespace DevUI.GUI_Elements.LayoutPanels;

public class DynamicTableBuilder
{
    /// <summary>
    /// Numeric codes stored as the type of each entry: 1 autosize, 2 percent, 3 fixed.
    /// </summary>
    int autosize = 1;
    int percent = 2;
    int fix = 3;

    public DynamicTableBuilder AddAutosize(Control control) => add(autosize, control);
    public DynamicTableBuilder AddFixed(Control control) => add(fix, control);
    public DynamicTableBuilder AddPercent(Control control) => add(percent, control);

    DynamicTableBuilder add(int value, Control control)
    {
        list.Add((value, control));
        return this;
    }

    /// <summary>
    /// Public, so entries can also be added here directly.
    /// </summary>
    public List<(int type, Control ctrl)> list = new();
    public Control Build()
    {
        return DynamicRowsTable.Create(this);
    }
}
