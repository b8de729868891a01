/*
 * Narrows a parameter list to writable parameters, using the prebuilt WriteOnly selection from
 * ParameterLookup.
 */
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Interfaces;
using LanmeDex.Parameters;

namespace LanmeDex.Types
{
    public static class ParameterListFilterExtensions
    {
        public static ParameterList WriteOnly(this ParameterList self)
            => self.ApplyParameterSelection(ParameterLookup.Selections.WriteOnly);
    }
}
