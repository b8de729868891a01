using NorleRo.CleanUp;
using NorleRo.Interfaces;

namespace DevUI.GUI_Elements;

/// <summary>
/// Extensions for igridbinding
/// </summary>
public static class IGridBindingExtensions
{
    /// <summary>
    /// Pushes rows to the grid async
    /// </summary>
    public static async void PushAsync(this IGridBinding self, IEnumerable<IHasID> rows)
    {
        // The binding is cast to IGridContent, so an IGridBinding that does not also implement it
        // throws here. Since the method is async void, the exception is not returned to the
        // caller.
        await ((IGridContent)self).Push(rows);
    }
}

/// <summary>
/// Extensions for GridBinding
/// </summary>
public static class GridBindingExtensions
{
    /// <summary>
    /// bind a datagrid
    /// </summary>
    public static IGridBinding BindGrid(this IGridView self, DataGridDefinition definition, [System.Runtime.CompilerServices.CallerArgumentExpression("definition")] string name = "")
    {
        // The definition and the binding get the same name. By default this is the text of the
        // argument expression that the caller passed as the definition.
        definition.Named(name);
        var result = new GridBinding(definition).Named(name);
        // The subscription made by Bind is disposed together with the binding, so disposing the
        // returned binding also releases the view connection.
        self.Bind(definition, result).DisposeWith(result);
        return result;
    }
}
