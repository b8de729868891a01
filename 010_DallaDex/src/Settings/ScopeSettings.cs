/*
 * Holds the process-wide list of device types offered for selection, each with a display label. It
 * starts with two entries, and SetScopes replaces the whole list.
 */
using NorleRo.Types;

namespace DallaDex.Settings;

public static class ScopeSettings
{
    public static (DRANOVEXDeviceType, String)[] SelectableScopes { get; private set; } = [(DRANOVEXDeviceType.Vertex_Camera, "Vertex Vision"), (DRANOVEXDeviceType.UNDEFINED, "Any Device")];

    public static void SetScopes(params (DRANOVEXDeviceType, String)[] init)
    {
        SelectableScopes = init;
    }
}
