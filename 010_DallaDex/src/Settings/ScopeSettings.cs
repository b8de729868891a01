using NorleRo.Types;

namespace DallaDex.Settings;

public static class ScopeSettings
{
    public static (DRANOVEXDeviceType, String)[] SelectableScopes { get; private set; } = [(DRANOVEXDeviceType.VertexVision, "Vertex Vision"), (DRANOVEXDeviceType.None, "Any Device")];

    /// <summary>
    /// Replaces every default scope, including the "Any Device" entry.
    /// </summary>
    public static void SetScopes(params (DRANOVEXDeviceType, String)[] init)
    {
        SelectableScopes = init;
    }
}
