/*
 * Flags the debugger sets to end a simulated run: fatal, cancelled or done.
 */
using NorleRo.CleanUp;

namespace HandheldUpdateApp.Modules.Debugging;

public class UpdateControl : DisposableObject
{
    public bool Fatal;
    public bool Cancel;
    public bool Done;
}

public class ProcessControls : UpdateControl
{
    public bool RequireBootloader;
}
