/*
 * Runs an app entry point in a window that wraps the given panel; by default the window's title is
 * the name of the calling member.
 */
using DevUI.Controls;
using System.Runtime.CompilerServices;
using WF = System.Windows.Forms;

namespace DevUI.FormBuilders
{
    public static class AppEntryPointExtensions
    {
        public static void Run(this AppEntryPoint self, WF.Control panel, [CallerMemberName] string title = "")
        {
            self.Run(new WindowForm(title, panel));

        }
    }
}
