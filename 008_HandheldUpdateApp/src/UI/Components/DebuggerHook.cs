/*
 * App module that opens the developer tools window once a started form's dev-tools hook reports
 * completion.
 */
using NorleRo.Frontend;
using NorleRo.Interfaces;

namespace HandheldUpdateApp.UI.Components;

public class DebuggerHook : Fronend.Modules.AppModule<Debugger>
{
    public override void OnFormStarted(IWebForm form)
    {
        form.DevToolsHook.OnCompleted(() =>
        {
            form.DevToolsHook.OpenDevToolWindow();
        }); 
    }
}
