/*
 * Turns a write config into a named preset by delegating to PresetCalculation.Create.
 */
using LanmeDex.Data;

namespace DevUI.UserControls.Parameters;

public static class ParameterWriteConfigExtensions
{
    public static ParameterPreset AsPreset(this ParameterWriteConfig self, string name) => PresetCalculation.Create(name, self);
}
