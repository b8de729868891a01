/*
 * Exposes the Binding type nested in SoftwareUpdate, imported through the static using.
 */
using static FrontEnd.Razor.Components.SoftwareUpdate;

namespace FrontEnd.Razor.Components;

public interface ISoftwareUpdateBinding
{
    Binding Binding { get; }
}
