/*
 * Convenience overloads that wrap a ParameterList in a named ParameterPreset and pass it to
 * DisplayPreset; without a name, the list's own Name is used.
 */
using DevUI.InvocationService.DisplayInterfaces;
using LanmeDex.Data;

namespace DevUI.UserControls.Parameters;

public static class ParameterEditExtensions
{
    public static void Display(this IParameterEdit self, ParameterList list, string name)
    {
        self.DisplayPreset(new ParameterPreset(name, list));
    }
    public static void Display(this IParameterEdit self, ParameterList list) => self.Display(list, list.Name);
}
