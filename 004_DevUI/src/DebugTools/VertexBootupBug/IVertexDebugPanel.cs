/*
 * Debug panel exposing a device label, buttons for telemetry, data and identify, and a log field.
 */
using DevUI.WinForms;

namespace DevUI.DebugTools.VertexBootupBug;

public interface IVertexDebugPanel
{
    ILabel Device { get; }
    IButton GetTelemetry { get; }
    IButton GetData { get; }
    IButton Identify { get; }
    ITextField Log { get; }
}
