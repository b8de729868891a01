/*
 * Builds a preset from a write configuration. It first takes the telemetry's write-only parameters
 * that are not filtered out by `Ignored`, then adds the write-list entries to them. The writable
 * set is `Available` plus that list's selection.
 */
using DevUI.UserControls.Parameters;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace DevUI.UserControls
{
    internal static class PresetCalculation
    {
        public static ParameterPreset Create(string name, ParameterWriteConfig Config)
        {
            var list = new ParameterList(Config.WriteList);
            var missing = Config.Telemetry
                                .WriteOnly()
                                .Filter(Config.Ignored)
                                .AsParameterList();

            list.ForEach(missing.Add);

            return new ParameterPreset(name,
                                                      missing,
                                                      Config.Available.Concat(missing.AsSelection()));
        }
    }
}
