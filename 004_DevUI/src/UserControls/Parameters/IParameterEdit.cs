/*
 * Parameter editor that shows either a preset or empty entries for the given parameters, and
 * exposes a changeable ParameterWriteConfig as WriteList.
 */
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using DevUI.Formating;
using System.Collections.Generic;

namespace DevUI.UserControls.Parameters
{
    public interface IParameterEdit
    {
        ICanChange<ParameterWriteConfig> WriteList { get; }
        void DisplayPreset(ParameterPreset Preset);
        void DisplayEmpty(IEnumerable<Parameter> parameter);
    }
}
