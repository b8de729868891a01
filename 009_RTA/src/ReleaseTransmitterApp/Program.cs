/*
 * Starts the application on an STA thread: it creates the entry point, sets the restart-init
 * launcher option, then passes a main form built on a new application context to the entry point's
 * Run.
 */
namespace ReleaseTransmitterApp
{
    using System;
    using System.Windows.Forms;
    using DevUI;
    using DevUI.Bindings;
    using DevUI.Controls;
    using DevUI.Forms;
    using DevUI.GUI_Elements;
    using DevUI.UserControls;
    using DevUI.WinForms;
    using RTA;
    using Serilog;
    using DallaDex.Configuration.Devices;
    using DallaDex.Communication;
    using LanmeDex;
    using LanmeDex.Data;
    using NorleRo;
    using NorleRo.Formating;
    using NorleRo.Structures;
    using NorleRo.Types;

    internal static class Program
    {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            AppEntryPoint entryPoint = new AppEntryPoint();

            // Set before Run so the option is already in effect when the main form is launched.
            TaskLauncherOptions.CAN_RESTART_INIT = true;

            entryPoint.Run(new MainForm(new RTA.AppContext()));
        }
    }
}
