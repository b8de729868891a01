using System;

namespace DevUI
{
    /// <summary>
    /// Main is empty, so the process exits straight away when started through this entry point.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
        }
    }
}
