/*
 * Declares a hook called when the debugger starts, which receives the app state binding and the
 * debugger component.
 */
using static DallaDex.DevOps.Network.IndexFile;
namespace HandheldUpdateApp.Modules
{
    using System.ComponentModel.DataAnnotations.Schema;
    using HandheldUpdateApp.Classes;
    using static FrontEnd.Razor.Base.ComponentBindingExtension;

    internal interface IDebugModule
    {
        void OnDebuggerStarted(HandheldUpdateApp.UI.TerminalUpdater.Binding appstate, HandheldUpdateApp.UI.Components.Debugger debugger);
    }
}
