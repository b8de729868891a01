/*
 * Prepares and runs WinForms windows. InitAppHost calls the entry assembly's
 * ApplicationConfiguration.Initialize through reflection until one call succeeds, and it returns
 * Run. Run gives the first form the message loop and only shows any later form on that loop.
 */
using System.Reflection;

namespace FrontEnd.Razor.WinForms.Classes;

using NorleRo.Logging;
using System.Windows.Forms;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;


class Launcher
{
    private static bool mainFormRunning = false;
    private static bool hostInitialized = false;
    public static Action<Form> InitAppHost()
    {
        if (!hostInitialized)
            initAppHost();
        return Run;
    }

    private static void Run(Form form)
    {
        if (mainFormRunning)
        {
            form.Show();
            return;
        }
        
        mainFormRunning = true;
        // Application.Run blocks until this form closes, so the caller of the first Run does not
        // continue until then.
        Application.Run(form);
    }

    private static void initAppHost()
    {
        try
        {
            // If no such type or public static Initialize method exists, the call throws.
            // hostInitialized stays false, so the next InitAppHost tries again.
            var initializer = Assembly.GetEntryAssembly()!.DefinedTypes
                .FirstOrDefault(t => t.Name == "ApplicationConfiguration");

            initializer.GetMethod("Initialize", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
              .Invoke(null,null);

            hostInitialized = true;
        }
        catch 
        {
            throw;
        }
    }

}
